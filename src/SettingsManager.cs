/*
 * Drives a settings menu with on/off toggles for sound effects, music and messages, a tr/en
 * language switch and a privacy link. The toggles are stored as "1"/"0" strings in PlayerPrefs.
 * Start writes "1" for any missing toggle before GetSavedSetting paints the buttons, so each
 * toggle defaults to on. Each toggle method flips its preference and repaints the same two images,
 * and the sound and music toggles also switch the matching SoundManager audio source. The language
 * switch reloads the active scene, and LanguageFlagControl picks the flag sprite from the stored
 * language.
 */
using System;
using UnityEngine;
using UnityEngine.UI;
using PlayFab;
using PlayFab.ClientModels;
using UnityEngine.SceneManagement;

public class SettingsManager : MonoBehaviour
{
    [Header("Button Spritlari -> On / Off")]
    public Sprite soundOn;
    public Sprite soundOff;
    public Sprite musicOn;
    public Sprite musicOff;
    public Sprite messageOn;
    public Sprite messageOff;

    [Header("Spritelari degistirilecek Objeler")]
    public GameObject SoundSprite;
    public GameObject MusicSprite;
    public GameObject MessageSprite;

    [Header("Butonlarin BG icin")]
    public Sprite BGOn;
    public Sprite BGOff;

    public GameObject SoundButton;
    public GameObject MusicButton;
    public GameObject MessageButton;


    [Header("Contry Flags Sprite")]
    public Sprite[] countryFlags;
    [Header("Contry Flags Sprite")]
    public Image countryFlagBG;


    void Start()
    {
        if (string.IsNullOrEmpty(PlayerPrefs.GetString("SoundSetting"))) PlayerPrefs.SetString("SoundSetting", "1");
        if (string.IsNullOrEmpty(PlayerPrefs.GetString("MusicSetting"))) PlayerPrefs.SetString("MusicSetting", "1");
        if (string.IsNullOrEmpty(PlayerPrefs.GetString("MessageSetting"))) PlayerPrefs.SetString("MessageSetting", "1");

        GetSavedSetting();

        LanguageFlagControl();

    }
    /// <summary>
    /// Only the exact string "1" counts as on; any other stored value shows the off background and
    /// icon.
    /// </summary>
    void GetSavedSetting()
    {
        //sound
        if (PlayerPrefs.GetString("SoundSetting") == "1")
        {
            SoundButton.GetComponent<Image>().sprite = BGOn;
            SoundSprite.GetComponent<Image>().sprite = soundOn;
        }
        else
        {
            SoundButton.GetComponent<Image>().sprite = BGOff;
            SoundSprite.GetComponent<Image>().sprite = soundOff;
        }


        //music
        if (PlayerPrefs.GetString("MusicSetting") == "1")
        {
            MusicButton.GetComponent<Image>().sprite = BGOn;
            MusicSprite.GetComponent<Image>().sprite = musicOn;
        }
        else
        {
            MusicButton.GetComponent<Image>().sprite = BGOff;
            MusicSprite.GetComponent<Image>().sprite = musicOff;
        }


        //message            
        if (PlayerPrefs.GetString("MessageSetting") == "1")
        {
            MessageButton.GetComponent<Image>().sprite = BGOn;
            MessageSprite.GetComponent<Image>().sprite = messageOn;
        }
        else
        {
            MessageButton.GetComponent<Image>().sprite = BGOff;
            MessageSprite.GetComponent<Image>().sprite = messageOff;
        }


    }
    /// <summary>
    /// Flips the preference and the effects source together, so SoundManager.Instance must exist
    /// when the button is pressed.
    /// </summary>
    public void SoundSetting()
    {
        if (PlayerPrefs.GetString("SoundSetting") == "1")
        {
            PlayerPrefs.SetString("SoundSetting", "0");
            SoundManager.Instance.EffectsSource.enabled = false;

            SoundButton.GetComponent<Image>().sprite = BGOff;
            SoundSprite.GetComponent<Image>().sprite = soundOff;
        }
        else
        {
            PlayerPrefs.SetString("SoundSetting", "1");
            SoundManager.Instance.EffectsSource.enabled = true;


            SoundButton.GetComponent<Image>().sprite = BGOn;
            SoundSprite.GetComponent<Image>().sprite = soundOn;
        }

    }
    /// <summary>
    /// Same pattern as the sound toggle, applied to the music source and the music sprites.
    /// </summary>
    public void MusicSetting()
    {
        if (PlayerPrefs.GetString("MusicSetting") == "1")
        {
            PlayerPrefs.SetString("MusicSetting", "0");
            SoundManager.Instance.MusicSource.enabled = false;


            MusicButton.GetComponent<Image>().sprite = BGOff;
            MusicSprite.GetComponent<Image>().sprite = musicOff;
        }
        else
        {
            PlayerPrefs.SetString("MusicSetting", "1");
            SoundManager.Instance.MusicSource.enabled = true;


            MusicButton.GetComponent<Image>().sprite = BGOn;
            MusicSprite.GetComponent<Image>().sprite = musicOn;
        }
    }
    /// <summary>
    /// Changes only the stored preference and its two sprites; no audio source is touched.
    /// </summary>
    public void MessageSetting()
    {
        if (PlayerPrefs.GetString("MessageSetting") == "1")
        {
            PlayerPrefs.SetString("MessageSetting", "0");

            MessageButton.GetComponent<Image>().sprite = BGOff;
            MessageSprite.GetComponent<Image>().sprite = messageOff;
        }
        else
        {
            PlayerPrefs.SetString("MessageSetting", "1");

            MessageButton.GetComponent<Image>().sprite = BGOn;
            MessageSprite.GetComponent<Image>().sprite = messageOn;
        }

    }
    public void PrivacyButton()
    {
        Application.OpenURL("https://studio.example/");

    }
    /// <summary>
    /// Values are matched with Contains, and "tr" is tested first; a value containing neither code
    /// is set to "en".
    /// </summary>
    public void LanguageSetting()
    {
        if (PlayerPrefs.GetString("language").Contains("tr")) PlayerPrefs.SetString("language", "en");
        else if (PlayerPrefs.GetString("language").Contains("en")) PlayerPrefs.SetString("language", "tr");
        else PlayerPrefs.SetString("language", "en");

        // LoadScene completes on the next frame, so the MenuManager call below still runs before
        // the scene is replaced.
        SceneManager.LoadScene(SceneManager.GetActiveScene().name);

        MenuManager.Instance.DeleteKeyForReloadScene();
    }
    /// <summary>
    /// countryFlags must hold at least two sprites, with index 0 for English and 1 for Turkish. An
    /// unknown value is rewritten to "en" here as well.
    /// </summary>
    public void LanguageFlagControl()
    {
        if (PlayerPrefs.GetString("language").Contains("tr")) countryFlagBG.sprite = countryFlags[1];
        else if (PlayerPrefs.GetString("language").Contains("en"))
        {
            countryFlagBG.sprite = countryFlags[0];
        }

        else
        {
            PlayerPrefs.SetString("language", "en");
            countryFlagBG.sprite = countryFlags[0];
        }
    }
    /// <summary>
    /// Deleting the keys makes the next Start write the "1" defaults again; the buttons currently
    /// on screen are not repainted by this call.
    /// </summary>
    public void ResetSettings()
    {
        PlayerPrefs.DeleteKey("SoundSetting");
        PlayerPrefs.DeleteKey("MusicSetting");
        PlayerPrefs.DeleteKey("MessageSetting");
        PlayerPrefs.DeleteKey("NotificationSetting");
    }
}
