/*
 * Steps through the GroupType names by a signed offset and shows the chosen name in GroupTypeText,
 * wrapping around at both ends.
 */
using PlayFab;
using PlayFab.ClientModels;
using PlayFab.GroupsModels;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using GorillaAPI;

public class ClanGUI : MonoBehaviour
{
    int groupTypeIndex = 0;
    public string[] GroupType;
    public Text GroupTypeText;

    public void changeGroupType(int _temp)
    {
        groupTypeIndex += _temp;
        // Wrapping assumes steps of +1 or -1: from the last index +1 returns to 0, and from 0 -1
        // goes to the last.
        if (groupTypeIndex == GroupType.Length) groupTypeIndex = 0;
        if (groupTypeIndex < 0) groupTypeIndex = GroupType.Length - 1;

        GroupTypeText.text = GroupType[groupTypeIndex];
    }
}
