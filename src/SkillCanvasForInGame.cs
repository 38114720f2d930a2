using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// MonkeyBadGambe skilinin zar paneli. Master ve client icin ayri birer icerik, her birinde sol
/// ve sag zar.
/// </summary>
public class SkillCanvasForInGame : MonoBehaviour
{
    [Header("Master Zarlari")]
    public GameObject DiceMasterContent;
    public Image lefMastertDiceSprite;
    public Image righMastertDiceSprite;

    [Header("Client Zarlari")]
    public GameObject DiceClientContent;
    public Image lefClientDiceSprite;
    public Image righClientDiceSprite;
}
