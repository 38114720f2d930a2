/*
 * Holds an image and a number text for a card shown in a chest.
 */
using UnityEngine.UI;
using UnityEngine;

public class ManyCardContainer : MonoBehaviour
{
    public Image ChestCardSprite;
    public Text ChestCardNumberText;
}
