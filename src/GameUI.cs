/*
 * Writes the controller's current level and remaining points into the two labels whenever
 * UpdateText is called.
 */
using UnityEngine;
using UnityEngine.UI;

public class GameUI : MonoBehaviour
{
    public Text levelText;
    public Text pointsText;

    public void UpdateText()
    {
        levelText.text = "Level " + Controller.Instance.CurrentLevel;
        pointsText.text = "Points " + Controller.Instance.RemainPoints;
    }
}
