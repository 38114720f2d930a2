/*
 * Holds the text and retry button references of an error popup.
 */
using UnityEngine;
using UnityEngine.UI;

public class ErrorPopUpCanvasContainer : MonoBehaviour
{
    public Text titleText;
    public Text errorMessageText;
    public Button retryButton; //retry buttonu
    public Text retryText;
}
