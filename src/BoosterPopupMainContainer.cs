/*
 * Holds references to the parts of a booster popup, so BoosterManager can fill its texts and
 * sprite and switch between the buy and congratulation sections.
 */
using UnityEngine;
using UnityEngine.UI;

public class BoosterPopupMainContainer : MonoBehaviour
{
    
    //İSKELET OBJESINDEKILER
    public GameObject MessageSpriteContent;
    public GameObject MessageTextContent;
    
    public Text MessageCongText;
    public Text MessageCommentText;
    
    public Button CloseButton;
    public Text BoosterNameTect;
    public Image BoosterBG;

    public GameObject BuyBoosterContainerButton;
    
    public Button BuyBoosterButton;
    public Text BuyText;

    public GameObject CongBoosterContainerButton;

    public Text CongBoosterContentButtonText;
}
