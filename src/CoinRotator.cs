/*
 * Moves the coin's pivot to a random z angle between 60 and 301 degrees ahead of the player's.
 */
using UnityEngine;

public class CoinRotator : MonoBehaviour
{
    public Transform playerRotator;

    private void Start()
    {
        ToNextPos();
    }

    public void ToNextPos()
    {
        Vector3 pr = playerRotator.eulerAngles;

        // For example, a player at z = 30 gives an angle from 90 to 331.
        float randomAngle = Random.Range(pr.z + 60f, pr.z + 301f);

        transform.eulerAngles = new Vector3(0, 0, randomAngle);
    }
}
