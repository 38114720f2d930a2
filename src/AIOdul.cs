using UnityEngine;

public class AIOdul : MonoBehaviour {

    /// <summary>
    /// Dinamik olarak Ödül'ün nesne referansını temsil etmektedir.
    /// </summary>
    private AIPlayerManager aIPlayerManager;

    /// <summary>
    /// The odul deðeri.
    /// </summary>
    public int odul_adeti;

    /// <summary>
    /// The touched by.
    /// </summary>
    public string touched_by = "";

    /// <summary>
    /// The triggerbussy.
    /// </summary>
    bool triggerbussy;

    /// <summary>
    /// Awake is called when the script instance is being loaded.
    /// </summary>
    void Awake()
    {
        // Throws at load if no object named "AIPlayer" with an AIPlayerManager exists.
        aIPlayerManager = GameObject.Find("AIPlayer").GetComponent<AIPlayerManager>();
		aIPlayerManager.Odul_object = gameObject;
        aIPlayerManager.Odul_var_mi = true;
    }

    /// <summary>
    /// Detect when the ODUL has been triggered.
    /// </summary>
    /// <param name="other">Other.</param>
    void OnTriggerEnter(Collider other)
    {
        // The flag lets only the first overlap act; a second trigger entering before exit would
        // otherwise add the reward twice or destroy twice.
        if (!triggerbussy)
        {
            triggerbussy = true;

            // touched_by is never set here, so the reward is granted only if another script writes
            // "Turret1"; any other toucher just removes it without payment.
            if (touched_by == "Turret1")
            {
                // The reward type comes from the object's name: "Elmas" adds diamonds, "Gold" adds
                // gold, any other name adds nothing.
                if (this.name.Contains("Elmas"))
                {
                    GameManagerAI.Instance.ADDDIAMOND(odul_adeti);
                }
                else if (this.name.Contains("Gold"))
                {
                    GameManagerAI.Instance.ADDGOLD(odul_adeti);
                }

                aIPlayerManager.Odul_var_mi = false;
                Destroy(this.gameObject);
            }
            else
            {
                aIPlayerManager.Odul_var_mi = false;
                Destroy(this.gameObject);
            }
        }

    }

    /// <summary>
    /// The trig exit bussy.
    /// </summary>
    /// <param name="other">Other.</param>
    void OnTriggerExit(Collider other)
    {
        triggerbussy = false;
    }

}
