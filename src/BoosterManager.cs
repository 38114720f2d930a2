/*
 * Runs one booster button in one of two modes: in the shop it opens a purchase popup and spends
 * diamonds, and in the inventory it starts and tracks a timed booster. Activation writes a Standby
 * marker under the booster's PlayerPrefs key. CheckTime then waits for TimeManager's time,
 * updateTime replaces the marker with the start time and date, and _configTimerSettings works out
 * how much time is left. Update counts that remainder down each frame and checks the fetched time
 * again when it reaches zero. A purchase or an expiry fetches player data and diamonds from
 * PlayFab, edits the booster slot array and writes the result back before the menu reloads.
 * Activating a Time2x booster also shortens the times of running chests.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using DG.Tweening;
using GUIAnimator;
using PlayFab;
using PlayFab.ClientModels;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Each instance handles one booster kind, chosen by whether saveThisBoosterName contains Gold2x or
/// Time2x; a name with neither leaves the home-screen labels and panels untouched.
/// </summary>
public class BoosterManager : MonoBehaviour
{
    /// <summary>
    /// True makes a click open the purchase popup and keeps Update from running any timer; false
    /// makes a click start the timed booster.
    /// </summary>
    [Header("BU NESNE SATIN ALINDIKTAN SONRA TEKRAR BASLATILACAGI ICIN BU DEGISKENI EKLEDIM")]
    [Header("MARKET NESNESİ MİYİM? - Evet: True | Hayır: False")] public bool SHOPINMARKET;

    /// <summary>
    /// Diamonds charged on purchase; Start passes it to the click handler, and BoosterPopupCreate
    /// shows it on the buy label and compares it with the menu's diamond count.
    /// </summary>
    [Header("Bu Booster Kac Elmasa Satin Alinacak ???")]
    public int BoosterPriceForDeamon;

    /// <summary>
    /// Serves as the PlayerPrefs key for this booster's timer state and as the value written into
    /// the player's booster slots. The key is empty when idle, holds the name plus Standby while
    /// waiting for fetched time, and then holds the start time of day, with the date kept under the
    /// same key plus {_date.
    /// </summary>
    [Header("Server a Kaydedilecek Isim")] public string saveThisBoosterName; //BU SERVER A KAYDEDILECEK MI?

    [Header("Notification Object")]
    public GameObject notificationObjest;

    [Header("Popup CANVAS Object")]
    public GameObject boosterPopupCanvas;//popup objesi - ekrana gelecek canvas objesi

    [Header("Popup Object")] //iskelet
    public GameObject boosterPopupPrefab; //artık uyugun nesne popup canvasta oluşur

    /// <summary>
    /// Raw PLAYERDATA and DIAMOND strings cached by the last successful PlayFab fetch; ProcessDATA
    /// reads them and SAVEGAMEDATA writes _tempDIAMOND back, so a fetch must have completed first.
    /// </summary>
    private string _tempPLAYERDATA;
    private string _tempDIAMOND;
    private string _tempSaveThisBoosterName;
    private Button booster;
    /// <summary>
    /// Makes the first-frame PlayerPrefs check in Update run only once per instance.
    /// </summary>
    private bool isLoadedFlag;
    /// <summary>
    /// Booster duration; _configTimerSettings joins these with colons and parses them, so 1, 30 and
    /// 0 give a 90-minute span.
    /// </summary>
    public int hours;
    public int minutes; 
    public int seconds; 
    /// <summary>
    /// Fraction of the duration still left, counted down from 1 toward 0; reaching zero triggers a
    /// fresh time check.
    /// </summary>
    private float _value = 1f;
    /// <summary>
    /// _timerIsReady lets Update tick the countdown, and _timerComplete stops it once the end has
    /// been handled.
    /// </summary>
    private bool _timerComplete;
    private bool _timerIsReady;
    private TimeSpan _startTime;
    /// <summary>
    /// _endTime holds the full duration, not a clock time; _remainingTime is that duration minus
    /// the time elapsed since _startTime.
    /// </summary>
    private TimeSpan _endTime;
    private TimeSpan _remainingTime;
    /// <summary>
    /// Seconds left for the countdown label, lowered by CounterTextUpdate each frame.
    /// </summary>
    private float _remainingTextTotalSec;
    public Text timeLabel;
    public Button timerButton;
    public Image _progress;
    public Text boosterCountText;
    /// <summary>
    /// Parent of the chest buttons, found through CHEST1Button in Start; ChetsTimeEdit walks its
    /// children.
    /// </summary>
    private Transform ChestContainerParent;

    // Start is called before the first frame update
    void Start()
    {
        // A Button must sit on this same GameObject or the listener line fails; every click passes
        // the configured price to ActiveThisBooster.
        booster = gameObject.GetComponent<Button>();
        booster.onClick.AddListener(() => { ActiveThisBooster(BoosterPriceForDeamon); });
        // The home-screen booster panel starts hidden until the saved state shows the booster
        // running.
        SetHomeBoosterUI(false);
        SceneUIAnimatorManager.Instance.PlayInAnimator(this.gameObject.GetComponent<GAui>());
        // GameObject.Find needs an active object named CHEST1Button in the scene at start-up, or
        // this line fails.
        ChestContainerParent = GameObject.Find("CHEST1Button").transform.parent;

        if (SHOPINMARKET)
        {
            notificationObjest.SetActive(false);
        }
        

    }

    void Update()
    {
        if (!SHOPINMARKET)
        {
            // On the first frame, an empty key means the booster is idle and can be activated; any
            // stored value means it was activated earlier, so the timer is restored from fetched
            // time.
            if (!isLoadedFlag)
            {
                isLoadedFlag = true;
                if (PlayerPrefs.GetString(saveThisBoosterName) == "")
                {
                    Debug.Log("==> Enableing button");
                    enableButton(true);
                }
                else
                {
                    disableButton();
                    StartCoroutine(CheckTime());
                }
            }

            // Counts down only after _configTimerSettings has set _timerIsReady, and stops as soon
            // as the key is cleared.
            if (_timerIsReady && !_timerComplete && PlayerPrefs.GetString(saveThisBoosterName) != "")
            {
                // Each frame removes deltaTime divided by the total duration; with a one-hour
                // duration, one second of frames lowers _value by 1/3600.
                _value -= Time.deltaTime * 1 / (float) _endTime.TotalSeconds;
                CounterTextUpdate();
                // The end is not decided by frame time alone: validateTime fetches the time again
                // and updateTime decides whether the booster really ended.
                if (_value <= 0 && !_timerComplete)
                {
                    validateTime();
                    _timerComplete = true;
                }
            }
        }
    }

    /// <summary>
    /// Turns the remaining seconds into an h/m/s label and leaves out zero parts; 3725.4 seconds
    /// gives h 1, t 125, m 2 and s 5, shown as 1h 2m 5s, while exactly 3600 gives 1h. The text goes
    /// to the MenuManager label that matches the booster kind.
    /// </summary>
    public void CounterTextUpdate()
    {
        _remainingTextTotalSec -= Time.deltaTime;

        int _tempControlForText = (int) _remainingTextTotalSec;

        int m, s;
        int h = (int) _remainingTextTotalSec / 3600;
        int t = _tempControlForText - (h * 3600);
        m = t / 60;
        s = t - (m * 60);

        String _tempHourText = (h != 0) ? h + "h " : "";
        String _tempMinuteText = (m != 0) ? m + "m " : "";
        String _tempSecondText = (s != 0) ? s + "s" : "";

        if (saveThisBoosterName.Contains("Gold2x"))
        {
            MenuManager.Instance.Booster1TimeText.text = _tempHourText + _tempMinuteText + _tempSecondText;
        }
        else if (saveThisBoosterName.Contains("Time2x"))
        {
            MenuManager.Instance.Booster2TimeText.text = _tempHourText + _tempMinuteText + _tempSecondText;
        }
    }


    /// <summary>
    /// Shows or hides the home-screen panel for this booster kind. When showing, it sets the count
    /// text to the stored count minus one, so Gold2xCount or Time2xCount must hold an integer
    /// string or int.Parse throws. BoosterActiveShow then receives the opposite flag.
    /// </summary>
    public void SetHomeBoosterUI(bool _isActive)
    {
        if (saveThisBoosterName.Contains("Gold2x"))
        {
            MenuManager.Instance.Booster1Container.SetActive(_isActive);
            if (_isActive)
            {
                //elimizde kalan booster adetini belirtiyoruz
                boosterCountText.text = (int.Parse(PlayerPrefs.GetString("Gold2xCount")) - 1)
                    .ToString();
            }
        }
        else if (saveThisBoosterName.Contains("Time2x"))
        {
            MenuManager.Instance.Booster2Container.SetActive(_isActive);
            if (_isActive) 
            {
                //elimizde kalan booster adetini belirtiyoruz
                boosterCountText.text = (int.Parse(PlayerPrefs.GetString("Time2xCount")) - 1)
                    .ToString();
            }
        }


        //BU BOOSTER AKTIF OLDUGU VAKIT UI DA DEGISTIR > AKTIF BOOSTER BUTTON
        MenuManager.Instance.BoosterActiveShow(saveThisBoosterName,!_isActive);
        
        
    }


    /// <summary>
    /// The Standby marker tells updateTime that this is a fresh activation, so it stores the
    /// fetched time as the start instead of reading an old one.
    /// </summary>
    private void TimerStart()
    {
        PlayerPrefs.SetString(saveThisBoosterName, saveThisBoosterName + "Standby");
        Debug.Log("*******************************************TimerStart");
        StartCoroutine(CheckTime());
    }

    /// <summary>
    /// Runs when the countdown hits zero. The same CheckTime path ends in _configTimerSettings,
    /// which ends the booster only if fetched time shows the full duration has passed; otherwise it
    /// resumes with the recomputed remainder.
    /// </summary>
    private void validateTime()
    {
        Debug.Log("==> Validating time to make sure no speed hack!");
        StartCoroutine(CheckTime());
    }

    /// <summary>
    /// Locks the button first, then waits for TimeManager.getTime to finish, so updateTime reads
    /// freshly fetched time.
    /// </summary>
    private IEnumerator CheckTime()
    {
        disableButton();
        Debug.Log("==> Checking for new time");
        yield return StartCoroutine(TimeManager.sharedInstance.getTime());
        updateTime();
        Debug.Log("==> Time check complete!");
    }

    /// <summary>
    /// Branches on the stored value. The Standby marker gets replaced by the fetched time and date,
    /// and control falls through to _configTimerSettings. A stored start time is checked by date
    /// and returns early. Any other value also reaches _configTimerSettings at the bottom.
    /// </summary>
    private void updateTime()
    {
        if (PlayerPrefs.GetString(saveThisBoosterName) == saveThisBoosterName + "Standby")
        {
            PlayerPrefs.SetString(saveThisBoosterName, TimeManager.sharedInstance.getCurrentTimeNow());
            Debug.Log("*******************************************updateTime1");
            if (TimeManager.sharedInstance.getCurrentDateNow() != -1)
            {
                PlayerPrefs.SetString(saveThisBoosterName + "{_date",
                    TimeManager.sharedInstance.getCurrentDateNow().ToString());
                Debug.Log("*******************************************updateTime");
            }
        }
        else if (PlayerPrefs.GetString(saveThisBoosterName) != "" &&
                 PlayerPrefs.GetString(saveThisBoosterName) != saveThisBoosterName + "Standby")
        {
            Debug.Log("*******************************************updateTime2->" +
                      PlayerPrefs.GetString(saveThisBoosterName));
            string oldTime = PlayerPrefs.GetString(saveThisBoosterName + "{_date");


            Debug.Log("-------------------------------->OldTime->" + oldTime);
            // The {_date entry must hold an integer string here; int.Parse throws on anything
            // else.
            int _int_oldTime = int.Parse(oldTime);
            int currentDate = TimeManager.sharedInstance.getCurrentDateNow();
            if (currentDate > _int_oldTime)
            {
                Debug.Log("Day has passed");
                
                // A gap of exactly one day with the current time of day still before the stored
                // start means under 24 hours have passed, so the booster may still run; for
                // example, a start at 23:00 and 01:00 the next day. Any larger gap ends it.
                if (currentDate - _int_oldTime == 1 &&
                    TimeSpan.Parse(TimeManager.sharedInstance.getCurrentTimeNow()) <
                    TimeSpan.Parse(PlayerPrefs.GetString(saveThisBoosterName)))
                {
                    _configTimerSettings();
                }
                else
                {
                    // Expired: enableButton(false) starts removing this booster from the player's
                    // server slots.
                    enableButton(false);
                }
            }
            else if (currentDate == _int_oldTime)
            {
                Debug.Log("Same Day - configuring now");
                _configTimerSettings();
            }
            else
            {
                Debug.Log("error with date");
            }

            return;
        }
        Debug.Log("Day had passed - configuring now");
        _configTimerSettings();
    }

    //--------------------------BOOSTER AKTIF EDILEDE GERI SAYIM BASLAR
    //Bu booster active edildiginde bu fonk calıstıgı yer
    private void _configTimerSettings()
    {
        //StandBYa kaydedilen zaman bilgisi aktive edilme zamani
        _startTime = TimeSpan.Parse(PlayerPrefs.GetString(saveThisBoosterName));
        _endTime = TimeSpan.Parse(hours + ":" + minutes + ":" + seconds);

        // Comes from the same clock as the stored start, so both are times of day with no date
        // attached.
        TimeSpan mockTime = TimeSpan.Parse(TimeManager.sharedInstance.getCurrentTimeNow());

        //her iki zaman arasındaki farkı aliyoruz - _remainingTime
        TimeSpan _timeForChangeSec = mockTime.Subtract(_startTime);
        // A negative difference means midnight passed, so one day is added; a start at 23:00 and
        // now at 01:00 give -22h plus 24h, which is 2h elapsed, and a 3h duration then leaves 1h.
        if (_timeForChangeSec < TimeSpan.Zero)
        {
            _timeForChangeSec = _timeForChangeSec.Add(TimeSpan.FromDays(1));
        }
        
        //contsan sure barindan toplam sure cikticaak içine sadece saat girmemiz yeterli
        _remainingTime = _endTime.Subtract(_timeForChangeSec);
        

        Debug.Log("==> _configTimerSettings: " + _remainingTime);
        //burda yazan time u deegeri time.timespan ile set ediyoruz cunku c# ta time.timepan bu deger olmuyor
        setProgressWhereWeLeftOff();


        //suanki sistemin zamanıyla kaydedilen zamanlar kiyaslamasi
        if (_timeForChangeSec >= _endTime)
        {
            // Elapsed time has reached the duration, so the booster ends now through the same
            // removal path as an expiry found by date.
            _timerComplete = true;
            enableButton(false); //---> BUTTON AKTIF OLUYOR
        }
        else
        {
            // Still running: the button stays locked and Update resumes the countdown from the
            // remainder just set.
            _timerComplete = false;
            disableButton(); //BUTTON AKTIF DEGIL
            _timerIsReady = true;
        }
    }

    /// <summary>
    /// Sets _value to the remaining time over the duration, written as a ratio of two reciprocals;
    /// a 1h duration with 45m left gives (1/3600)/(1/2700) = 0.75. The label countdown restarts
    /// from the same remainder.
    /// </summary>
    private void setProgressWhereWeLeftOff()
    {
        float _myTimerFloat = 1 / (float) _endTime.TotalSeconds;
        float _otherTimeFloat = 1 / (float) _remainingTime.TotalSeconds;
        _value = _myTimerFloat / _otherTimeFloat;
        _remainingTextTotalSec = (float) _remainingTime.TotalSeconds;
    }


    /// <summary>
    /// True is the idle state shown on first load. False is expiry: it unlocks the button, asks the
    /// server to remove one copy of this booster with price 0 and no popup, and hides the home
    /// panel.
    /// </summary>
    private void enableButton(bool _isFirstTime)
    {
        if (_isFirstTime)
        {
            timerButton.interactable = true;
            timeLabel.text = saveThisBoosterName;
        }
        else
        {
            //bu booster hakkının bitince tag i siliyorum
            timerButton.interactable = true;
            timeLabel.text = "THE END " + saveThisBoosterName;
            BUYTHISBOOSTERPRODUCT(0, true,false);
            SetHomeBoosterUI(false);
        }
    }

    private void OnDestroy()
    {
        
    }

    /// <summary>
    /// Locks the button while a booster runs and shows the home panel, which also refreshes the
    /// remaining-count text.
    /// </summary>
    private void disableButton()
    {
        timerButton.interactable = false;
        timeLabel.text = "ACTIVE " + saveThisBoosterName;
        SetHomeBoosterUI(true);
    }


    //---------------------------------UI Booster BUTONUNA TIKLANINCA CALISAN FONKSIYON
    public void ActiveThisBooster(int _tempBoosterPrice)
    {
        // In the shop, a click opens the purchase popup and fetches user data; the popup's buy
        // button completes the purchase later.
        if (SHOPINMARKET)
        {
            //MARKETSE INSTOR
            SceneUIAnimatorManager.Instance.PlayInAnimator(this.gameObject.GetComponent<GAui>());
            BUYTHISBOOSTERPRODUCT(_tempBoosterPrice,false,true);
        }
        else 
        {
            //bu booster aktif edilmemiyse burdaki FUNC calisiyordu
            if (string.IsNullOrEmpty(PlayerPrefs.GetString(saveThisBoosterName)))
            {
                // Only an idle booster with an empty key starts; while one runs, further clicks
                // only log.
                TimerStart();
                ChetsTimeEdit();
            }
            else
            {
                Debug.Log("---------------------- BU BOOSTER DAN BIR TANE DAHA AKTIF");
            }
        }
        
    }

    /// <summary>
    /// For a Time2x activation, each chest whose timer is running has its saved time moved back by
    /// half of its remaining time, built from the hours, minutes and seconds parts. With 1h 20m 10s
    /// left, it moves back 30m, 10m and 5s, 40m 5s in all. The chest then rechecks its time and the
    /// menu reloads its data.
    /// </summary>
    public void ChetsTimeEdit()
    {
         //ACTİVE BOOSTER AKTİF EDİLME ESNASINDA CHESTLERIN ZAMANINDA KIRPILMASI
                if (!string.IsNullOrEmpty(PlayerPrefs.GetString("ActiveChest")))
                {
                    Debug.Log("BOOSTER ACTIVE ==> Aktif Bir Chest Var");
                    //chestler 
                    foreach (Transform child in ChestContainerParent)
                    {
                        // The Time2x test sits inside the loop, so a Gold2x activation walks the
                        // chests without changing any.
                        if (child.GetComponent<RewardSystem>()._timerIsReady &&
                            saveThisBoosterName.Contains("Time2x"))
                        {
                            //sadece time 2x aktif edilmesinde ve atif bir chest varsa sure kirpilmali
                            Debug.Log("************AKTIF CHEST:" + child.gameObject.name);
                            Debug.Log("------------------------- >saveThisName->" +
                                      PlayerPrefs.GetString(child.GetComponent<RewardSystem>().saveThisName));

                            //chest kaydedilen saati)
                            TimeSpan chestTime = TimeSpan.Parse(
                                PlayerPrefs.GetString(child.GetComponent<RewardSystem>().saveThisName));

                            //-->_remainingTime -> chestin geri kalan zamanı
                            chestTime -= TimeSpan.FromSeconds(child.GetComponent<RewardSystem>()._remainingTime.Seconds / 2d);
                            chestTime -= TimeSpan.FromMinutes(child.GetComponent<RewardSystem>()._remainingTime.Minutes / 2d);
                            chestTime -= TimeSpan.FromHours(child.GetComponent<RewardSystem>()._remainingTime.Hours / 2d);

                            Debug.Log("------------------------- >changeTime->" + chestTime);
                            PlayerPrefs.SetString(child.GetComponent<RewardSystem>().saveThisName, chestTime.ToString());

                            StartCoroutine(child.GetComponent<RewardSystem>().CheckTime(false));
                            //MainMenu scene boosterları gostersin
                            MenuManager.Instance.LOADGAMEDATA();
                        }
                    }
                }
    }


    /// <summary>
    /// Fills the popup template's name text, background sprite and price label before Instantiate,
    /// so the copy under boosterPopupCanvas carries them. The scene button for this booster kind is
    /// found by name, and the BoosterManager on that button receives the close and buy clicks, not
    /// this component.
    /// </summary>
    public void BoosterPopupCreate(int _tempBoosterPrice,bool _deleteThisBoosterFromServer) //Satın al buttonuna basınca yeni objeyi oluşturucaz
    {
        //Destroy bu scriptin aitındeği buttonu bulacak

        GameObject _tempPopup = null;

        if (saveThisBoosterName.Contains("Gold2x"))
        {
            //bu script UI da olan gold booster buttonun uzerinde
            _tempPopup = GameObject.Find("Gold2xBoosterButton");
            //Bu booster kendisinin popup icindekileri yapıyo
            boosterPopupPrefab.GetComponent<BoosterPopupMainContainer>().BoosterNameTect.text =
                LanguageManager.Instance.GoldBoosterPopupText;
        }
        else if (saveThisBoosterName.Contains("Time2x"))
        {
            //bu script UI da olan time booster buttonun uzerinde
            _tempPopup = GameObject.Find("Time2xBoosterButton");
            boosterPopupPrefab.GetComponent<BoosterPopupMainContainer>().BoosterNameTect.text =
                LanguageManager.Instance.TimeBoosterPopupText;
        }

        // The background comes from the Image on this object's first child.
        boosterPopupPrefab.GetComponent<BoosterPopupMainContainer>().BoosterBG.sprite = transform.GetChild(0).GetComponent<Image>().sprite;
        
        boosterPopupPrefab.GetComponent<BoosterPopupMainContainer>().BuyText.text =
            LanguageManager.Instance.BuyBoosterPopupText + " " + BoosterPriceForDeamon.ToString();

        GameObject _tempPopupPrefab = Instantiate(boosterPopupPrefab, boosterPopupCanvas.transform, false);
        
        _tempPopupPrefab.GetComponent<BoosterPopupMainContainer>().MessageSpriteContent.SetActive(true);
        _tempPopupPrefab.GetComponent<BoosterPopupMainContainer>().MessageTextContent.SetActive(false);
        _tempPopupPrefab.GetComponent<BoosterPopupMainContainer>().BuyBoosterContainerButton.SetActive(true);
        _tempPopupPrefab.GetComponent<BoosterPopupMainContainer>().CongBoosterContainerButton.SetActive(false);
        _tempPopupPrefab.GetComponent<BoosterPopupMainContainer>().CloseButton.onClick.AddListener(() =>
        {
            _tempPopup.GetComponent<BoosterManager>().DestroyPopup();
        }); //popup u kapiatiyor
        
        //elimizde hərci var (calc)
        if (MenuManager.Instance.DIAMOND - BoosterPriceForDeamon >= 0)
        {
            // The buy handler is attached only when the menu's diamond count covers the price;
            // ProcessDATA then recomputes against the fetched diamond value.
            _tempPopupPrefab.GetComponent<BoosterPopupMainContainer>().BuyBoosterButton.onClick.AddListener(() => 
            {
                //Satin aliyor - tempBoosterPrice = BUYTHISBOOSTERPRODUCT fonk calisacak ama diamond script ne yaziyorsak o calisacak
                _tempPopup.GetComponent<BoosterManager>().ProcessDATA(_tempBoosterPrice, _deleteThisBoosterFromServer);
            }); //alim islemi
        }
        else
        {
            //Yetersiz Elmas - Beklenmedik Senaryo
            _tempPopupPrefab.GetComponent<BoosterPopupMainContainer>().BuyBoosterButton.interactable = false;
            // Without enough diamonds, the buy button is disabled and dimmed by dropping its image
            // alpha to 0.42.
            Color tempColorAlp = _tempPopupPrefab.GetComponent<BoosterPopupMainContainer>().BuyBoosterButton.gameObject
                .GetComponent<Image>().color;
            tempColorAlp.a = 0.42f;//saydamlastırıcam
            _tempPopupPrefab.GetComponent<BoosterPopupMainContainer>().BuyBoosterButton.gameObject
                .GetComponent<Image>().color = tempColorAlp;
        }
        
        
         SceneUIAnimatorManager.Instance.PlayInAnimator(_tempPopupPrefab.GetComponent<GAui>());
         
    }

    /// <summary>
    /// Destroys every child of the popup canvas, so all open popups close, not only the latest one.
    /// </summary>
    public void DestroyPopup()
    {

        foreach (Transform obje in boosterPopupCanvas.transform)
        {
            Destroy(obje.gameObject);
        }
        
    }


    /// <summary>
    /// Fetches all user data from PlayFab and caches PLAYERDATA and DIAMOND. Without a popup, the
    /// cached data is processed at once in the callback. With a popup, the popup opens before the
    /// fetch starts, and processing waits for its buy click.
    /// </summary>
    public void BUYTHISBOOSTERPRODUCT(int _tempBoosterPrice,bool _deleteThisBoosterFromServer, bool _isPopup) //BOOSTERI AKTIF EDIYORUZ
    {
        if (_isPopup)
        {
            BoosterPopupCreate(_tempBoosterPrice, _deleteThisBoosterFromServer);
        }

        //PLAYFAB USER DATALARINI CEKIYORUZ
        PlayFabClientAPI.GetUserData(new GetUserDataRequest()
        {
            PlayFabId = PlayerPrefs.GetString("PlayfabID"),
            Keys = null
        }, result =>
        {
            Debug.Log("Got user data BOOSTERMANAGER:"); //Got user data
            // A missing key leaves the previously cached value in place.
            if (result.Data != null && result.Data.ContainsKey("PLAYERDATA"))
            {
                Debug.Log("PLAYERDATA: " + result.Data["PLAYERDATA"].Value);
                _tempPLAYERDATA = result.Data["PLAYERDATA"].Value;
            }

            if (result.Data != null && result.Data.ContainsKey("DIAMOND"))
            {
                Debug.Log("DIAMOND: " + result.Data["DIAMOND"].Value);
                _tempDIAMOND = result.Data["DIAMOND"].Value;
            }
            
            //BURASI ACIKLAMA SATIRI: popup kullanımda calismiyor bu fonksiyon bunun icin popup da ayrıca BoosterPopupCreate, CloseButton, Buy fonk var
            if (!_isPopup)
            {
                ProcessDATA(_tempBoosterPrice,_deleteThisBoosterFromServer);
            }
        }, error =>
        {
            // On failure nothing is cached or processed, and the error is only logged.
            Debug.Log("Got error retrieving user data:");
            Debug.Log(error.GenerateErrorReport());
        });
    }

    /// <summary>
    /// Does nothing unless both cached strings are non-empty. A purchase subtracts the price from
    /// the cached diamonds and writes the booster name into the first empty slot; a removal clears
    /// the first slot holding this name. Either way the result is saved, even when a purchase is
    /// refused, which writes back the unchanged values.
    /// </summary>
    private void ProcessDATA(int _tempBoosterPrice,bool _deleteThisBoosterFromServer)
    {
        bool _tempCheck = false;
        if (!string.IsNullOrEmpty(_tempPLAYERDATA) && !string.IsNullOrEmpty(_tempDIAMOND))
        {
            PlayerValue _tempPLV = JsonUtility.FromJson<PlayerValue>(_tempPLAYERDATA);

            if (!_deleteThisBoosterFromServer) //BUNUN BUNUN ANLAMI IF YA BOOSTERI AKTIF ETTIYSEN  BOOSTERI ELMASLA SATIN ALDINYSA
            {
                int _tempInt_DIAMOND = int.Parse(_tempDIAMOND) - _tempBoosterPrice;

                //Yeterli elmasimiz var mi diye kontrol ediyoruz
                if (_tempInt_DIAMOND >= 0)
                {
                    _tempDIAMOND = _tempInt_DIAMOND.ToString();

                    for (int i = 0; i < _tempPLV.myBooster.Length; i++)
                    {
                        // _tempCheck stops the loop from filling more than one slot, so slots
                        // holding Gold2x, empty and empty become Gold2x, this name and empty.
                        if (_tempPLV.myBooster[i].Length == 0 && _tempCheck == false)
                        {
                            _tempCheck = true;
                            _tempPLV.myBooster[i] =
                                saveThisBoosterName; //""'ler arasina bir item deb kaydettik ve burdada cikistik yoksa  while loop donuyodu
                        }
                    }

                    //ilk basta notification kapali - ilk satin alma sonrasinda notification acac
                    PlayerPrefs.SetInt("MyBoosterButtonNotification", 1);

                    DestroyPopup();
                }
                else
                {
                    Debug.Log("---------------------->YETERLI ELMASIN YOK");
                }
            }
            else
            {
                for (int i = 0; i < _tempPLV.myBooster.Length; i++)
                {
                    // Clears only one copy, so a player holding two of the same booster keeps the
                    // other.
                    if (_tempPLV.myBooster[i] == saveThisBoosterName && _tempCheck == false)
                    {
                        _tempCheck = true;
                        _tempPLV.myBooster[i] = "";
                    }
                }
            }

            SAVEGAMEDATA(_tempPLV,_deleteThisBoosterFromServer);
        }
    }

    /// <summary>
    /// Writes the edited player JSON and the cached diamond string back to PlayFab. Only after
    /// success does a removal also delete the booster's PlayerPrefs start-time and date keys,
    /// returning it to idle; both outcomes reload the menu data. On failure the keys stay as they
    /// were.
    /// </summary>
    private void SAVEGAMEDATA(PlayerValue player,bool _deleteThisBoosterFromServer)
    {
        PlayFabClientAPI.UpdateUserData(new UpdateUserDataRequest()
        {
            Data = new Dictionary<string, string>()
            {
                {"PLAYERDATA", JsonUtility.ToJson(player)},
                {"DIAMOND", _tempDIAMOND}
            }
        }, result =>
        {
            Debug.Log("Successfully updated user data");
            //_deleteThisBoosterFromServer bu deger true olunca bosster bitmis demek 
            if (_deleteThisBoosterFromServer)
            {
                PlayerPrefs.DeleteKey(saveThisBoosterName); //kayit edilen STANDBY silindi 
                PlayerPrefs.DeleteKey(saveThisBoosterName + "{_date"); //kayit edilen TIME silindi
                MenuManager.Instance.LOADGAMEDATA(); //MAIN MENU DEKI BUTTONLARI ACIYOR
            }
            else //ılk defa satin alim oldugu icin
            {
                MenuManager.Instance.LOADGAMEDATA(); //MAIN MENU DEKI BUTTONLARI ACIYOR
            }
        }, error =>
        {
            Debug.Log("Got error setting user data MENU MANAGER");
            Debug.Log(error.GenerateErrorReport());
        });
    }


    /// <summary>
    /// Waits three seconds, then destroys this GameObject.
    /// </summary>
    private IEnumerator DestroyThisObject()
    {
        yield return new WaitForSeconds(3);
        Destroy(this.gameObject);
    }
}
