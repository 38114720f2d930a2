/*
 * Catches the first bullet entering this trigger and moves it, at rest, to height 13 above the
 * other player's x position. In online scenes, the side this object is on (x below 0 or not) picks
 * which player gets the buffered shake RPC and which client shows the skill message. In scenes
 * whose name contains "AI", only the left side acts: it stops the AI cannon's bullet and notifies
 * the AI skill UI. OnTriggerFLAG blocks further catches until a bullet leaves.
 */
using UnityEngine;
using GorillaAPI;

public class TurtleDivineProtectionSkill : MonoBehaviour
{
    bool OnTriggerFLAG;
    float xPos;
    GameObject otherGameObj;
    string otherName;
    GameObject player2;

    private void Awake()
    {
        if (SceneManagerHelper.ActiveSceneName.Contains("AI"))
        {
            player2 =  GameObject.FindGameObjectWithTag("PlayerAI");
            // In AI scenes the x position is read once here and reused for every catch.
            xPos = GameManagerAI.Instance.AIPlayer.transform.position.x;
        }
    }
    private void OnTriggerEnter(Collider other)
    {
        if (other.gameObject.name.Contains("bullet"))
        {
            // Later bullet entries are ignored until OnTriggerExit clears the flag.
            if (OnTriggerFLAG) return;
            OnTriggerFLAG = true;
            otherGameObj = other.gameObject;
            otherName = other.name;
            var player1 = GameObject.FindGameObjectWithTag("Player1");
            // This local hides the player2 field, which Awake fills only in AI scenes.
            GameObject player2;
            if (!SceneManagerHelper.ActiveSceneName.Contains("AI"))
            {
                player2 = GameObject.FindGameObjectWithTag("Player2");
                // Left side sends the bullet above Player2 and the master shows the message; the
                // right side sends it above Player1 and the other client shows it.
                if (this.gameObject.transform.position.x < 0)
                {
                    xPos = player2.transform.position.x;

                    player1.GetComponent<PlayerManager>().photonView.RPC("StartSkillButtonShakeAnim", PhotonTargets.AllBuffered,"TurtleGeriTepme","1");


                    if (PhotonNetwork.isMasterClient)
                        player1.GetComponent<PlayerSkills>().SetSkillUIMessageForInGame(true, LanguageManager.Instance.TurtleGeriTepme);
                }
                else
                {
                    xPos = player1.transform.position.x;

                    player2.GetComponent<PlayerManager>().photonView.RPC("StartSkillButtonShakeAnim", PhotonTargets.AllBuffered,"TurtleGeriTepme","2");

                    if (!PhotonNetwork.isMasterClient)
                        player2.GetComponent<PlayerSkills>().SetSkillUIMessageForInGame(true, LanguageManager.Instance.TurtleGeriTepme);
                }
                // Zeroing the velocity first makes the bullet start from rest at the new spot.
                other.gameObject.GetComponent<Rigidbody>().velocity = new Vector3(0, 0, 0);
                other.gameObject.transform.position = new Vector3(xPos, 13, 0);
            }
            else
            {
                if (this.gameObject.transform.position.x < 0)
                {
                    player2 = GameObject.FindGameObjectWithTag("PlayerAI");
                    print("BULLET MOVE KALDIR " + player2.GetComponent<AIHeroManager>().HeroCannon.transform.GetChild(2).name);
                    // Relies on the AI cannon keeping its AIPlayerManager on child index 2.
                    player2.GetComponent<AIHeroManager>().HeroCannon.transform.GetChild(2).GetComponent<AIPlayerManager>().isHitPortal = true;
                    player2.GetComponent<AIHeroManager>().HeroCannon.transform.GetChild(2).GetComponent<AIPlayerManager>().bullet_move = false;
                    otherGameObj.transform.position = new Vector3(xPos, 13, 0);

                    player2.GetComponent<AIHeroManager>().EnemyManager.GetComponent<PlayerSkillsAI>().StartSkillButtonShakeAnim("TurtleGeriTepme", "1");
                    player2.GetComponent<AIHeroManager>().EnemyManager.GetComponent<PlayerSkillsAI>().SetSkillUIMessageForInGame(true, LanguageManager.Instance.TurtleGeriTepme);
                }
            }
            
        }
    }
    private void OnTriggerExit(Collider other)
    {
        // Any bullet leaving clears the flag, not only the one that was caught.
        if (other.gameObject.name.Contains("bullet"))
            OnTriggerFLAG = false;
    }
}
