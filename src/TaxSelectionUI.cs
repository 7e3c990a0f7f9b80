/*
 * Drives a vehicle selection screen where left and right buttons step through three vehicles,
 * showing one model and its info panel at a time, while Update decides each frame whether Buy or
 * Next is visible. The coin balance lives in PlayerPrefs under TotalCoinsEarned and is mirrored in
 * totalCoins and the label, so methods that add or spend coins rewrite both. Buying subtracts the
 * price for the current index and sets a flag that Update reads. Next and Back show an
 * interstitial before loading another scene.
 */
using UnityEngine;
using UnityEngine.UI;

public class TaxSelectionUI: MonoBehaviour
{
    /// <summary>
    /// TaxiInfo must be at least as long as Taxies, since the navigation loops index both with the
    /// same counter.
    /// </summary>
    public GameObject[] Taxies,TaxiInfo;
    int NextTaxiNo,LastTaxiNo,CurrentlyActiveCarNo;
    public GameObject LoadingScreen;
    public Text EarnedCoinsText;
    public GameObject[] CoinsForPurchasingVechicles;
    int UnlockedVechicles;
    public GameObject NextButton;
    public GameObject BuyButton;
    public int[] coinsReqToBuy;
    int totalCoins;
    /// <summary>
    /// Only car2buyed and car3buyed are ever set, and only in memory, so a reloaded scene starts
    /// with both false.
    /// </summary>
    bool car1buyed = false, car2buyed = false, car3buyed = false;
    public GameObject CashPanal;
    int car1, car2, car3;
    public bool isAd = false;
    
    void Start()
    {
        isAd = false;
        EarnedCoinsText.text= PlayerPrefs.GetInt("TotalCoinsEarned").ToString();
        // totalCoins is parsed back from the label, so it matches the saved balance, which is 0
        // when nothing is stored.
        totalCoins = int.Parse(EarnedCoinsText.text);
        Debug.Log("Length Of Array is "+Taxies.Length);
        LoadingScreen.SetActive(false);
        Taxies[0].SetActive(true);
        TaxiInfo[0].SetActive(true);
        BuyButton.SetActive(false);
        VechiclesLockUnlockHandle();
    }
    void VechiclesLockUnlockHandle()
    {
        // The keys are overwritten with 1, 2 and 3 just before being read, so on every call only
        // the first price object is hidden.
        PlayerPrefs.SetInt("Car0",1);
        PlayerPrefs.SetInt("Car1",2);
        PlayerPrefs.SetInt("Car2",3);

        int Car0=PlayerPrefs.GetInt("Car0");
        int Car1=PlayerPrefs.GetInt("Car1");
        int Car2=PlayerPrefs.GetInt("Car2");
        
        if(Car0==1)
        {
            CoinsForPurchasingVechicles[0].SetActive(false);
        }
        if(Car1==1)
        {
            CoinsForPurchasingVechicles[1].SetActive(false);
        }
        if(Car2==1)
        {
            CoinsForPurchasingVechicles[2].SetActive(false);
        }
    }
    public void RightButtonOnClick()
    {        
        VechiclesLockUnlockHandle();
        // Steps one vehicle right, clamped at index 2, so pressing right on vehicle 2 keeps it
        // shown. The loop then shows only the chosen index and hides every other model and panel.
        NextTaxiNo= CurrentlyActiveCarNo+1;
        if(NextTaxiNo > 2)
        {
            NextTaxiNo=2;
        }
        for (int i = 0; i < Taxies.Length; i++)
        {
            if( i ==NextTaxiNo)
            {
                Taxies[i].SetActive(true);
                TaxiInfo[i].SetActive(true);
                CurrentlyActiveCarNo=i;
                print("CurrentlyActiveCarNo"+CurrentlyActiveCarNo);
            }
            else
            {
                Taxies[i].SetActive(false);
                TaxiInfo[i].SetActive(false);
            }
            
        }
        
        
    }
    public void LeftButtonOnClick()
    {
        VechiclesLockUnlockHandle();
        // Mirrors the right step but clamps at 0, so pressing left on the first vehicle leaves it
        // selected.
        LastTaxiNo=CurrentlyActiveCarNo-1;
        if(LastTaxiNo<0)
        {
            LastTaxiNo=0;
        }
        for (int i = 0; i < Taxies.Length; i++)
        {
            if( i ==LastTaxiNo)
            {
                Taxies[i].SetActive(true);
                TaxiInfo[i].SetActive(true);
                CurrentlyActiveCarNo=i;
                print("CurrentlyActiveCarNo"+CurrentlyActiveCarNo);
            }
            else
            {
                Taxies[i].SetActive(false);
                TaxiInfo[i].SetActive(false);
            }         
        }       
    }
    public void morecoinsvideo()
    {
        AdManager.Instance.ShowAdMobInterstitial();
        // Grants 500 coins after the interstitial call, so a saved 1200 becomes 1700, and re-syncs
        // totalCoins from the label.
        PlayerPrefs.SetInt("TotalCoinsEarned", PlayerPrefs.GetInt("TotalCoinsEarned") + 500);
        EarnedCoinsText.text = PlayerPrefs.GetInt("TotalCoinsEarned").ToString();
        totalCoins = int.Parse(EarnedCoinsText.text);
    }
    public void NextButtonOnClick()
    {
        // The choice is saved before the scene load so GamePlayController can read it.
        PlayerPrefs.SetInt("SelectedTaxiNo",CurrentlyActiveCarNo);
        AdManager.Instance.ShowAdMobInterstitial();
        Application.LoadLevel("LevelSelection");
     }
    public void buyCar()
    {
        // The price is looked up by the current index. For example, 1000 coins and a price of 600
        // leave 400, which is saved and shown; too few coins opens CashPanal instead.
        if (totalCoins >= coinsReqToBuy[CurrentlyActiveCarNo])
        {
            totalCoins = totalCoins - coinsReqToBuy[CurrentlyActiveCarNo];
            PlayerPrefs.SetInt("TotalCoinsEarned", totalCoins);
            EarnedCoinsText.text = PlayerPrefs.GetInt("TotalCoinsEarned").ToString();
            PlayerPrefs.SetInt("SelectedTaxiNo", CurrentlyActiveCarNo);
            BuyButton.SetActive(false);
            NextButton.SetActive(true);
            
            if (CurrentlyActiveCarNo == 1)
            {
                print("car2 buyed");
                car2buyed = true;
            }
            if (CurrentlyActiveCarNo == 2)
            {
                print("car3 buyed");
                car3buyed = true;
            }
        }
        else
        {
            CashPanal.SetActive(true);
        }
    }
    public void BackButtonOnClick()
    {
        AdManager.Instance.ShowAdMobInterstitial();
        Application.LoadLevel("MainMenuScene");        
    }
    
    public void VechiclePurchasedButonOnClick(int amount)
    {
        // Checks the saved balance rather than totalCoins; an amount above it does nothing.
        if (amount <= PlayerPrefs.GetInt("TotalCoinsEarned"))
        {
            PlayerPrefs.SetInt("TotalCoinsEarned", PlayerPrefs.GetInt("TotalCoinsEarned") - amount);
            EarnedCoinsText.text = PlayerPrefs.GetInt("TotalCoinsEarned").ToString();
            SettingPlayerPrefsOfCars(CurrentlyActiveCarNo);
        }
        
    }
    
    public void ok()
    {
        CashPanal.SetActive(false);
    }
    void Update()
    {
        // Buy is switched on first and then overridden by the branches, so the buttons are
        // rewritten every frame.
        BuyButton.SetActive(true);
        if (CurrentlyActiveCarNo == 0)
        {
            NextButton.SetActive(true);
            BuyButton.SetActive(false);
        }
        else if(CurrentlyActiveCarNo == 1&&car2buyed)
        {            
            NextButton.SetActive(true);
            BuyButton.SetActive(false);
        }
        else if (CurrentlyActiveCarNo == 2 && car3buyed)
        {
            // With no carBuyed key saved, the default is the current index, 2, so the check
            // passes. A saved value other than 2 leaves Next as it was.
            car3 = PlayerPrefs.GetInt("carBuyed", CurrentlyActiveCarNo);
            if (car3 == 2)
            {
                NextButton.SetActive(true);
                BuyButton.SetActive(false);
            }
        }

        else
        {
            NextButton.SetActive(false);
            BuyButton.SetActive(true);
        }
     
    }
    public void SettingPlayerPrefsOfCars(int num)
    {
        // Writes 1 to the Car0 to Car2 key for indices 0 to 2. Indices 3 to 6 only log, and any
        // other value does nothing.
        switch (num)
        {
            case 0:
                PlayerPrefs.SetInt("Car0",1);
                break;
                
            case 1:
              PlayerPrefs.SetInt("Car1",1);
                break;

            case 2:
               PlayerPrefs.SetInt("Car2", 1);
                break;

            case 3:
                Debug.Log("Wednesday");
                break;

            case 4:
                Debug.Log("Thursday");
                break;

            case 5:
                Debug.Log("Friday");
                break;

            case 6:
                Debug.Log("Saturday");
                break;
                
        }
    }
   
    
}
