/*
 * Builds the skill catalogue for AI-controlled characters, one list of SkillValue entries per
 * character type. Every entry is a private field that Awake configures by setting its name,
 * cooldown, optional effect values and rarity. Awake then appends it to one or more of the public
 * lists. Because Unity calls Awake before any Start, code that reads the lists from Start or later
 * sees them filled. Five common skills head every list, followed by the skills for that character
 * type.
 */
using System.Collections.Generic;
using UnityEngine;

public class AISkills : MonoBehaviour
{   //////////////COMMON SKILLS
    //ORTAK SKILLER

    
    private SkillValue OrtakStun = new SkillValue();
    private SkillValue OrtakBlock = new SkillValue();
    private SkillValue OrtakExtraAmmo = new SkillValue();
    private SkillValue OrtakSureUzatici = new SkillValue();
    private SkillValue OrtakHeal = new SkillValue();
    private SkillValue OrtakFreeze = new SkillValue();
    private SkillValue OrtakDoubleShot = new SkillValue();
    private SkillValue OrtakCriticalHit = new SkillValue();
    private SkillValue OrtakUnstoppable = new SkillValue();
    private SkillValue OrtakBlind = new SkillValue();
    private SkillValue OrtakShield = new SkillValue();
    
    //TURTLE SKILLER
    private SkillValue TurtleLittleTurtle = new SkillValue();
    private SkillValue TurtleGeriTepme = new SkillValue();
    private SkillValue TurtleMeditasyon = new SkillValue();
    private SkillValue TurtleAvatarMode = new SkillValue();
    private SkillValue TurtleAnchientWisdom = new SkillValue();
    private SkillValue TurtleTotem = new SkillValue();
    private SkillValue TurtleSpiritShield = new SkillValue();

    //PENGUEN SKILLLER
    private SkillValue PenguenMissileBomb = new SkillValue();
    private SkillValue PenguenKokmusBalik = new SkillValue();
    private SkillValue PenguenKopekbaligi = new SkillValue();
    private SkillValue PenguenSpecialOps = new SkillValue();
    private SkillValue PenguenSnipe = new SkillValue();
    private SkillValue PenguenDeathShot = new SkillValue();
    private SkillValue PenguenFrozenFish = new SkillValue();

    //KUS SKILLLER
    private SkillValue KusCiftYumurta = new SkillValue();
    private SkillValue KusYumurtlama = new SkillValue();
    private SkillValue KusKendiniTopaKoy = new SkillValue();
    private SkillValue KusYumyBomb = new SkillValue();
    private SkillValue KusHealtyEgg = new SkillValue();
    private SkillValue KusShotForShot = new SkillValue();
    private SkillValue KusBouncingEgg = new SkillValue();

    //MAYMUN SKILLLER
    private SkillValue MonkeyPoisonBomb = new SkillValue();
    private SkillValue MonkeyBadGambe = new SkillValue();
    private SkillValue MonkeyGotcha = new SkillValue();
    private SkillValue MonkeyCheatingDeath = new SkillValue();
    private SkillValue MonkeyCheapShot = new SkillValue();
    private SkillValue MonkeyThief = new SkillValue();
    
    private SkillValue MonkeyTrippleShot = new SkillValue();

    //BOT ALL SKILLS
    public Dictionary<string, List<SkillValue>> AIALLSkillsDict = new Dictionary<string, List<SkillValue>>();
    /// <summary>
    /// These four lists begin empty and only Awake adds to them, so their order is the insertion
    /// order. Code that reads them before this component's Awake runs finds nothing.
    /// </summary>
    public List<SkillValue> AIALLSkillsPenguin = new List<SkillValue>();
    public List<SkillValue> AIALLSkillsTurtle = new List<SkillValue>();
    public List<SkillValue> AIALLSkillsMonkey = new List<SkillValue>();
    public List<SkillValue> AIALLSkillsOstrich = new List<SkillValue>();
    /// <summary>
    /// Sets each skill's values first and adds it to its lists afterwards, so no list ever holds an
    /// entry whose fields are still unset.
    /// </summary>
    void Awake()
    {   //Ortak Skiller
        // The common skills are the first five entries of every list, in this order: Block,
        // ExtraAmmo, Stun, Heal, Freeze.
        OrtakBlock.SkillName = "OrtakBlock";
        OrtakBlock.IsActive = true;
        OrtakBlock.coolDown = 40.0f;
        OrtakBlock.effectDuration = 10.0f;
        OrtakBlock.rarity = "common";
        
        // One field is appended to all four lists, so each list gets an entry for the same common
        // skill.
        AIALLSkillsPenguin.Add(OrtakBlock);
        AIALLSkillsTurtle.Add(OrtakBlock);
        AIALLSkillsMonkey.Add(OrtakBlock);
        AIALLSkillsOstrich.Add(OrtakBlock);

        OrtakExtraAmmo.SkillName = "OrtakExtraAmmo";
        OrtakExtraAmmo.IsActive = true;
        OrtakExtraAmmo.coolDown = 60.0f;
        // Of all the skills set here, only ExtraAmmo gets an ammoChange value. It has no
        // effectDuration.
        OrtakExtraAmmo.ammoChange = 15;
        OrtakExtraAmmo.rarity = "common";
        
        AIALLSkillsPenguin.Add(OrtakExtraAmmo);
        AIALLSkillsTurtle.Add(OrtakExtraAmmo);
        AIALLSkillsMonkey.Add(OrtakExtraAmmo);
        AIALLSkillsOstrich.Add(OrtakExtraAmmo);

        OrtakStun.SkillName = "OrtakStun";
        OrtakStun.IsActive = true;
        OrtakStun.coolDown = 60.0f;
        OrtakStun.effectDuration = 5.0f;
        // Stun is the only skill given the "veryrare" rarity. The other rarities set in this
        // method are "common" and "rare".
        OrtakStun.rarity = "veryrare";
        
        AIALLSkillsPenguin.Add(OrtakStun);
        AIALLSkillsTurtle.Add(OrtakStun);
        AIALLSkillsMonkey.Add(OrtakStun);
        AIALLSkillsOstrich.Add(OrtakStun);
        
         // Heal sets a cooldown and rarity but no effectDuration.
         OrtakHeal.SkillName = "OrtakHeal";
        OrtakHeal.IsActive = true;
        OrtakHeal.coolDown = 50.0f;
        OrtakHeal.rarity = "common";
        
        AIALLSkillsPenguin.Add(OrtakHeal);
        AIALLSkillsTurtle.Add(OrtakHeal);
        AIALLSkillsMonkey.Add(OrtakHeal);
        AIALLSkillsOstrich.Add(OrtakHeal);
        
        OrtakFreeze.SkillName = "OrtakFreeze";
        OrtakFreeze.IsActive = true;
        OrtakFreeze.coolDown = 60.0f;
        OrtakFreeze.effectDuration = 15.0f;
        OrtakFreeze.rarity = "rare";
        
        AIALLSkillsPenguin.Add(OrtakFreeze);
        AIALLSkillsTurtle.Add(OrtakFreeze);
        AIALLSkillsMonkey.Add(OrtakFreeze);
        AIALLSkillsOstrich.Add(OrtakFreeze);
        //TURTLE SKİLLER
        TurtleLittleTurtle.SkillName = "TurtleLittleTurtle";
        TurtleLittleTurtle.IsActive = true;
        TurtleLittleTurtle.coolDown = 50.0f;
        TurtleLittleTurtle.effectDuration = 20.0f;
        TurtleLittleTurtle.rarity = "rare";
        
        AIALLSkillsTurtle.Add(TurtleLittleTurtle);
        
        TurtleMeditasyon.SkillName = "TurtleMeditasyon";
        TurtleMeditasyon.IsActive = true;
        TurtleMeditasyon.coolDown = 45.0f;
        // Meditasyon is the only skill here that sets lifeTime, healAmount and healFrequency. It
        // also sets effectDuration.
        TurtleMeditasyon.lifeTime = 2.0f;
        TurtleMeditasyon.healAmount = 3.0f;
        TurtleMeditasyon.healFrequency = 4.0f;
        TurtleMeditasyon.effectDuration = 5.0f;
        TurtleMeditasyon.rarity = "rare";
        
        AIALLSkillsTurtle.Add(TurtleMeditasyon);
        
        //PENGUEN SKILLLER
        PenguenMissileBomb.SkillName = "PenguenMissileBomb";
        PenguenMissileBomb.IsActive = true;
        PenguenMissileBomb.coolDown = 40.0f;
        PenguenMissileBomb.effectDuration = 5.0f;
        PenguenMissileBomb.rarity = "rare";
        
        AIALLSkillsPenguin.Add(PenguenMissileBomb);
        
        PenguenKokmusBalik.SkillName = "PenguenKokmusBalik";
        PenguenKokmusBalik.IsActive = true;
        PenguenKokmusBalik.coolDown = 50.0f;
        PenguenKokmusBalik.effectDuration = 10.0f;
        PenguenKokmusBalik.rarity = "rare";
        
        AIALLSkillsPenguin.Add(PenguenKokmusBalik);
        
        PenguenKopekbaligi.SkillName = "PenguenKopekbaligi";
        PenguenKopekbaligi.IsActive = true;
        PenguenKopekbaligi.coolDown = 60.0f;
        PenguenKopekbaligi.effectDuration = 5.0f;
        PenguenKopekbaligi.rarity = "rare";
        
        AIALLSkillsPenguin.Add(PenguenKopekbaligi);
        
        PenguenFrozenFish.SkillName = "PenguenFrozenFish";
        // FrozenFish is added to the penguin list with IsActive set to false. Code that filters on
        // IsActive skips it, while code that only counts entries still counts it.
        PenguenFrozenFish.IsActive = false;
        PenguenFrozenFish.coolDown = 60.0f;
        PenguenFrozenFish.effectDuration = 10.0f;
        PenguenFrozenFish.rarity = "rare";


        AIALLSkillsPenguin.Add(PenguenFrozenFish);
        
        //MAYMUN SKILLLER
        MonkeyBadGambe.SkillName = "MonkeyBadGambe";
        MonkeyBadGambe.coolDown = 50.0f;
        MonkeyBadGambe.LEVEL = 1;
        MonkeyBadGambe.rarity = "rare";

        
        // After this entry the monkey list holds six skills. Gotcha brings it to seven.
        AIALLSkillsMonkey.Add(MonkeyBadGambe);
        
        MonkeyGotcha.SkillName = "MonkeyGotcha";
        // Gotcha has the longest effectDuration set for a monkey skill, 20, with a cooldown of 60.
        MonkeyGotcha.effectDuration = 20.0f;
        MonkeyGotcha.coolDown = 60.0f;
        MonkeyGotcha.rarity = "rare";

        
        AIALLSkillsMonkey.Add(MonkeyGotcha);
        
        //KUS SKILLLER
        KusYumurtlama.SkillName = "KusYumurtlama";
        KusYumurtlama.coolDown = 50.0f;
        
        AIALLSkillsOstrich.Add(KusYumurtlama);
        
        KusYumyBomb.SkillName = "KusYumyBomb";
        KusYumyBomb.coolDown = 60.0f;
        
        
        // This is the last addition. The ostrich list now holds seven entries: the five common
        // skills, then Yumurtlama and YumyBomb.
        AIALLSkillsOstrich.Add(KusYumyBomb);
    }
}
