/*
 * Applies incoming hits to this networked player in a two-player Photon match. The master client
 * treats GameManager.Instance.player1 as itself and player2 as the opponent, and the other client
 * does the reverse. OnTriggerEnter filters colliders by name and by BulletManager flags, uses
 * OnTriggerFLAG to ignore repeat hits, and passes the bullet's damage to Damage. Damage applies
 * skill effects against the shared GameManager health values: a shield roll, a survival test with
 * a Totem boost, cheating death, redirecting the hit, turning it into a heal, and reflection. It
 * then calls SAVEPLAYERDATA to publish the result. Hits are processed only on the client that owns
 * this view.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class PlayerDamage : MonoBehaviour {

    /// <summary>
    /// Ownership gate: OnTriggerEnter and Damage do nothing unless this view belongs to the local
    /// client, so only the owning client applies a hit.
    /// </summary>
    public PhotonView photonView;

    private float tempHealth;

    /// <summary>
    /// Hit window for the multi-hit projectiles and unstoppable bullets. While it is true, further
    /// hits of those kinds return without damage. It is cleared by OnTriggerExitManual after its
    /// delay, or by any OnTriggerExit.
    /// </summary>
    bool OnTriggerFLAG = false;

    public PlayerManager playerManager;
    public PlayerSkills playerSkill;

    void Awake()
    {
       
    }


    /// <summary>
    /// Clears the hit window after _time seconds. Earlier coroutines are not stopped, so one
    /// started by a previous hit can clear a flag set by a later hit before that hit's own delay
    /// runs out.
    /// </summary>
    IEnumerator OnTriggerExitManual(float _time)
    {
        yield return new WaitForSeconds(_time);

        OnTriggerFLAG = false;
    }


    /// <summary>
    /// Runs on every trigger contact. Most colliders reach Damage only if their name contains
    /// "bullet", and the hit windows, the opponent's special-ops check and the poison-bomb
    /// exclusion can each stop the hit first.
    /// </summary>
    void OnTriggerEnter(Collider other)
    {
        if (!photonView.isMine || other.gameObject.name.Contains("bullet_kusunKendisi")) {
            return;
        }

        // For these named projectiles, the first contact sets the flag, starts a 5 second timer
        // and goes on to deal damage. Any contact while the flag is still set returns with no
        // damage.
        if (other.gameObject.name.Contains("KusBouncingEgg")
            || other.gameObject.name.Contains("bullet_kusunKendisi")
            || other.gameObject.name.Contains("bullet_FireballMissileBlue_penguin_DEATHSHOT")
            || other.gameObject.name.Contains("bullet_MonkeyTrippleShot")
           )
        {
            if (!OnTriggerFLAG)
            {

                OnTriggerFLAG = true;

                StartCoroutine(OnTriggerExitManual(5f));
            }
            else
            {
                return;
            }

        }
        else if (other.gameObject.GetComponent<BulletManager>() && other.gameObject.GetComponent<BulletManager>().UnstoppableBulletActive.Contains("1"))
        {
            // Bullets whose UnstoppableBulletActive contains "1" use the same window with a 3
            // second timer. The named projectiles are tested first, so they keep the 5 second
            // window even when they are also unstoppable.
            if (!OnTriggerFLAG)
            {

                OnTriggerFLAG = true;

                StartCoroutine(OnTriggerExitManual(3f));
            }
            else
            {
                return;
            }

        }

        Debug.Log("BULLET NAME --------------->" + other.gameObject.name);

        // A bullet with SpecialOpsOrShielModeActive is absorbed when the opponent's
        // specialOpsActive is set. The master checks player2 and the other client checks player1.
        // A buffered RPC goes to the opponent-tagged PlayerManager and no damage is dealt. If the
        // opponent's flag is off, the hit falls through to normal damage.
        if (other.gameObject.GetComponent<BulletManager>() && other.gameObject.GetComponent<BulletManager>().SpecialOpsOrShielModeActive.Contains("1"))
        {
            if (PhotonNetwork.isMasterClient)
            {
                if (GameManager.Instance.player2.specialOpsActive)
                {
                    GameObject.FindGameObjectWithTag("Player2").GetComponent<PlayerManager>().photonView.RPC("CheckFromOtherPlayerSpecialOpsOrShildActive", PhotonTargets.OthersBuffered);
                    return;
                }
            }
            else
            {
                if (GameManager.Instance.player1.specialOpsActive)
                {
                    GameObject.FindGameObjectWithTag("Player1").GetComponent<PlayerManager>().photonView.RPC("CheckFromOtherPlayerSpecialOpsOrShildActive", PhotonTargets.OthersBuffered);
                    return;
                }
            }
        }



        // Every name containing "bullet" except the poison bomb reaches Damage. This test already
        // requires "bullet", so the last alternative in the inner test passes for all of them and
        // the listed names do not narrow it.
        if (other.name.Contains("bullet"))
        {
            if (!other.name.Contains("bullet_maymunPoisenBomb_MysticMissileOrange")) {
                if (other.name.Contains("bullet_FireballMissileBlue_penguin(Clone)")
                    || other.name.Contains("bullet_FireballMissileFire_monkey(Clone)")
                    || other.name.Contains("bullet_FireballMissileGreen_turtle(Clone)")
                    || other.name.Contains("bullet_FireballMissilePink_ostrich(Clone)")
                    || other.name == "bullet_ciftSarili(Clone)"
                    || other.name == "bullet_ciftSarili_kucuk(Clone)"
                    || other.name.Contains("bullet"))
                {

                    // GetComponent<BulletManager>() is used without a null check, so any object
                    // reaching this point must carry a BulletManager.
                    Debug.Log("----------------------------------------DAMAGE:" + other.gameObject.GetComponent<BulletManager>().bulletDamage);

                    Damage(other.gameObject.GetComponent<BulletManager>().bulletDamage);

                    // A critical hit only adds a UI message. The bulletDamage already passed to
                    // Damage is the whole amount applied.
                    if (other.gameObject.GetComponent<BulletManager>().CriticalModeActive.Contains("1"))
                    {
                        playerSkill.SetSkillUIMessageForInGame(true, LanguageManager.Instance.OrtakCriticalHit);
                    }
                }
            }
           
        
        }
    }

    /// <summary>
    /// Any collider leaving clears the window at once, so the 5 and 3 second windows only hold
    /// while the hitting collider stays inside.
    /// </summary>
    void OnTriggerExit(Collider other)
    {
        OnTriggerFLAG = false;
    }



    /// <summary>
    /// Resolves one hit for the local player. Early returns, from a shield block or from the
    /// opponent's shield check during a redirect, skip the final SAVEPLAYERDATA(true, null), so
    /// those paths publish nothing from here.
    /// </summary>
    public void Damage(float gettingDamageAmount)
    {
        if (photonView.isMine)
        {
            if (!playerSkill.KusYumyBombFLAG)
            {
                // With the yummy bomb active the damage animation is skipped, because that branch
                // plays its own heal animation instead.
                playerManager.photonView.RPC("RPCHeroAnimation", PhotonTargets.All, "Damage", null, null);
            }

            if (PhotonNetwork.isMasterClient)
            {
                if (playerSkill.TurtleSpiritShieldFLAG)
                {
                   // Random.Range with ints excludes the upper bound, so the roll is 1 to 99 and
                   // the "> 0" test always holds. The shield blocks when roll <= chance; a chance
                   // of 30 blocks on 30 of the 99 possible rolls.
                   int _tempTurtleSkillRandomNumCalculate = Random.Range(1, 100);
                if (_tempTurtleSkillRandomNumCalculate > 0 && _tempTurtleSkillRandomNumCalculate <= (int)playerSkill.TurtleSpiritShieldChanceValue)
                {
                    Debug.Log("++++++++++++++++++++++TurtleSpiritShield E DENK GELDIN !!!");
                    playerSkill.SetSkillUIMessageForInGame(true, LanguageManager.Instance.TurtleSpiritShield);
                    playerManager.photonView.GetComponent<PhotonView>().RPC("StartSkillButtonShakeAnim", PhotonTargets.AllBuffered, "TurtleSpiritShield", "1");
                    return;
                 }
                }

                // Normal damage needs own health above 0, the damageable flag and the yummy bomb
                // off. The redirect and yummy bomb branches below are tried only when this test
                // fails.
                if (GameManager.Instance.player1.currentHealth > 0 && GameManager.Instance.player1.damageable && playerSkill.KusYumyBombFLAG == false)
                {
                                    
                    // The survival test uses the Totem-boosted amount. Damage
                    // that would leave 0 or less goes to the lethal branch.
                    if (GameManager.Instance.player1.currentHealth - (gettingDamageAmount + (GameManager.Instance.player2.TotemMode ? gettingDamageAmount * 0.1f : 0f)) > 0)
                    {
                        // Example with the opponent's Totem on and damage 10: the boosted amount
                        // is 11. Health 20 gives 20 - 11 = 9 > 0, so health becomes 9. Health 11
                        // gives 11 - 11 = 0, which goes to the lethal branch.
                        GameManager.Instance.player1.currentHealth -= gettingDamageAmount + (GameManager.Instance.player2.TotemMode ? gettingDamageAmount * 0.1f : 0f);

                        if (GameManager.Instance.player2.HealtyEggSkill)
                        {
                            // The opponent's Healthy Egg heals the opponent based on the raw,
                            // un-boosted damage. It applies only on hits the player survives.
                            HealEnemy("Player2", gettingDamageAmount);
                            playerSkill.SetSkillUIMessageForInGame(false, LanguageManager.Instance.KusHealtyEgg);
                        }

                           

                    }
                    else
                    {
                        // Cheating death is single-use: the flag is cleared and health is left at
                        // 1. Without it, health is set to exactly 0 rather than going negative.
                        if (playerSkill.ActiveCheatingDeath)
                        {
                            playerManager.GetComponent<PhotonView>().RPC("SoundController", PhotonTargets.AllBuffered, "11");
                            playerManager.photonView.RPC("RPCHeroAnimation", PhotonTargets.All, "CheatingDeath", "1", "anim_MonkeyCheatingDeath_MagicEnchantYellow");
                            playerSkill.ActiveCheatingDeath = false;
                            GameManager.Instance.player1.currentHealth = 1;
                            playerManager.photonView.GetComponent<PhotonView>().RPC("StartSkillButtonShakeAnim", PhotonTargets.AllBuffered, "MonkeyCheatingDeath" , "1");

                            playerSkill.SetSkillUIMessageForInGame(true, LanguageManager.Instance.MonkeyCheatingDeath);

                        }
                        else
                        {
                            GameManager.Instance.player1.currentHealth = 0;
                        }
                    }


                    // Kendi Can Bariniz Dusunse Dahi Karsi Tarafa Hasar Veriyor
                    if (GameManager.Instance.player1.reflectionRate > 0)
                    {
                        // Reflection uses the raw damage, not the Totem-boosted amount. A rate of
                        // 20 with damage 10 sends 2 to the opponent through damageEnemy.
                        damageEnemy(gettingDamageAmount * GameManager.Instance.player1.reflectionRate / 100);
                    }
                }
                else if (playerSkill.ActiveMonkeyGotcha)
                {
                    // Redirect: the hit lands on the opponent (player2) instead. It is reached
                    // when own health is 0 or less, the player is not damageable, or the yummy
                    // bomb is set; it is checked before the yummy bomb branch, so it wins when
                    // both are set. If the opponent is already at 0, nothing is subtracted, but
                    // the save and the shake RPC still run.
                    if (GameManager.Instance.player2.currentHealth > 0)
                    {
                        // A hit that takes the opponent to exactly 0 is subtracted normally, and a
                        // larger one sets health to 0. CheckUseSkillForSpecialOpsAndShield
                        // returning true ends the hit before any save.
                        if (GameManager.Instance.player2.currentHealth - gettingDamageAmount >= 0)
                        {
                            

                            if (playerSkill.CheckUseSkillForSpecialOpsAndShield())
                            {
                                return;
                            }

                            GameManager.Instance.player2.currentHealth -= gettingDamageAmount;
                                
                            
                        }
                        else
                        {
                            GameManager.Instance.player2.currentHealth = 0;
                        }
                    }
                    playerManager.SAVEPLAYERDATA(false, null); // ARTIK BURADA RPC YOK GAME MANAGER KULLANIYORUZ O YUZDEN OTHER PLAYER'IN BILGILERININ UPDATE EDILDIGINDEN EMIN OLMALIYIZ ORDAN ALACAGIZ   

                    playerManager.photonView.GetComponent<PhotonView>().RPC("StartSkillButtonShakeAnim", PhotonTargets.AllBuffered, "MonkeyGotcha", "1");
                }
                else if (playerSkill.KusYumyBombFLAG)
                {
                    // The yummy bomb turns the hit into a heal capped at MyHealthOnStart. For
                    // example, health 90 with a start of 100 and damage 15 gives 105, which is
                    // clamped to 100.
                    playerManager.photonView.RPC("RPCHeroAnimation", PhotonTargets.All, "YummyBomb", "1", "anim_HealStream2_yumpBomb");
                    playerManager.photonView.RPC("SoundController", PhotonTargets.AllBuffered, "28");
                    GameManager.Instance.player1.currentHealth += gettingDamageAmount;
                    if (GameManager.Instance.player1.currentHealth >= playerManager.MyHealthOnStart)
                    {
                        GameManager.Instance.player1.currentHealth = playerManager.MyHealthOnStart;
                    }
                    playerManager.photonView.GetComponent<PhotonView>().RPC("StartSkillButtonShakeAnim", PhotonTargets.AllBuffered, "KusYumyBomb" , "1");

                    playerSkill.SetSkillUIMessageForInGame(true, LanguageManager.Instance.KusYumyBomb);
                }
                else
                {
                    // When none of the branches above apply, health is left unchanged and only
                    // this message is shown.
                    playerSkill.SetSkillUIMessageForInGame(true, LanguageManager.Instance.MonkeyGotcha);
                }
            }
            else
            {
                // Non-master mirror of the block above. Here player2 is the local player and
                // player1 the opponent, and every StartSkillButtonShakeAnim call passes "2"
                // instead of "1".
                if (playerSkill.TurtleSpiritShieldFLAG)
                {
                    int _tempTurtleSkillRandomNumCalculate = Random.Range(1, 100);
                    if (_tempTurtleSkillRandomNumCalculate > 0 && _tempTurtleSkillRandomNumCalculate <= (int)playerSkill.TurtleSpiritShieldChanceValue)
                    {
                        Debug.Log("++++++++++++++++++++++TurtleSpiritShield E DENK GELDIN !!!");
                        playerSkill.SetSkillUIMessageForInGame(true, LanguageManager.Instance.TurtleSpiritShield);
                        playerManager.photonView.GetComponent<PhotonView>().RPC("StartSkillButtonShakeAnim", PhotonTargets.AllBuffered, "TurtleSpiritShield", "2");
                        return;
                    }
                }

                if (GameManager.Instance.player2.currentHealth > 0 && GameManager.Instance.player2.damageable && playerSkill.KusYumyBombFLAG == false)
                {            

                    // Same strict survival test on the Totem-boosted amount as the master branch.
                    if (GameManager.Instance.player2.currentHealth - (gettingDamageAmount + (GameManager.Instance.player1.TotemMode ? gettingDamageAmount * 0.1f : 0f)) > 0){

                        GameManager.Instance.player2.currentHealth -= gettingDamageAmount + (GameManager.Instance.player1.TotemMode ? gettingDamageAmount * 0.1f : 0f);

                        if (GameManager.Instance.player1.HealtyEggSkill)
                        {
                            HealEnemy("Player1", gettingDamageAmount);
                            playerSkill.SetSkillUIMessageForInGame(false, LanguageManager.Instance.KusHealtyEgg);
                        }

                    }
                    else
                    {
                        Debug.Log("***********************DAMAGEEEEEEEEEEEEEEE:"+ playerSkill.ActiveCheatingDeath);

                        if (playerSkill.ActiveCheatingDeath)
                        {
                            Debug.Log("***********************GIRDIIIIIIIIIIIIIIIIIIIIIIIIII:" + playerSkill.ActiveCheatingDeath);
                            playerManager.photonView.RPC("RPCHeroAnimation", PhotonTargets.All, "CheatingDeath", "1", "anim_MonkeyCheatingDeath_MagicEnchantYellow");
                            playerSkill.ActiveCheatingDeath = false;
                            GameManager.Instance.player2.currentHealth = 1;
                            playerManager.photonView.GetComponent<PhotonView>().RPC("StartSkillButtonShakeAnim", PhotonTargets.AllBuffered, "MonkeyCheatingDeath", "2");

                            playerSkill.SetSkillUIMessageForInGame(true, LanguageManager.Instance.MonkeyCheatingDeath);

                        }
                        else
                        {
                            GameManager.Instance.player2.currentHealth = 0;
                        }
                    }


                    // Kendi Can Bariniz Dusunse Dahi Karsi Tarafa Hasar Veriyor
                    if (GameManager.Instance.player2.reflectionRate > 0)
                    {
                        damageEnemy(gettingDamageAmount * GameManager.Instance.player2.reflectionRate / 100);
                    }
                }
                else if (playerSkill.ActiveMonkeyGotcha)
                {
                    // The redirect subtracts from player1, the master's side, following the same
                    // exact-zero and clamp rules as the master branch.
                    if (GameManager.Instance.player1.currentHealth > 0)
                    {
                        if (GameManager.Instance.player1.currentHealth - gettingDamageAmount >= 0)
                        {
                            

                            if (playerSkill.CheckUseSkillForSpecialOpsAndShield())
                            {
                                return;
                            }

                            GameManager.Instance.player1.currentHealth -= gettingDamageAmount;
                           
                        }
                        else
                        {
                            GameManager.Instance.player1.currentHealth = 0;
                        }
                    }
                    playerManager.SAVEPLAYERDATA(false, null); // ARTIK BURADA RPC YOK GAME MANAGER KULLANIYORUZ O YUZDEN OTHER PLAYER'IN BILGILERININ UPDATE EDILDIGINDEN EMIN OLMALIYIZ ORDAN ALACAGIZ   
                    
                    playerManager.photonView.GetComponent<PhotonView>().RPC("StartSkillButtonShakeAnim", PhotonTargets.AllBuffered, "MonkeyGotcha" , "2");

                }   
                else if (playerSkill.KusYumyBombFLAG)
                {
                    playerManager.photonView.RPC("RPCHeroAnimation", PhotonTargets.All, "YummyBomb", "1", "anim_HealStream2_yumpBomb");
                    playerManager.photonView.RPC("SoundController", PhotonTargets.AllBuffered, "28");
                    // Capped with MyHealthOnStart, the same limit used by the master branch.
                    GameManager.Instance.player2.currentHealth += gettingDamageAmount;
                    if (GameManager.Instance.player2.currentHealth >= playerManager.MyHealthOnStart)
                    {
                        GameManager.Instance.player2.currentHealth = playerManager.MyHealthOnStart;
                    }
                    playerManager.photonView.GetComponent<PhotonView>().RPC("StartSkillButtonShakeAnim", PhotonTargets.AllBuffered, "KusYumyBomb" , "2");
                    playerSkill.SetSkillUIMessageForInGame(true, LanguageManager.Instance.KusYumyBomb);
                }
                else
                {
                    playerSkill.SetSkillUIMessageForInGame(true, LanguageManager.Instance.MonkeyGotcha);
                }
            }
                


            // Publishes the local player's health after every path that did not return early.
            playerManager.SAVEPLAYERDATA(true , null);
            
        }
    }





    /// <summary>
    /// Subtracts from the opponent with no lower clamp, so health can drop below 0 here. The
    /// opponent's data object is passed to SAVEPLAYERDATA instead of null.
    /// </summary>
    public void damageEnemy(float damageAmount)
    {
        if (PhotonNetwork.isMasterClient)
        {
            GameManager.Instance.player2.currentHealth -= damageAmount;

            playerManager.SAVEPLAYERDATA(false, GameManager.Instance.player2);
            
        }
        else
        {
            GameManager.Instance.player1.currentHealth -= damageAmount;
            playerManager.SAVEPLAYERDATA(false, GameManager.Instance.player1);
            

        }
    }


    /// <summary>
    /// Heals the local side up to a fixed cap of 100, whatever the player's maximum is. Health
    /// already above 100 is left unchanged, and 95 + 10 becomes 100. Unlike Damage, there is no
    /// ownership check.
    /// </summary>
    public void Heal(float healAmount)
    {
        
        if (PhotonNetwork.isMasterClient)
        {
            if (GameManager.Instance.player1.currentHealth <= 100)
            {
                if (GameManager.Instance.player1.currentHealth + healAmount <= 100)
                {
                    GameManager.Instance.player1.currentHealth += healAmount;
                }
                else
                {
                    GameManager.Instance.player1.currentHealth = 100;
                }   
            }
        }else
        {
            if (GameManager.Instance.player2.currentHealth <= 100)
            {
                if (GameManager.Instance.player2.currentHealth + healAmount <= 100)
                {
                    GameManager.Instance.player2.currentHealth += healAmount;
                }
                else
                {
                    GameManager.Instance.player2.currentHealth = 100;
                }
            }
        }

        playerManager.SAVEPLAYERDATA(true , null);
    }




    /// <summary>
    /// Picks the target by substring match on _whichPlayer. A string matching neither name changes
    /// no health but still reaches the save.
    /// </summary>
    public void HealEnemy(string _whichPlayer,float _healAmmount)
    {
        if (_whichPlayer.Contains("Player1"))
        {
            // The heal is the damage scaled by HealtyEggSkillPercentiles / 100, capped at that
            // player's playerHealth rather than at 100 or MyHealthOnStart.
            GameManager.Instance.player1.currentHealth += _healAmmount * (GameManager.Instance.player1.HealtyEggSkillPercentiles / 100);

            if (GameManager.Instance.player1.currentHealth >= GameManager.Instance.player1.playerHealth)
            {
                GameManager.Instance.player1.currentHealth = GameManager.Instance.player1.playerHealth;
            }

            playerManager.photonView.GetComponent<PhotonView>().RPC("StartSkillButtonShakeAnim", PhotonTargets.AllBuffered, "KusHealtyEgg", "1");
        }
        else if (_whichPlayer.Contains("Player2"))
        {
            GameManager.Instance.player2.currentHealth += _healAmmount * (GameManager.Instance.player2.HealtyEggSkillPercentiles / 100);

            if (GameManager.Instance.player2.currentHealth >= GameManager.Instance.player2.playerHealth)
            {
                GameManager.Instance.player2.currentHealth = GameManager.Instance.player2.playerHealth;
            }
            playerManager.photonView.GetComponent<PhotonView>().RPC("StartSkillButtonShakeAnim", PhotonTargets.AllBuffered, "KusHealtyEgg", "2");
        }


        playerManager.SAVEPLAYERDATA(false, null); //DIGER OYUNCUYA DA ETKI ETTIGI ICIN BURADA OLMALI YOKSA DIGER OYUNCUYA UPDATE EDEMIYORUZ
    }






    /// <summary>
    /// Poison over time: five ticks of 2 health each, with the first immediate and the rest 2
    /// seconds apart, so 10 health at 0, 2, 4, 6 and 8 seconds. There is no lower clamp, and every
    /// tick is published.
    /// </summary>
    IEnumerator SkillPoison()
    {


        if (PhotonNetwork.isMasterClient)
        {
            for (int i = 0; i < 5; i++)
            {
                GameManager.Instance.player1.currentHealth -= 2;
                playerManager.SAVEPLAYERDATA(true, null);
                yield return new WaitForSeconds(2f);
            }
        }
        else
        {
            for (int i = 0; i < 5; i++)
            {
                GameManager.Instance.player2.currentHealth -= 2;
                playerManager.SAVEPLAYERDATA(true , null);
                yield return new WaitForSeconds(2f);
            }
        }
    }
}
