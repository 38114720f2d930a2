using System.Collections;
using PlayFab;
using PlayFab.ClientModels;
using UnityEngine;

/// <summary>
/// Menude PlayFab'a cihaz id'si ile girer; ilk acilista hesap acilir. MenuManager ve digerleri
/// isHavePlayfabID true olana kadar bekler.
/// </summary>
public class PlayFabAuthenticator : MonoBehaviour
{
    public string _playFabPlayerIdCache;
    public bool isHavePlayfabID;

    //login'den gelen entity (ClanManager gruplar icin kullanir)
    public EntityKey entityKey;

    void Start()
    {
        AuthenticateWithPlayFab();
    }

    void AuthenticateWithPlayFab()
    {
        Debug.Log("PlayFab authenticating using device id...");

        PlayFabClientAPI.LoginWithAndroidDeviceID(new LoginWithAndroidDeviceIDRequest()
        {
            AndroidDeviceId = SystemInfo.deviceUniqueIdentifier,
            CreateAccount = true
        }, result =>
        {
            Debug.Log("PlayFab login OK: " + result.PlayFabId + (result.NewlyCreated ? " (new account)" : ""));
            _playFabPlayerIdCache = result.PlayFabId;
            PlayerPrefs.SetString("PlayfabID", result.PlayFabId);
            if (result.EntityToken != null)
            {
                entityKey = result.EntityToken.Entity;
            }
            isHavePlayfabID = true;
        }, error =>
        {
            Debug.Log("PlayFab login error: " + error.GenerateErrorReport());
            StartCoroutine(RetryLogin());
        });
    }

    //internet yoksa ya da hata geldiyse biraz bekleyip tekrar dene
    IEnumerator RetryLogin()
    {
        yield return new WaitForSeconds(5f);
        AuthenticateWithPlayFab();
    }
}
