/*
 * Runs the bus selection screen: arrows page through four buses in Cars, and each bus's
 * PlayerPrefs "Bus{n}Status" decides whether the lock, buy button and price show. Start shows bus
 * 1, and every page change calls BusStatus to refresh that overlay. Buying goes Buy or Select,
 * then a confirm or not-enough-cash dialog, then Yes or the close button, with PlayerPrefs
 * "UserCash" as the balance. The unlock-all purchase and a finished rewarded video also change
 * saved state, and SelectButtonClicked stores "SelectedBus" before loading level selection.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Advertisements;


public class BusSelectionScriptNew : MonoBehaviour {

    public Text BusPriceText;
    public Text cashText;
    public GameObject BuyButton,Locked;
	/// <summary>
	/// Indexed by bus number minus 2, since bus 1 has no price; bus 3's price is busPrices[1].
	/// </summary>
	public int[] busPrices;
	public GameObject BuyDialog;
	public GameObject NotEnoughCashDialog;
    public GameObject leftButton, rightButton;
	public GameObject VideoButton;




    /// <summary>
    /// Indexed by bus number minus 1, and only the entry for currentBus is active after a page
    /// change.
    /// </summary>
    public GameObject[] Cars;
	/// <summary>
	/// Runs from 1 to 4 and wraps at both ends in the arrow handlers.
	/// </summary>
	private int currentBus;


	void Awake ()
    {
       

   }

	void Start () {

		currentBus = 1;
        // Plays a random intro trigger on bus 1's animator, since currentBus was just set to 1.
        animator[currentBus-1].SetTrigger(introAnims[Random.Range(0,introAnims.Length)]);
        if(PlayerPrefs.GetInt("InAppDone",0)==1)
        {
            // A saved unlock-all purchase is reapplied on every visit; its BusStatus call uses bus
            // 1 here.
            UnLockEveryThing();
        }
         Time.timeScale = 1;

		HideAllBuses ();

        Cars[0].SetActive(true);

       

        // PlayerPrefs.GetInt returns 0 when "UserCash" has never been saved.
        cashText.text = string.Empty +PlayerPrefs.GetInt ("UserCash");
	}

    public GameObject unlockAll;

    public void unlockAllButtonClicked()
    {
        if (InAppStore.BuyItem("unlockall"))
        {
            PlayerPrefs.SetInt("InAppDone", 1);
            // The purchase flag is saved before unlocking, so Start reapplies it on later visits.
            UnLockEveryThing();
        }
    }

    public void UnLockEveryThing()
    {
        // Every bus is marked owned first, so BusStatus then hides the lock for the bus on screen.
        Cheat();

        BusStatus(currentBus);

        if(unlockAll)
        {
            unlockAll.SetActive(false);
        }
        else if(unlockAll!=null)
        {
            GameObject.Find("unlockall").SetActive(false);
        }

    }

    void Update ()
    {       
        // Arrows are hidden at the ends and while a dialog is open, but the click handlers still
        // wrap 1 to 4 and 4 to 1.
        bool dialogOpen = BuyDialog.activeSelf || NotEnoughCashDialog.activeSelf;
        if (currentBus == 1 || dialogOpen)
        {
            leftButton.SetActive(false);
        }
        else
        {
            leftButton.SetActive(true);
        }

        if (currentBus == 4 || dialogOpen)
        {
            rightButton.SetActive(false);
        }
        else
        {
            rightButton.SetActive(true);
        }

		// Shows the reward button only on frames when a Unity ad is ready.
		if (Advertisement.IsReady ())
		{
			VideoButton.SetActive (true);
		}
		else
		{
			VideoButton.SetActive (false);
		}

	}

	public void BackButtonClicked()
    {
        // Uses a Unity ad when one is ready and otherwise falls back to the interstitial, then
        // leaves for the main menu without waiting for either.
        if(Advertisement.IsReady())
        {
           Advertisement.Show();
        }
        else
        {
            FindObjectOfType<GoogleMobileAdsDemoScript>().ShowInterstitial();
        }

        Application.LoadLevel("MainMenu");
	}

	public void LeftButtonClicked ()
	{
		if (currentBus == 1) 
		{

		}
		else if (currentBus == 2)
		{
			HideAllBuses();
			Cars[0].SetActive(true);
		}
		else if (currentBus == 3)
		{
			HideAllBuses();
			Cars[1].SetActive(true);
		}
		else if (currentBus == 4)
		{
			HideAllBuses();
			Cars[2].SetActive(true);
		}
        print(currentBus);
        if (currentBus == 1) 
		{
			currentBus = 4;
		} 
		else 
		{
			currentBus--;
		}
        // Reads currentBus after the decrement, so this is the animator of the bus shown.
        animator[currentBus - 1].SetTrigger(introAnims[Random.Range(0, introAnims.Length)]);
		// Refreshes the lock overlay for the newly shown bus.
		BusStatus (currentBus);
        
	}
	
	private void HideAllBuses()
    {
		foreach (GameObject car in Cars) 
		{
			car.SetActive (false);
		}
		
	}

	public void RightButtonClicked ()
	{
		if (currentBus == 1)
		{
			HideAllBuses ();
			Cars[1].SetActive(true);
		}
		else if (currentBus == 2)
		{
			HideAllBuses ();
			Cars[2].SetActive(true);
		}
		else if (currentBus == 3)
		{
			HideAllBuses ();
			Cars[3].SetActive(true);
		}

        // Reads currentBus before the increment, so for buses 1 to 3 index currentBus is the
        // animator of the bus now shown.
        animator[currentBus ].SetTrigger(introAnims[Random.Range(0, introAnims.Length)]);
        if (currentBus == 4) {
			currentBus = 1;
		} else {
			currentBus++;		
		}
		BusStatus (currentBus);
	}


	private void Cheat()
    {
		// Bus numbers start at 1, so Cars.Length buses give keys "Bus1Status" through
		// "Bus{Cars.Length}Status".
		for (int i = 1; i <= Cars.Length; i++)
        {
			PlayerPrefs.SetInt("Bus"+i+"Status",1);
		}
	}

	private void BusStatus (int busNumber)
	{
        // Bus 1 never reads a status and is always shown unlocked.
        if (busNumber != 1)
        {
            int status = PlayerPrefs.GetInt("Bus" + busNumber + "Status");


			// A status of 0, also the default for an unsaved key, shows the lock and price; any
			// value other than 0 or 1 leaves the overlay as it was.
			if (status == 0) {
                Locked.SetActive(true);
				BuyButton.SetActive(true);
				BusPriceText.text = busPrices[busNumber - 2] + " XPs";
			} else if (status == 1)
            {
				HideLockAndResetPriceAfterInApp();
			}
        }
        else if (busNumber == 1)
        {
			HideLockAndResetPriceAfterInApp();
        }

	}


	void HideLockAndResetPriceAfterInApp()
	{		

		// Each element is hidden through its field when assigned and otherwise found in the scene
		// by name.
		if (Locked) {
			Locked.SetActive (false);
		} else {
			GameObject.Find("locked").SetActive(false);
		}

		if(BuyButton)
        {
			BuyButton.SetActive (false);
		}
        else if(BuyButton!=null)
        {
			GameObject.Find("Buy").SetActive(false);
		}

		if(BusPriceText)
        {
			BusPriceText.text = string.Empty;
		}
        else if(BusPriceText!=null)
        {
			GameObject.Find("BusPrice").GetComponent<Text>().text = string.Empty;
		}

    }


	public void BuyButtonClicked ()
	{
		int userCash = PlayerPrefs.GetInt ("UserCash");
		// Only reachable for buses 2 to 4, because bus 1 never shows a buy button and
		// SelectButtonClicked never calls this for bus 1.
		if (userCash >= busPrices [currentBus - 2]) 
		{
			// Both branches hide the lock, buy button and arrows so only the dialog can be used.
			BuyDialog.SetActive(true);
			HideLockedButtons();
		} 
		else 
		{
			NotEnoughCashDialog.SetActive(true);
			HideLockedButtons();
		}
	}
	
	private void HideLockedButtons()
	{
		BuyButton.SetActive (false);
		Locked.SetActive (false);
		leftButton.SetActive (false);
		rightButton.SetActive (false);
	}
	
	private void ShowLockedButtons()
	{
		BuyButton.SetActive (true);
		Locked.SetActive (true);
		leftButton.SetActive (true);
		rightButton.SetActive (true);
	}
	
	public void OkButtonNotEnoughCash ()
	{
		NotEnoughCashDialog.SetActive(false);
        ShowLockedButtons();
	}

	public void NoButtonClickedBuyDialog()
	{
		BuyDialog.SetActive (false);
        ShowLockedButtons();
    }

	public void YesButtonClickedBuyDialog ()
	{
		BuyDialog.SetActive (false);
		// Lock and buy button stay hidden, because they were hidden when the dialog opened and the
		// bus is now owned; Update re-hides an arrow at either end.
		leftButton.SetActive (true);
		rightButton.SetActive (true);
		PlayerPrefs.SetInt ("Bus" + currentBus + "Status", 1);
		int userCash = PlayerPrefs.GetInt ("UserCash");
		// With 3000 cash and a price of 1200, the saved balance becomes 1800.
		userCash = userCash - busPrices[currentBus-2]; 
		PlayerPrefs.SetInt ("UserCash", userCash);
		cashText.text = userCash + string.Empty;
		BusPriceText.text = string.Empty;
	}

	public void SelectButtonClicked ()
	{
		int check = PlayerPrefs.GetInt ("Bus" + currentBus + "Status");
		// Bus 1 is selectable without a saved status; any other bus that is not owned goes to the
		// buy flow.
		if (check == 1 || currentBus == 1)
		{
			// GameplayScript reads this key to decide which hero child to activate.
			PlayerPrefs.SetInt ("SelectedBus", currentBus);
			Application.LoadLevel("LevelSelection");
		}
		else 
		{
			BuyButtonClicked ();
		}

	}

    public Animator[] animator;
    public string[] introAnims;

	public void VideoButtonClicked ()
	{
		if (Advertisement.IsReady("rewardedVideo"))
		{
			// The result arrives later through HandleShowResult.
			var options = new ShowOptions { resultCallback = HandleShowResult };
			Advertisement.Show("rewardedVideo", options);
		}
	}

	private void HandleShowResult (ShowResult result)
	{
		switch (result)
		{
		case ShowResult.Finished:
				Debug.Log("The ad was successfully shown.");
			int userCash = PlayerPrefs.GetInt ("UserCash");
			// Only a fully watched video adds 500 cash; skipped and failed results change nothing.
			userCash = userCash + 500;
				PlayerPrefs.SetInt("UserCash",userCash);
			cashText.text = userCash + string.Empty;
		
				break;
		case ShowResult.Skipped:
				Debug.Log("The ad was skipped before reaching the end.");
				break;
		case ShowResult.Failed:
				Debug.LogError("The ad failed to be shown.");
				break;
		}
	}
}
