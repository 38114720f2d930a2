/*
 * Holds Inspector-assigned UI references for a reward-coin popup: texts, a chest background, and
 * watch and close buttons.
 */
using UnityEngine;
using UnityEngine.UI;

public class RewardCoinPopupContainer : MonoBehaviour
{
    public Text WatchText;

    public Text FreeGoldText;

    public Image ChestBGImage;

    public Text YouWillRecieveText;

    public Button WatchButton;

    public Text WatchButtonText;

    public Button CloseButton;
}
