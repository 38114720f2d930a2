/*
 * Holds the health, ammo and status values of the human player and the AI opponent for a match,
 * and mirrors health onto the two sliders. Start fills the AI values with fixed defaults. The
 * user's values arrive later through a coroutine that parses JSON from GameManagerAI.
 */
using System.Collections;
using System.Collections.Generic;
using Photon.Pun;
using UnityEngine;
using Photon.Realtime;
using UnityEngine.UI;

public class WarManagerAI : MonoBehaviour
{
    public static WarManagerAI Instance;
    public PlayerValue playerUser_Value;
    public PlayerValue playerAI_Value;

    GameManagerAI gameManagerAI;

    public SkillValue last_used_skill;
    public string last_used_skill_owner;

    private void Awake()
    {
        Instance = this;

    }

    private void Start()
    {
        gameManagerAI = GameObject.Find("GameManagerAI").GetComponent<GameManagerAI>();
        PlayerAI_Value_atamalari();
    }

    public IEnumerator PlayerUser_Value_atamalari()
    {
        // Waits one second before reading gameManagerAI, which Start assigns. It then replaces
        // playerUser_Value with a new object built from the JSON.
        yield return new WaitForSeconds(1f);

        playerUser_Value = JsonUtility.FromJson<PlayerValue>(gameManagerAI.PLAYERDATA);

        SetHealthUI();
        GameManagerAI.Instance.player1BulletTotalCountText.text = Instance.playerUser_Value.ammo.ToString();
    }

    private void PlayerAI_Value_atamalari()
    {
        // The AI starts with 100 health, or with 1 in any scene whose name contains Tutorial.
        if (SceneManagerHelper.ActiveSceneName.Contains("Tutorial") == false)
        {
            playerAI_Value.playerHealth = 100;
        }
        else
        {
            playerAI_Value.playerHealth = 1;
        }

        playerAI_Value.ammo = 100;
        playerAI_Value.ammoAtStart = playerAI_Value.ammo;
        playerAI_Value.currentHealth = playerAI_Value.playerHealth;
        playerAI_Value.damageable = true;
        playerAI_Value.abletoAttack = true;
        playerAI_Value.abletoSkill = true;
        playerAI_Value.reflectionRate = 0;
        playerAI_Value.isDead = false;
        playerAI_Value.reversedMove = false;
        playerAI_Value.stunned = false;//sersemletilmek

        playerAI_Value.default_bullet_damage = 5;
        playerAI_Value.AvatarMode = false;
    }

    public void SetHealthUI()
    {
        // Slider 1 shows the user and slider 2 the AI, unless the user's turret has turretSagda
        // set, in which case the two swap.
        if (GameManagerAI.Instance.UserCannon.GetComponent<AITurretManager>().turretSagda == false)
        {
            GameManagerAI.Instance.Player1HealthSlider.GetComponent<Slider>().value = playerUser_Value.currentHealth;
            GameManagerAI.Instance.Player2HealthSlider.GetComponent<Slider>().value = playerAI_Value.currentHealth;
        }
        else
        {
            GameManagerAI.Instance.Player1HealthSlider.GetComponent<Slider>().value = playerAI_Value.currentHealth;
            GameManagerAI.Instance.Player2HealthSlider.GetComponent<Slider>().value = playerUser_Value.currentHealth;
        }
    }

}
