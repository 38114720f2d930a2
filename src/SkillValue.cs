/*
 * Holds one skill's settings as plain public fields with no methods, so other code reads and
 * changes them directly.
 */
using UnityEngine;

/// <summary>
/// Lets Unity serialize these public fields, so they appear and save in the Inspector wherever a
/// component holds this class.
/// </summary>
[System.Serializable]
public class SkillValue
{
    public bool IsActive;
    public string SkillDescription;
    public int SkillBuy;
    public string SkillName;
    public string rarity;
    public Sprite sprite;
    public int LEVEL;
    public int maxLevel;
    public int[] requiredNumberOfCards;
    public int numberOfCardsNumber;
    public float coolDown;
    public float lifeTime;
    public int ammoChange;
    public float healAmount;
    public float healFrequency;
    public float effectDuration;
    public float damageAmount;
    public float damageFrequency;
    public float proLongAmmount;
    public float critRate;
    public int multi_adeti;
}
