using UnityEngine;

/// <summary>
/// Oyunun sesleri. Sahneler arasi tasinir; ikinci bir kopya gelirse o kopya silinir.
/// EffectsSource skill/efekt seslerini, MusicSource muzigi calar.
/// </summary>
public class SoundManager : MonoBehaviour
{
    public static SoundManager Instance;

    public AudioSource EffectsSource;
    public AudioSource MusicSource;

    [Header("Skill Sesleri -> 30: GAME LOST, 31: GAME WIN")]
    public AudioClip[] clips;

    private void Awake()
    {
        if (Instance != null && Instance != this)
        {
            Destroy(gameObject);
            return;
        }
        Instance = this;
        DontDestroyOnLoad(gameObject);
    }

    /// <summary>
    /// Kayitli ayarlari kaynaklara uygular. Ayar hic yazilmamissa acik sayilir (SettingsManager
    /// eksik anahtari "1" yapar); "1" disindaki her deger kapali.
    /// </summary>
    public void CheckSoundSystem()
    {
        EffectsSource.enabled = IsOn("SoundSetting");
        MusicSource.enabled = IsOn("MusicSetting");
    }

    public void PlaySkillSoundIndex(int index)
    {
        if (!IsOn("SoundSetting")) return;
        if (clips == null || index < 0 || index >= clips.Length || clips[index] == null) return;

        EffectsSource.PlayOneShot(clips[index]);
    }

    bool IsOn(string _key)
    {
        string value = PlayerPrefs.GetString(_key);
        return string.IsNullOrEmpty(value) || value == "1";
    }
}
