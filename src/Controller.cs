/*
 * Runs the game: in Ready a tap starts the rotation, and in Playing each tap reverses it and
 * scores only if the player is within 1.5 coin radii of the coin; otherwise the game ends. Every
 * frame CheckPass also ends the game once the player has entered that zone and left it without a
 * tap. Scoring lowers RemainPoints, whose setter calls LevelComplete at zero. Unlocked progress is
 * stored as MaxLevel in PlayerPrefs.
 */
using UnityEngine;

public class Controller : Singleton<Controller>
{
    private AdNetworks adNetworks;

    public PlayerRotator playerRotator;
    public CoinRotator coinRotator;

    public Lock myLock;

    public GameObject player;
    public GameObject coin;

    public GameUI gameUI;

    public Color normalColor;
    public Color wrongColor;

    /// <summary>
    /// Set on entering the coin zone; leaving the zone while it is set counts as a miss.
    /// </summary>
    private bool isPass = false;    // 코인을 지나쳤냐

    private float coinRadius;

    public GameState State { get; set; }

    private int currentLevel;
    private int remainPoints;

    public bool soundOn = true;

    public int RemainPoints
    {
        get
        {
            return remainPoints;
        }
        set
        {
            // remainPoints min = 0      max = currentLevel
            remainPoints = Mathf.Clamp(value, 0, CurrentLevel);
            gameUI.UpdateText();

            if (value == 0)
            {
                LevelComplete();
            }
        }
    }

    public int CurrentLevel
    {
        get
        {
            return currentLevel;
        }
        set
        {
            // current min = 1    max = MaxLevel
            currentLevel = Mathf.Clamp(value, 1, MaxLevel);
            // Level n needs n successful taps. Since the level is at least 1, this never triggers
            // completion.
            RemainPoints = currentLevel;
            gameUI.UpdateText();
        }
    }

    public int MaxLevel
    {
        get
        {
            // Returns 1 when nothing has been saved yet.
            return PlayerPrefs.GetInt("MaxLevel", 1);
        }
        set
        {
            PlayerPrefs.SetInt("MaxLevel", value);
            PlayerPrefs.Save();
        }
    }

    private void Start()
    {
        adNetworks = FindObjectOfType<AdNetworks>();

        Camera.main.backgroundColor = normalColor;

        CurrentLevel = MaxLevel;
        RemainPoints = CurrentLevel;
        isPass = false;

        State = GameState.Ready;

        // The radius as set on the collider, not scaled by its transform.
        coinRadius = coin.GetComponent<CircleCollider2D>().radius;
    }

    private void Update()
    {
        CheckPass();

        if (Input.GetMouseButtonDown(0))
        {
            // 코인과 플레이어 사이 거리를 비교해서 승패를 결정

            if (!UnityEngine.EventSystems.EventSystem.current.IsPointerOverGameObject(Input.touchCount > 0 ? Input.GetTouch(0).fingerId : -1))
            {
                if (State == GameState.Ready)
                {
                    playerRotator.StartRotate();
                    State = GameState.Playing;
                }
                else if (State == GameState.Playing)
                {
                    // The direction flips before the hit test, so a miss also reverses.
                    playerRotator.ChangeDirection();

                    float dist = Vector3.Distance(player.transform.position, coin.transform.position);

                    // For example, a radius of 0.5 accepts distances under 0.75.
                    if (dist < 1.5 * coinRadius)  // 성공
                    {
                        CheckSuccess();
                    }
                    else  // 실패
                    {
                        GameOver();
                    }
                }
            }
        }
    }

    private void CheckPass()
    {
        float dist = Vector3.Distance(player.transform.position, coin.transform.position);

        if (!isPass && dist < 1.5 * coinRadius)
        {
            isPass = true;
        }

        if (isPass && dist > 1.5 * coinRadius)
        {
            GameOver();
        }
    }

    private void CheckSuccess()
    {
        SoundManager.Instance.PlayClickSound();

        // This may call LevelComplete before isPass is cleared and the coin is moved.
        RemainPoints--;

        isPass = false;

        coinRotator.ToNextPos();

    }

    private void GameOver()
    {
        SoundManager.Instance.PlayGameOverSound();

        Camera.main.backgroundColor = wrongColor;
        isPass = false;
        playerRotator.StopRotate();
        State = GameState.GameOver;
        myLock.Wrong();

        adNetworks.ShowBanner();
        adNetworks.ShowInterstitial();
    }

    private void LevelComplete()
    {
        SoundManager.Instance.PlayWinSound();

        // 클리어
        if (CurrentLevel == MaxLevel)
        {
            // Only clearing the highest unlocked level unlocks the next. The increment reads the
            // stored value, then writes it back and saves.
            ++MaxLevel;
        }
        // Completion also uses the GameOver state, so taps are ignored until Reset.
        State = GameState.GameOver;
        playerRotator.StopRotate();
        myLock.Unlock();

        adNetworks.ShowInterstitial();
    }

    public void Reset()
    {
        Camera.main.backgroundColor = normalColor;

        // Restores the full point count for the same level.
        RemainPoints = CurrentLevel;
        playerRotator.Reset();
        coinRotator.ToNextPos();
        State = GameState.Ready;

    }

    public void NextLevel()
    {
        SoundManager.Instance.PlayClickSound();

        // Goes through the setter, so the level is clamped and the points are refilled.
        CurrentLevel++;
    }
    public void PreviousLevel()
    {
        SoundManager.Instance.PlayClickSound();

        CurrentLevel--;
    }


}
