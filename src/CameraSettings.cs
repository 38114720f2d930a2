/*
 * Positions this camera and rewrites several UI layouts according to a stored aspect-ratio
 * preference. AspectRatioSettings chooses one of two preset camera poses and field-of-view values
 * and moves and scales tree1. In the "169" branch it also sets padding on the cannon-direction and
 * dice layouts and a minimum width on the bullet size contents. Each branch then calls its
 * OstrichSpecialUI method, which may override cannon padding again, and only after that is the
 * chosen pose written to the transform and Camera. Awake publishes the component through the
 * static Instance, which is how other code reaches it.
 */
using UnityEngine;
using UnityEngine.UI;

public class CameraSettings : MonoBehaviour {

    /// <summary>
    /// Assigned in Awake with no check, so with several CameraSettings in a scene it holds
    /// whichever ran Awake last, and it is null before any Awake has run.
    /// </summary>
    public static CameraSettings Instance;

    //CAMERA SETTINGS
    public float posX;
    public float posY;
    public float posZ;
    public float rotX;
    public float rotY;
    public float rotZ;
    /// <summary>
    /// Holds the field of view last chosen; the initializer matches the default branch, and
    /// AspectRatioSettings overwrites it before applying it to the Camera.
    /// </summary>
    public float FOV = 19.9f;
    /// <summary>
    /// Optional: AspectRatioSettings skips moving and scaling it when it is unassigned.
    /// </summary>
    public GameObject tree1;
    /// <summary>
    /// Both cannon contents need a VerticalLayoutGroup, and a RectTransform for the forced
    /// rebuilds; their padding is written first by AspectRatioSettings and then possibly again by
    /// an OstrichSpecialUI method.
    /// </summary>
    public GameObject cannon1UIDirectionContent;
    public GameObject cannon2UIDirectionContent;



    /// <summary>
    /// Needs a LayoutElement; only the "169" branch sets its minWidth, to 20.
    /// </summary>
    public GameObject Bullet1SizeContent;
    public GameObject Bullet1SizeContainer;

    public GameObject Bullet2SizeContent;
    public GameObject Bullet2SizeContainer;


    /// <summary>
    /// Both dice contents need a VerticalLayoutGroup and are padded only in the "169" branch.
    /// </summary>
    public GameObject DiceMasterContent;
    public GameObject DiceClientContent;

    void Awake()
    {
        Instance = this;
    }

    /// <summary>
    /// Reads the preference on every call, so it can be rerun after the preference changes.
    /// PlayerPrefs.GetString returns an empty string for a missing key, which falls to the default
    /// branch. Layout padding, dice padding and bullet widths set by the "169" branch are not reset
    /// by the default branch, so they remain if the preference later switches.
    /// </summary>
    public void AspectRatioSettings()
    {
        if (PlayerPrefs.GetString("ASPECTRATIOVALUE").Contains("169"))
        {
            posX = 0;
            posY = 3.8f;
            posZ = -154.6f;
            rotX = -8.34f;
            rotY = 0f;
            rotZ = 0f;
            FOV = 20.3f;

            if (tree1 != null)
            {
                tree1.transform.localPosition = new Vector3(-39.91f, 28.58f, 7.22f);
                tree1.transform.localScale = new Vector3(0, 58.90499f, 27.17405f);
            }

            //1.cannon UI direction
            (cannon1UIDirectionContent.GetComponent<VerticalLayoutGroup>().padding.left) = -81;
            (cannon1UIDirectionContent.GetComponent<VerticalLayoutGroup>().padding.right) = 169;
            (cannon1UIDirectionContent.GetComponent<VerticalLayoutGroup>().padding.top) = -33;
            (cannon1UIDirectionContent.GetComponent<VerticalLayoutGroup>().padding.bottom) = 60;

            (cannon2UIDirectionContent.GetComponent<VerticalLayoutGroup>().padding.left) = 174;
            (cannon2UIDirectionContent.GetComponent<VerticalLayoutGroup>().padding.right) = -101;
            (cannon2UIDirectionContent.GetComponent<VerticalLayoutGroup>().padding.top) = -45;
            (cannon2UIDirectionContent.GetComponent<VerticalLayoutGroup>().padding.bottom) = 60;

            //3.dice master & client ui size
            (DiceMasterContent.GetComponent<VerticalLayoutGroup>().padding.right) = 1100;
            (DiceMasterContent.GetComponent<VerticalLayoutGroup>().padding.top) = 20;
            (DiceMasterContent.GetComponent<VerticalLayoutGroup>().padding.bottom) = -20;

            (DiceClientContent.GetComponent<VerticalLayoutGroup>().padding.left) = 1100;
            (DiceClientContent.GetComponent<VerticalLayoutGroup>().padding.top) = 20;
            (DiceClientContent.GetComponent<VerticalLayoutGroup>().padding.bottom) = -20;

            Bullet1SizeContent.GetComponent<LayoutElement>().minWidth = 20f;
            Bullet2SizeContent.GetComponent<LayoutElement>().minWidth = 20f;


            // Runs after the general cannon padding above, so its Ostrich-specific values take
            // precedence.
            OstrichSpecialUI169();

        }
        else
        {
            posX = 0;
            posY = 0;
            posZ = -138.2f;
            rotX = -9.71f;
            rotY = 0f;
            rotZ = 0f;
            FOV = 19.9f;

            if (tree1 != null)
            {
                tree1.transform.localPosition = new Vector3(-41.2f, 26.04f, 7.22f);
                tree1.transform.localScale = new Vector3(0, 52.07f, 24.02f);
            }

            // The default branch sets no cannon padding itself, so only this call may change the
            // cannon layouts here.
            OstrichSpecialUI189();
        }
        // Applied once after both branches, so each branch only has to fill the fields; this needs
        // a Camera on the same GameObject.
        this.gameObject.GetComponent<Camera>().fieldOfView = FOV;
        this.gameObject.transform.position = new Vector3(posX, posY, posZ);
        this.gameObject.transform.rotation = Quaternion.Euler(rotX, rotY, rotZ);
    }//AspectRatioSettings


    /// <summary>
    /// Adjusts cannon padding when either side's hero is "hero_Ostrich". The master client inspects
    /// the Player2-tagged object and uses index "2"; the other client inspects Player1 and uses
    /// index "1". A matching scene object name pads the cannon with the same index, while a
    /// matching locally selected hero pads the opposite cannon.
    /// </summary>
    public void OstrichSpecialUI169()
    {
        string _myCannonIndex = "0";

        GameObject _playerinScene = null;

        if (PhotonNetwork.isMasterClient)
        {
            _playerinScene = GameObject.FindGameObjectWithTag("Player2");
            _myCannonIndex = "2";
        }
        else
        {
            _playerinScene = GameObject.FindGameObjectWithTag("Player1");
            _myCannonIndex = "1";
        }

        // With no tagged object it returns before any change, which also skips the local-hero
        // check below.
        if (_playerinScene == null) return;

        if (_playerinScene.gameObject.name.Contains("hero_Ostrich"))
        {
            if (_myCannonIndex.Contains("1"))
            {
                (cannon1UIDirectionContent.GetComponent<VerticalLayoutGroup>().padding.left) = -90;
                (cannon1UIDirectionContent.GetComponent<VerticalLayoutGroup>().padding.right) = 187;
                (cannon1UIDirectionContent.GetComponent<VerticalLayoutGroup>().padding.top) = -30;
                (cannon1UIDirectionContent.GetComponent<VerticalLayoutGroup>().padding.bottom) = 55;
            }
            else if (_myCannonIndex.Contains("2"))
            {
                (cannon2UIDirectionContent.GetComponent<VerticalLayoutGroup>().padding.left) = 187;
                (cannon2UIDirectionContent.GetComponent<VerticalLayoutGroup>().padding.right) = -90;
                (cannon2UIDirectionContent.GetComponent<VerticalLayoutGroup>().padding.top) = -25;
                (cannon2UIDirectionContent.GetComponent<VerticalLayoutGroup>().padding.bottom) = 58;
            }
        }

        // Example: on the master the index is "2", so a locally selected Ostrich hero pads cannon1
        // with -90, 187, -30, 55.
        if(PlayerPrefs.GetString("selectedHeroForBattle").Contains("hero_Ostrich"))
        {
            if (_myCannonIndex.Contains("1"))
            {
                (cannon2UIDirectionContent.GetComponent<VerticalLayoutGroup>().padding.left) = 187;
                (cannon2UIDirectionContent.GetComponent<VerticalLayoutGroup>().padding.right) = -90;
                (cannon2UIDirectionContent.GetComponent<VerticalLayoutGroup>().padding.top) = -25;
                (cannon2UIDirectionContent.GetComponent<VerticalLayoutGroup>().padding.bottom) = 58;
            }
            else if (_myCannonIndex.Contains("2"))
            {
                (cannon1UIDirectionContent.GetComponent<VerticalLayoutGroup>().padding.left) = -90;
                (cannon1UIDirectionContent.GetComponent<VerticalLayoutGroup>().padding.right) = 187;
                (cannon1UIDirectionContent.GetComponent<VerticalLayoutGroup>().padding.top) = -30;
                (cannon1UIDirectionContent.GetComponent<VerticalLayoutGroup>().padding.bottom) = 55;
            }

            // Forces both layouts to rebuild at once so the new padding shows immediately; the
            // scene-object branch above does not force a rebuild.
            LayoutRebuilder.ForceRebuildLayoutImmediate(cannon1UIDirectionContent.GetComponent<RectTransform>());
            LayoutRebuilder.ForceRebuildLayoutImmediate(cannon2UIDirectionContent.GetComponent<RectTransform>());
        }
    }

    /// <summary>
    /// Uses the same selection logic as OstrichSpecialUI169 but with a different padding set.
    /// </summary>
    public void OstrichSpecialUI189()
    {
        string _myCannonIndex = "0";

        GameObject _playerinScene = null;

        if (PhotonNetwork.isMasterClient)
        {
            _playerinScene = GameObject.FindGameObjectWithTag("Player2");
            _myCannonIndex = "2";
        }
        else
        {
            _playerinScene = GameObject.FindGameObjectWithTag("Player1");
            _myCannonIndex = "1";
        }

        if (_playerinScene == null) return;

        if (_playerinScene.gameObject.name.Contains("hero_Ostrich"))
        {
            if (_myCannonIndex.Contains("1"))
            {
                (cannon1UIDirectionContent.GetComponent<VerticalLayoutGroup>().padding.left) = -136;
                (cannon1UIDirectionContent.GetComponent<VerticalLayoutGroup>().padding.right) = 240;
                (cannon1UIDirectionContent.GetComponent<VerticalLayoutGroup>().padding.top) = -50;
                (cannon1UIDirectionContent.GetComponent<VerticalLayoutGroup>().padding.bottom) = 49;
            }
            else if (_myCannonIndex.Contains("2"))
            {
                (cannon2UIDirectionContent.GetComponent<VerticalLayoutGroup>().padding.left) = 200;
                (cannon2UIDirectionContent.GetComponent<VerticalLayoutGroup>().padding.right) = -99;
                (cannon2UIDirectionContent.GetComponent<VerticalLayoutGroup>().padding.top) = -50;
                (cannon2UIDirectionContent.GetComponent<VerticalLayoutGroup>().padding.bottom) = 49;
            }
        }

        // Example: on a non-master client the index is "1", so this pads cannon2 with 200, -99,
        // -50, 49.
        if (PlayerPrefs.GetString("selectedHeroForBattle").Contains("hero_Ostrich"))
        {
            if (_myCannonIndex.Contains("1"))
            {
                (cannon2UIDirectionContent.GetComponent<VerticalLayoutGroup>().padding.left) = 200;
                (cannon2UIDirectionContent.GetComponent<VerticalLayoutGroup>().padding.right) = -99;
                (cannon2UIDirectionContent.GetComponent<VerticalLayoutGroup>().padding.top) = -50;
                (cannon2UIDirectionContent.GetComponent<VerticalLayoutGroup>().padding.bottom) = 49;
            }
            else if (_myCannonIndex.Contains("2"))
            {
                (cannon1UIDirectionContent.GetComponent<VerticalLayoutGroup>().padding.left) = -136;
                (cannon1UIDirectionContent.GetComponent<VerticalLayoutGroup>().padding.right) = 240;
                (cannon1UIDirectionContent.GetComponent<VerticalLayoutGroup>().padding.top) = -50;
                (cannon1UIDirectionContent.GetComponent<VerticalLayoutGroup>().padding.bottom) = 49;
            }

            LayoutRebuilder.ForceRebuildLayoutImmediate(cannon1UIDirectionContent.GetComponent<RectTransform>());
            LayoutRebuilder.ForceRebuildLayoutImmediate(cannon2UIDirectionContent.GetComponent<RectTransform>());
        }
    }
}
