/*
 * Holds Inspector-assigned UI references for showing one card: sprite, name, rarity, number, level
 * and a bar.
 */
using UnityEngine;
using UnityEngine.UI;

public class OneCardContainer : MonoBehaviour
{
    public Image ChestCardSpriteContent;

    public Text ChestCardNameText;

    public Text ChestCardRarityText;

    public Text ChestCardNumberText;

    public Text ChestCardLevelText;

    public Image CardBarImage;

    public Text CardBarText;
}
