/*
 * Switches between three tabs of the character screen by toggling five panels. The skills and
 * items tabs share the character selector, while the cannon tab shows its own selector and items.
 * Start opens the skills tab, and each button method shows one tab's panels and hides the rest.
 */
using UnityEngine;

public class CharacterAbilityUISystem : MonoBehaviour
{
 
    public GameObject characterSelect;
    public GameObject cannonSelect;
    public GameObject characterSkills;
    public GameObject characterItems;
    public GameObject cannonItems;

    // Start is called before the first frame update
    void Start()
    { 
        characterSelect.SetActive(true);
        characterSkills.SetActive(true);


        cannonSelect.SetActive(false);
        cannonItems.SetActive(false);
        characterItems.SetActive(false);
        
        }

    public void SkilLButton()
    {
        characterSelect.SetActive(true);
        characterSkills.SetActive(true);


        cannonSelect.SetActive(false);
        characterItems.SetActive(false);
        cannonItems.SetActive(false);
    }
    /// <summary>
    /// The only tab that hides the character selector.
    /// </summary>
    public void CannonButton()
    {
        cannonSelect.SetActive(true);
        cannonItems.SetActive(true);

        characterSelect.SetActive(false);
        characterSkills.SetActive(false);
        characterItems.SetActive(false);
    }
    
    
    public void ItemButton()
    {
        characterSelect.SetActive(true);
        characterItems.SetActive(true);

        cannonSelect.SetActive(false);
        characterSkills.SetActive(false);
        cannonItems.SetActive(false);
    }
}
