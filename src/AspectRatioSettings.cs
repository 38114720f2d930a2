/*
 * Picks a UI layout for the current screen shape once at startup. Start reduces the screen size
 * with AspectRatioHelper and stores a code for each recognised shape in PlayerPrefs. For 16:9
 * alone it also rewrites widths, paddings, a scale and a position on the objects assigned in the
 * Inspector; the other recognised shapes keep the layout as built. Awake publishes the instance
 * through a static field, and AspectGet169 redoes the check from the screen size at the time of
 * each call.
 */
using UnityEngine;
using UnityEngine.UI;

public class AspectRatioSettings : MonoBehaviour
{
    /// <summary>
    /// Set in Awake to the most recently awakened instance, so other scripts can reach it without a
    /// search.
    /// </summary>
    public static AspectRatioSettings Instance;

    [Header("Item Hero Tabi -> 150 widht -> 16:9")]
    public GameObject GameContainer;
    public GameObject SelectedItemsMenu;
    public GameObject ItemContainer;
    public GameObject playerSelectedSpawnPointObject;
    public GameObject ChestPanelObject;

    [Header("HEROS TAB")]
    public GameObject HeroStatsContainer;
    public GameObject HeroAbilityContainer;
    public GameObject HeroSelectButtonContainer;

    [Header("CARD TAB")]
    public GameObject ItemAndSkillTabMenuContainer;
    public GameObject ItemTabSpaceContainer;
    public GameObject ItemSelectedCardContainer;
    public GameObject ItemSelectedItemHeroSpawnContainer;
    public GameObject SkillAttributeContainer;
    public GameObject SkillAttributeSelectedContainer;
    public GameObject ContainerHealthContent;
    public GameObject ContainerDamageContent;
    public GameObject ContainerAmmoContent;
    public GameObject ContainerCannonContent;

    [Header("HOME TAB")]
    public GameObject MyBoosterActiveContainer;

    [Header("MARKET TAB")]
    public GameObject DiamondScrollContent;

    [Header("TOP TAB")]
    public GameObject ContentSETTINGSContainer;

    private void Awake()
    {
        Instance = this;
    } 

    private void Start()
    {
        // The helper returns reduced terms, so a 1920x1080 screen arrives as (16, 9) and a
        // 2160x1080 screen as (2, 1). That is why 18:9 is matched as 2:1, and 18:10 and 16:10 as
        // 9:5 and 8:5.
        Vector2 aspectRatio = AspectRatioHelper.GetAspectRatio(Screen.width, Screen.height);

        if(aspectRatio.x == 16 && aspectRatio.y == 9)
        {
            Debug.Log("*********aspectRatio:16:9:" + aspectRatio);
            PlayerPrefs.SetString("ASPECTRATIOVALUE", "169");
            // Every object referenced below must be assigned in the Inspector and carry the named
            // layout component; otherwise the first missing one throws and the remaining
            // adjustments are skipped.
            GameContainer.GetComponent<LayoutElement>().minWidth = 2350;
            SelectedItemsMenu.GetComponent<LayoutElement>().minWidth = 150;
            ItemContainer.GetComponent<VerticalLayoutGroup>().padding.left = 1000;
            // Shrinks the chest panel to 85 percent in x and y and leaves z at 1.
            ChestPanelObject.transform.localScale = new Vector3(0.85f, 0.85f, 1);

            HeroStatsContainer.GetComponent<VerticalLayoutGroup>().padding.left = 35;
            HeroStatsContainer.GetComponent<VerticalLayoutGroup>().padding.right = 16;
            HeroAbilityContainer.GetComponent<VerticalLayoutGroup>().padding.left = 60;
            HeroSelectButtonContainer.GetComponent<HorizontalLayoutGroup>().padding.left = 100;
            HeroSelectButtonContainer.GetComponent<HorizontalLayoutGroup>().padding.right = 200;

            ItemAndSkillTabMenuContainer.GetComponent<HorizontalLayoutGroup>().padding.right = 1800;
            ItemTabSpaceContainer.GetComponent<LayoutElement>().minWidth = 800;
            // A negative left padding pulls the selected cards to the left, past the container's
            // edge.
            ItemSelectedCardContainer.GetComponent<HorizontalLayoutGroup>().padding.left = -43;
            ItemSelectedCardContainer.GetComponent<HorizontalLayoutGroup>().padding.right = 0;

            SkillAttributeContainer.GetComponent<LayoutElement>().minWidth = 1650;
            SkillAttributeSelectedContainer.GetComponent<HorizontalLayoutGroup>().padding.left = 35;
            SkillAttributeSelectedContainer.GetComponent<HorizontalLayoutGroup>().padding.right = 35;
            ItemSelectedItemHeroSpawnContainer.GetComponent<VerticalLayoutGroup>().padding.top = 50;
            ContainerHealthContent.GetComponent<HorizontalLayoutGroup>().padding.left = 70;
            ContainerHealthContent.GetComponent<HorizontalLayoutGroup>().padding.right = 70;
            ContainerDamageContent.GetComponent<HorizontalLayoutGroup>().padding.left = 80;
            ContainerDamageContent.GetComponent<HorizontalLayoutGroup>().padding.right = 80;
            ContainerAmmoContent.GetComponent<HorizontalLayoutGroup>().padding.left = 80;
            ContainerAmmoContent.GetComponent<HorizontalLayoutGroup>().padding.right = 80;
            ContainerCannonContent.GetComponent<HorizontalLayoutGroup>().padding.left = 60;
            ContainerCannonContent.GetComponent<HorizontalLayoutGroup>().padding.right = 60;

            MyBoosterActiveContainer.GetComponent<VerticalLayoutGroup>().padding.left = 150;
            MyBoosterActiveContainer.GetComponent<VerticalLayoutGroup>().padding.right = 80;

            DiamondScrollContent.GetComponent<GridLayoutGroup>().padding.left = 75;

            ContentSETTINGSContainer.GetComponent<HorizontalLayoutGroup>().padding.left = 90;
            ContentSETTINGSContainer.GetComponent<HorizontalLayoutGroup>().padding.right = 90;
            // Moves the spawn point marker to x 77 in local space and keeps its current y and z.
            playerSelectedSpawnPointObject.GetComponent<RectTransform>().localPosition = new Vector3(77, playerSelectedSpawnPointObject.GetComponent<RectTransform>().localPosition.y, playerSelectedSpawnPointObject.GetComponent<RectTransform>().localPosition.z);
        }
        else if (aspectRatio.x == 2 && aspectRatio.y == 1)
        {
            Debug.Log("*********aspectRatio:18:9:" + aspectRatio);
            PlayerPrefs.SetString("ASPECTRATIOVALUE", "189");
        }
        else if (aspectRatio.x == 9 && aspectRatio.y == 5)
        {
            Debug.Log("*********aspectRatio:18:10:" + aspectRatio);
            PlayerPrefs.SetString("ASPECTRATIOVALUE", "1810");
        }
        else if (aspectRatio.x == 8 && aspectRatio.y == 5)
        {
            Debug.Log("*********aspectRatio:16:10:" + aspectRatio);
            PlayerPrefs.SetString("ASPECTRATIOVALUE", "1610");
        }
        else
        {
            // For shapes not matched here, the stored ASPECTRATIOVALUE keeps whatever value an
            // earlier run left, and the layout stays as built.
            Debug.Log("*********aspectRatio:" + aspectRatio);
        }
    }


    /// <summary>
    /// Recomputes the ratio on each call instead of reading the stored code, so it follows the
    /// screen size at that moment. Shapes that reduce to any other terms return false.
    /// </summary>
    public bool AspectGet169()
    {
        Vector2 aspectRatio = AspectRatioHelper.GetAspectRatio(Screen.width, Screen.height);

        if (aspectRatio.x == 16 && aspectRatio.y == 9)
        {
            Debug.Log("*********aspectRatio:16:9:" + aspectRatio);
            return true;
        }
        else
        {
            return false;
        }

    }

}
