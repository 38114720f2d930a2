/*
 * Holds references to a card popup's title, image, progress bar, texts, and close and upgrade
 * buttons, for other code to fill in and wire up.
 */
using UnityEngine;
using UnityEngine.UI;

public class CardPopupMainContainer : MonoBehaviour
{
    //İSKELET OBJESINDEKILER
    public Text TitleText;
    public Button CloseButton;
    public Image CardBGImage;
    public Text MaxText;
    public Image BarInBG;
    public Text BarText;
    public Text DescriptionText;
    public Text BuyText;
    public Button UpgradeButton;
    public Text UpgradeText;
}
