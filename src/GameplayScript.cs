/*
 * Runs one level: Awake loads the "Environment" prefab and activates the hero picked on the
 * selection screen, and Start reads the level's kill target. Update counts LevelTime down while
 * the game has started, is not complete and is not paused, and treats zero as a loss. Win and loss
 * share one shape: mark the level complete, hide fight controls, play a sound, credit cash, then
 * chain Invokes of 3 s, 1 s and 0.4 s to a wait image, an interstitial and finally the dialog,
 * which sets timeScale to 0. Static fields such as isGameStarted, isTimeStop and enemiesKilled are
 * shared with other scripts.
 */
using UnityEngine;
using UnityEngine.UI;

public class GameplayScript : MonoBehaviour {

	public static bool isGameStarted = false;
    public GameObject FightControls;
    public GameObject[] GameButtons;
    public static bool isGameComplete;
    public Text TimeText;
    float currentTime;
    public float LevelTime;
    public static int checkPointCount;
    public GameObject PauseDialog,GameCompleteDialog, GameFailDialog;
    public GameObject waitImg;
    public int[] enemiesShouldKilled;
    public static int enemiesKilled;
    public Animator playerAnimator;
    public string[] victorynames;

    int selectedCharacter, currentLevel;
    public static bool isTimeStop;

	void Awake ()
    {
            // A dialog earlier left timeScale at 0, and timeScale carries over into a newly loaded
            // scene.
            Time.timeScale = 1;
        enemiesKilled=0;
		selectedCharacter = PlayerPrefs.GetInt("SelectedBus",1);
		Instantiate(Resources.Load("Environment"));
		// SelectedBus 2 activates the second child of the HeroParent object.
		GameObject.FindWithTag("HeroParent").transform.GetChild(selectedCharacter-1).gameObject.SetActive(true);
	}

	void Start ()
    {
        currentLevel = PlayerPrefs.GetInt("CurrentLevel", 1);
        print("Current Level " + currentLevel);
        // Levels start at 1, so level 1 uses enemiesShouldKilled[0].
        print("Enemies to kill this Level " + enemiesShouldKilled[currentLevel-1]);
        isGameStarted = false;
        isGameComplete = false;
        playerAnimator = GameObject.FindGameObjectWithTag("Player").GetComponent<Animator>();
        print(playerAnimator);
        currentTime = LevelTime;
        killtextCount = GameObject.Find("killtext").GetComponent<Text>();
        killtextCount.text = enemiesKilled + " / " + enemiesShouldKilled[currentLevel - 1];
    }
    public Text killtextCount;
    public GameObject Mapsystem;
    public void HideGameButtons()
    {
        if(FightControls.activeSelf)
        {
            FightControls.SetActive(false);
        }
    }

    public void ShowGameButtons()
    {
        if (!FightControls.activeSelf)
        {
            FightControls.SetActive(true);
        }
    }
    void Update () 
    {
	  // A stopped timer still counts as running for the loss check below.
	  if(isGameStarted && !isGameComplete && currentTime>0 && !isTimeStop)
      {
          currentTime -= Time.deltaTime;  
          
          TimeText.text = ToMinuteSeconds(currentTime);
		}
      else if(isGameStarted && !isGameComplete && currentTime<=0)
      {
          print("Game Over");
          // Set before ShowGameOver so the loss branch runs only once.
          isGameComplete = true;
          ShowGameOver();
      }
	
	}
	
    public void ShowGameOver()
    {
        
        Mapsystem.SetActive(false);
        GameObject.Find("FailedIMG").GetComponent<Image>().enabled = true;
        HideGameButtons();
        GameObject.Find("LevelFailSound").GetComponent<AudioSource>().Play();
        isGameComplete = true;
        // A loss credits nothing; only a win adds cash.
        AddCash(0);
        
        // Invoke runs on scaled time, so these delays only work because timeScale stays 1 until
        // the final dialog.
        Invoke("Wait_Img_Fun", 3f);
    }

    void Wait_Img_Fun()
    {
        waitImg.SetActive(true);
        Invoke("ShowAdGameOver", 1f);
    }

    void ShowAdGameOver()
    {
        FindObjectOfType<GoogleMobileAdsDemoScript>().ShowInterstitial();
        GameObject.Find("FailedIMG").GetComponent<Image>().enabled = false;
        Invoke("GameOVER_Dialouge", 0.4f);
    }

    void GameOVER_Dialouge()
    {
        waitImg.SetActive(false);
        GameFailDialog.SetActive(true);
        Time.timeScale = 0;
    }

    public void ShowGameComplete()
    {
       
        Mapsystem.SetActive(false);
        GameObject.Find("ComplteIMG").GetComponent<Image>().enabled = true;
        HideGameButtons();
        GameObject.Find("LevelCompleteSound").GetComponent<AudioSource>().Play();
        GameObject.Find("Gameplay").GetComponent<AudioSource>().Stop();
        isGameComplete = true;
        int totalLevel = PlayerPrefs.GetInt("totalLevels",1);
        int currentlevel = PlayerPrefs.GetInt("CurrentLevel",1);
        
        // The unlock count rises only when the highest unlocked level is beaten: totalLevels 3 and
        // level 3 give 4, and replaying level 2 leaves it at 3.
        if (currentlevel == totalLevel)
        {
            
            totalLevel++;
            PlayerPrefs.SetInt("totalLevels", totalLevel);
        }
        AddCash(1000);

        Invoke("Wait_Img_Fun2", 3f);
    }
    void Wait_Img_Fun2()
    {
        waitImg.SetActive(true);
        Invoke("ShowADGameComplete", 1f);
    }

    void ShowADGameComplete()
    {
        FindObjectOfType<GoogleMobileAdsDemoScript>().ShowInterstitial();
        GameObject.Find("ComplteIMG").GetComponent<Image>().enabled = false;
        Invoke("GameComplete_Dialouge", 0.4f);
    }

    void GameComplete_Dialouge()
    {
        waitImg.SetActive(false);
        GameCompleteDialog.SetActive(true);
        Time.timeScale = 0;
    }

    void AddCash(int cashWin)
    {
        int cash = PlayerPrefs.GetInt("UserCash");
        cash = cash + cashWin;
        PlayerPrefs.SetInt("UserCash", cash);
    }

    string ToMinuteSeconds(float time)
    {
        // For 75.25 s: minutes 1, seconds 15, fraction 75250 % 1000 = 250, giving "01:15:250".
        int intTime = (int)time;
        int minutes = intTime / 60;
        int seconds = intTime % 60;
        float fraction = (time * 1000);
        fraction = (fraction % 1000);
        TimeText.text = string.Format("{0:00}:{1:00}:{2:000}", minutes, seconds, fraction);
        return TimeText.text;
    }

    public void PauseButtonClicked()
    {
        HideGameButtons();
        ShowPauseDailog();
        // Freezes gameplay and Invoke timers until timeScale is set back to a positive value.
        Time.timeScale = 0;
        print(Time.timeScale);
        if (UnityEngine.Advertisements.Advertisement.IsReady())
        {
            UnityEngine.Advertisements.Advertisement.Show();
        }
    }

    public void ShowPauseDailog()
    {
        PauseDialog.SetActive(true);
        Time.timeScale = 0;
    }
    public void EnemiesCountCheck()
    {
        enemiesKilled++;
        killtextCount.text = enemiesKilled + " / " + enemiesShouldKilled[currentLevel - 1];
        // A kill completes the level only while the player is alive; a kill that reaches the
        // target after the player has died goes to the else branch instead.
        if (enemiesKilled >= enemiesShouldKilled[currentLevel - 1] && !PlayerScript.isPlayerDead)
        {
             playerAnimator.SetTrigger(victorynames[Random.Range(0, victorynames.Length)]);
             ShowGameComplete();
        }

        else
        {
            // nextEnemy is the enemy last passed to ActiveNext, which must be called before a kill
            // that is not the last.
            nextEnemy.SetActive(true);
        }

        
        
    }
    GameObject nextEnemy;
    public void ActiveNext(GameObject nextenemy)
    {
        nextEnemy = nextenemy;
    }

}
