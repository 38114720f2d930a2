using System;
using UnityEngine;
using GoogleMobileAds.Api;
using UnityEngine.SceneManagement;
using System.Collections;
using UnityEngine.UI;

public class GoogleMobileAdsScript : MonoBehaviour
{
    private BannerView bannerView;
    private InterstitialAd interstitial;
    public RewardBasedVideoAd rewardBasedVideo;
    private float deltaTime = 0.0f;

    void Start()
    {
        #if UNITY_ANDROID
            string appId = "YOUR_ADMOB_APP_ID";
        #elif UNITY_IPHONE
                string appId = "your iOS app key";
        #else
                string appId = "unexpected_platform";
        #endif

        MobileAds.SetiOSAppPauseOnBackground(true);
        MobileAds.Initialize(appId);

        this.rewardBasedVideo = RewardBasedVideoAd.Instance;

        // RewardBasedVideoAd is a singleton, so handlers should only be registered once.
        this.rewardBasedVideo.OnAdLoaded += HandleRewardBasedVideoLoaded;
        this.rewardBasedVideo.OnAdFailedToLoad += HandleRewardBasedVideoFailedToLoad;
        this.rewardBasedVideo.OnAdOpening += HandleRewardBasedVideoOpened;
        this.rewardBasedVideo.OnAdStarted += HandleRewardBasedVideoStarted;
        this.rewardBasedVideo.OnAdRewarded += HandleRewardBasedVideoRewarded;
        this.rewardBasedVideo.OnAdClosed += HandleRewardBasedVideoClosed;
        this.rewardBasedVideo.OnAdLeavingApplication += HandleRewardBasedVideoLeftApplication;
    }

    void OnDestroy()
    {
        if (this.rewardBasedVideo == null) return;
        this.rewardBasedVideo.OnAdLoaded -= HandleRewardBasedVideoLoaded;
        this.rewardBasedVideo.OnAdFailedToLoad -= HandleRewardBasedVideoFailedToLoad;
        this.rewardBasedVideo.OnAdOpening -= HandleRewardBasedVideoOpened;
        this.rewardBasedVideo.OnAdStarted -= HandleRewardBasedVideoStarted;
        this.rewardBasedVideo.OnAdRewarded -= HandleRewardBasedVideoRewarded;
        this.rewardBasedVideo.OnAdClosed -= HandleRewardBasedVideoClosed;
        this.rewardBasedVideo.OnAdLeavingApplication -= HandleRewardBasedVideoLeftApplication;
    }

    public IEnumerator ShowRewardPrepare(bool _isChest)
    {
        RequestRewardBasedVideo(_isChest);

        yield return new WaitForSeconds(3f);
        ShowRewardBasedVideo(true);
    }

    public static string OutputMessage
    {
        set { outputMessage = value; }
    }

    void Update()
    {
        deltaTime += (Time.deltaTime - deltaTime) * 0.1f;
    }

    private static string outputMessage = string.Empty;

    // Returns an ad request with custom ad targeting.
    private AdRequest CreateAdRequest()
    {
        return new AdRequest.Builder()
            .AddTestDevice(AdRequest.TestDeviceSimulator)
            .AddTestDevice("0123456789ABCDEF0123456789ABCDEF")
            .AddKeyword("game")
            .SetGender(Gender.Unknown)
            .SetBirthday(new DateTime(1985, 1, 1))
            .TagForChildDirectedTreatment(false)
            .AddExtra("color_bg", "9B30FF")
            .Build();
    }

    private void RequestBanner()
    {

        #if UNITY_ANDROID
            string adUnitId = "tanimsiz";
        #elif UNITY_IPHONE
                string adUnitId = "tanimsiz";
        #else
                string adUnitId = "unexpected_platform";
        #endif

        // Clean up banner ad before creating a new one.
        if (this.bannerView != null)
        {
            this.bannerView.Destroy();
        }
        this.bannerView = new BannerView(adUnitId, AdSize.SmartBanner, AdPosition.Top);

        // Register for ad events.
        this.bannerView.OnAdLoaded += this.HandleAdLoaded;
        this.bannerView.OnAdFailedToLoad += this.HandleAdFailedToLoad;
        this.bannerView.OnAdOpening += this.HandleAdOpened;
        this.bannerView.OnAdClosed += this.HandleAdClosed;
        this.bannerView.OnAdLeavingApplication += this.HandleAdLeftApplication;

        // Load a banner ad.
        this.bannerView.LoadAd(this.CreateAdRequest());
    }

    public void RequestInterstitial()
    {
        #if UNITY_ANDROID
                string adUnitId = "YOUR_INTERSTITIAL_AD_UNIT_ID";
        #elif UNITY_IPHONE
                string adUnitId = "your iOS ad unit ID";
        #else
                string adUnitId = "unexpected_platform";
        #endif

        // Clean up interstitial ad before creating a new one.
        if (this.interstitial != null)
        {
            this.interstitial.Destroy();
        }

        // Create an interstitial.
        this.interstitial = new InterstitialAd(adUnitId);

        // Register for ad events.
        this.interstitial.OnAdLoaded += this.HandleInterstitialLoaded;
        this.interstitial.OnAdFailedToLoad += this.HandleInterstitialFailedToLoad;
        this.interstitial.OnAdOpening += this.HandleInterstitialOpened;
        this.interstitial.OnAdClosed += this.HandleInterstitialClosed;
        this.interstitial.OnAdLeavingApplication += this.HandleInterstitialLeftApplication;

        // Load an interstitial ad.
        this.interstitial.LoadAd(this.CreateAdRequest());
    }

    public void RequestRewardBasedVideo(bool _isGold)
    {
        #if UNITY_ANDROID
            string adUnitId = "unused";
            
            if (_isGold) adUnitId = "YOUR_GOLD_REWARDED_AD_UNIT_ID";
            else adUnitId = "YOUR_REWARDED_AD_UNIT_ID";
        #elif UNITY_IPHONE
                string adUnitId = "your iOS ad unit ID";
        #else
                string adUnitId = "unexpected_platform";
        #endif

        this.rewardBasedVideo.LoadAd(this.CreateAdRequest(), adUnitId);
    }

    public void ShowInterstitial()
    {
        if (interstitial.IsLoaded())
        {
            interstitial.Show();
            
            PlayerPrefs.SetString("ShowAds", "0");
        }
        else
        {
            this.interstitial.Destroy();
            RequestInterstitial();
            MonoBehaviour.print("Interstitial is not ready yet");
        }
    }

    public void ShowRewardBasedVideo(bool _Show)
    {
        if (this.rewardBasedVideo.IsLoaded() && _Show)
        {
            this.rewardBasedVideo.Show();
        }
        else
        {
            Debug.Log("!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!Reward based video ad is not ready yet");
        }
    }

    #region Banner callback handlers

    public void HandleAdLoaded(object sender, EventArgs args) //banner
    {
        MonoBehaviour.print("HandleAdLoaded event received");
    }

    public void HandleAdFailedToLoad(object sender, AdFailedToLoadEventArgs args)//banner
    {
        MonoBehaviour.print("HandleFailedToReceiveAd event received with message: " + args.Message);
    }

    public void HandleAdOpened(object sender, EventArgs args)//banner
    {
        MonoBehaviour.print("HandleAdOpened event received");
    }

    public void HandleAdClosed(object sender, EventArgs args)//banner
    {
        MonoBehaviour.print("HandleAdClosed event received");
    }

    public void HandleAdLeftApplication(object sender, EventArgs args)//banner
    {
        MonoBehaviour.print("HandleAdLeftApplication event received");
    }

    #endregion

    #region Interstitial callback handlers

    public void HandleInterstitialLoaded(object sender, EventArgs args)//interstitial
    {
        MonoBehaviour.print("HandleInterstitialLoaded event received");
    }

    public void HandleInterstitialFailedToLoad(object sender, AdFailedToLoadEventArgs args)//interstitial
    {
        MonoBehaviour.print("HandleInterstitialFailedToLoad event received with message: " + args.Message);
    }

    public void HandleInterstitialOpened(object sender, EventArgs args)//interstitial
    {
        MonoBehaviour.print("HandleInterstitialOpened event received");
    }

    public void HandleInterstitialClosed(object sender, EventArgs args)//interstitial
    {
        MonoBehaviour.print("HandleInterstitialClosed event received");
    }

    public void HandleInterstitialLeftApplication(object sender, EventArgs args)//interstitial
    {
        MonoBehaviour.print("HandleInterstitialLeftApplication event received");
    }

    #endregion

    #region RewardBasedVideoAd callback handlers

    public void HandleRewardBasedVideoLoaded(object sender, EventArgs args)
    {
        MonoBehaviour.print("HandleRewardBasedVideoLoaded event received");
        
        if (SceneManager.GetActiveScene().name.Contains("MainMenu"))
        {
            this.rewardBasedVideo.Show();
        }
    }

    public void HandleRewardBasedVideoFailedToLoad(object sender, AdFailedToLoadEventArgs args)
    {
        MonoBehaviour.print(
            "HandleRewardBasedVideoFailedToLoad event received with message: "
                             + args.Message);

        if (SceneManager.GetActiveScene().name.Contains("MainMenu"))
        {
            RequestRewardBasedVideo(true);
        }
        else RequestRewardBasedVideo(false);
    }

    public void HandleRewardBasedVideoOpened(object sender, EventArgs args)
    {
        MonoBehaviour.print("HandleRewardBasedVideoOpened event received");
    }

    public void HandleRewardBasedVideoStarted(object sender, EventArgs args)
    {
        MonoBehaviour.print("HandleRewardBasedVideoStarted event received");
    }

    public void HandleRewardBasedVideoClosed(object sender, EventArgs args)
    {
        MonoBehaviour.print("HandleRewardBasedVideoClosed event received");

        if(SceneManager.GetActiveScene().name.Contains("MultiRoom1-AI"))
        {
            GameManagerAI.Instance.SaveGameDataforGameFinish(true);
        }
        else
        {
            GameManager.Instance.SaveGameDataforGameFinish(true);
        }
        
    }

    public void HandleRewardBasedVideoRewarded(object sender, Reward args)
    {
        Scene scene = SceneManager.GetActiveScene();

        if (args.Type.Contains("Chest30Minute")) 
        {
            PlayerPrefs.SetString("REWARDCHEST30", "1");
        }

        else if (args.Type.Contains("GoldAndLeague2X")) //bunu 2 katla
        {
            if (scene.name.Contains("MultiRoom1-AI"))
            {
                double gelenMiktar = args.Amount;

                Debug.Log("HandleRewardBasedVideoRewarded event received for " + gelenMiktar);
                if (!string.IsNullOrEmpty(PlayerPrefs.GetString("WATCHEDREWARDVIDEO")))
                {
                    return;
                }
                PlayerPrefs.SetString("WATCHEDREWARDVIDEO", "1");//oda kapatildiktan sonra duzgun islem gerceklessin diye koydum

                if (!string.IsNullOrEmpty(PlayerPrefs.GetString("WhichIsShowAdvertisement")) && PlayerPrefs.GetString("BATTLEMODE").Contains("1"))//herkes 2.reklamı izlediyse
                {
                    PlayerPrefs.DeleteKey("WhichIsShowAdvertisement");

                    if (!string.IsNullOrEmpty(PlayerPrefs.GetString("_GameManagerTempPLAYERDATA")))
                    {
                        if(!string.IsNullOrEmpty(PlayerPrefs.GetString("_GameManagerTempPLAYERDATA")))
                        {
                            PlayerValue currentPlayer = JsonUtility.FromJson<PlayerValue>(PlayerPrefs.GetString("_GameManagerTempPLAYERDATA"));
                            int myLeagueCurrentScore = int.Parse(currentPlayer.myLeagueScore);
                            myLeagueCurrentScore += (PlayerPrefs.GetInt("addMyScoreForMyLeague") * (int)gelenMiktar);
                            currentPlayer.myLeagueScore = myLeagueCurrentScore.ToString();
                            PlayerPrefs.SetString("_GameManagerTempPLAYERDATA", JsonUtility.ToJson(currentPlayer));
                        }
                        
                        GameManagerAI.Instance.KupaText.text = (PlayerPrefs.GetInt("addMyScoreForMyLeague") * 2).ToString();
                    }
                }
                else //1 reklamı izlediyse
                {
                    PlayerPrefs.SetString("WhichIsShowAdvertisement", "1");

                    if (!string.IsNullOrEmpty(PlayerPrefs.GetString("_GameManagerTempGOLD")))
                    {
                        int myLiveGold = int.Parse(PlayerPrefs.GetString("_GameManagerTempGOLD"));
                        myLiveGold += ((GameManagerAI.Instance.isWinner ? GameManagerAI.Instance.ADDGOLD_var : GameManagerAI.Instance.LOSTGOLD) * (int)gelenMiktar);
                        PlayerPrefs.SetString("_GameManagerTempGOLD", myLiveGold.ToString());
                    }
                    
                    GameManagerAI.Instance.GoldText.text = ((GameManagerAI.Instance.isWinner ? GameManagerAI.Instance.ADDGOLD_var : GameManagerAI.Instance.LOSTGOLD) * 2).ToString();
                }
                GameManagerAI.Instance.SaveGameDataforGameFinish(true);
            }

            else
            {
                double gelenMiktar = args.Amount;

                Debug.Log("HandleRewardBasedVideoRewarded event received for " + gelenMiktar);
                if(!string.IsNullOrEmpty(PlayerPrefs.GetString("WATCHEDREWARDVIDEO")))
                {
                    return;
                }
                PlayerPrefs.SetString("WATCHEDREWARDVIDEO", "1");//oda kapatildiktan sonra duzgun islem gerceklessin diye koydum

                 if (!string.IsNullOrEmpty(PlayerPrefs.GetString("WhichIsShowAdvertisement")) && PlayerPrefs.GetString("BATTLEMODE").Contains("1"))//herkes 2.reklamı izlediyse
                 {
                     PlayerPrefs.DeleteKey("WhichIsShowAdvertisement");

                     if (!string.IsNullOrEmpty(PlayerPrefs.GetString("_GameManagerTempPLAYERDATA")))
                     {
                         if (!string.IsNullOrEmpty(PlayerPrefs.GetString("_GameManagerTempPLAYERDATA")))
                         {
                             PlayerValue currentPlayer = JsonUtility.FromJson<PlayerValue>(PlayerPrefs.GetString("_GameManagerTempPLAYERDATA"));
                             int myLeagueCurrentScore = int.Parse(currentPlayer.myLeagueScore);
                             myLeagueCurrentScore += (PlayerPrefs.GetInt("addMyScoreForMyLeague") * (int)gelenMiktar);
                             currentPlayer.myLeagueScore = myLeagueCurrentScore.ToString();
                             PlayerPrefs.SetString("_GameManagerTempPLAYERDATA", JsonUtility.ToJson(currentPlayer));
                         }
                    

                         GameManager.Instance.KupaText.text = (PlayerPrefs.GetInt("addMyScoreForMyLeague") * 2).ToString();
                     }
                 }
                 else //1 reklamı izlediyse
                 {
                     PlayerPrefs.SetString("WhichIsShowAdvertisement", "1");

                     if(!string.IsNullOrEmpty(PlayerPrefs.GetString("_GameManagerTempGOLD")))
                     {
                         int myLiveGold = int.Parse(PlayerPrefs.GetString("_GameManagerTempGOLD"));
                         myLiveGold += ((GameManager.Instance.isWinner ? GameManager.Instance.ADDGOLD : GameManager.Instance.LOSTGOLD) * (int)gelenMiktar);
                         PlayerPrefs.SetString("_GameManagerTempGOLD", myLiveGold.ToString());
                     }

                    GameManager.Instance.GoldText.text = ((GameManager.Instance.isWinner ? GameManager.Instance.ADDGOLD : GameManager.Instance.LOSTGOLD) * 2).ToString();
                 }
                GameManager.Instance.SaveGameDataforGameFinish(true);
            }
        }

        else if (args.Type.Contains("Gold50"))
        {
            Debug.Log("*****GOOGLEMOBILEADS GOLD 50 KAZAILDI !!!!!!! -> " + args.Amount + "EKLENDI");
            MenuManager.Instance.GOLD += 100;
            MenuManager.Instance.SAVEGAMEDATA();
        }

        else
        {
            Debug.LogError("------------> googlemobile ads ODULLU REKLAM BULUNAMADI!!!!!!!!!!!");
        }
    }

    public void HandleRewardBasedVideoLeftApplication(object sender, EventArgs args)
    {
        MonoBehaviour.print("HandleRewardBasedVideoLeftApplication event received");
    }

    #endregion
}
