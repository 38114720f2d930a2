/*
 * Start finds the scene object named PlayFabAuthenticator and starts ListMyGroups. ListMyGroups
 * checks once per frame until that login has both a PlayFab id and an entity key, then asks
 * PlayFab Groups for the entity's memberships. On success it rebuilds the map, stores the first id
 * and sets the flag. On an error, RetryList waits five seconds and reruns ListMyGroups from the
 * top, with no limit on attempts.
 */
using System.Collections;
using System.Collections.Generic;
using PlayFab;
using PlayFab.GroupsModels;
using UnityEngine;

/// <summary>
/// Oyuncunun klanlarini (PlayFab gruplari) GroupNameById'ye doldurur: grup id -> grup adi.
/// Ilk klanin id'si MYGROUPID'ye yazilir (klan yoksa bos). Bitince isCompleted.
/// </summary>
public class ClanManager : MonoBehaviour
{
    public bool isCompleted;
    public Dictionary<string, string> GroupNameById = new Dictionary<string, string>();

    private PlayFabAuthenticator playFabAuthenticator;

    void Start()
    {
        playFabAuthenticator = GameObject.Find("PlayFabAuthenticator").GetComponent<PlayFabAuthenticator>();
        StartCoroutine(ListMyGroups());
    }

    IEnumerator ListMyGroups()
    {
        //login bitmeden entity yok
        while (!playFabAuthenticator.isHavePlayfabID || playFabAuthenticator.entityKey == null)
        {
            yield return null;
        }

        EntityKey _entity = new EntityKey()
        {
            Id = playFabAuthenticator.entityKey.Id,
            Type = playFabAuthenticator.entityKey.Type
        };

        PlayFabGroupsAPI.ListMembership(new ListMembershipRequest() { Entity = _entity }, result =>
        {
            GroupNameById.Clear();
            string _myGroupId = "";
            foreach (GroupWithRoles group in result.Groups)
            {
                GroupNameById[group.Group.Id] = group.GroupName;
                // Only the first group in the reply's order is kept: groups A then B leave
                // MYGROUPID set to A's id.
                if (_myGroupId == "")
                {
                    _myGroupId = group.Group.Id;
                }
            }
            // Written even when the reply has no groups, so an empty string replaces any id stored
            // earlier.
            PlayerPrefs.SetString("MYGROUPID", _myGroupId);
            Debug.Log("ClanManager: " + GroupNameById.Count + " clan");
            isCompleted = true;
        }, error =>
        {
            Debug.Log("ClanManager ListMembership error: " + error.GenerateErrorReport());
            StartCoroutine(RetryList());
        });
    }

    IEnumerator RetryList()
    {
        yield return new WaitForSeconds(5f);
        StartCoroutine(ListMyGroups());
    }
}
