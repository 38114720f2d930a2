/*
 * Sets up the player's emoji buttons and shows a chosen emoji for five seconds. Three seconds
 * after Start, it looks up the player and AI heroes by tag. If both are found, each named button
 * gets an icon and a click handler from the emoji sprites of the hero whose key appears in the
 * player's name. A master button toggles the emoji panel. Update hides the shown emoji once its
 * due time passes.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;


public class EmojiControl : MonoBehaviour
{
    GameObject playerHero;
    GameObject aIHero;

    GameObject Emoji1Button;
    GameObject Emoji2Button;
    GameObject Emoji3Button;
    GameObject Emoji4Button;
    GameObject Emoji5Button;


    GameObject EmojiBarButton;

    public List<GameObject> emojiButtonListesi;

    List<string> emojiButonIsmilistesi = new List<string> { "Emoji1Button" , "Emoji2Button" , "Emoji3Button" , "Emoji4Button" , "Emoji5Button" };


    public GameObject emojiShowAreaPlayer;
    public GameObject emojiShowAreaAI;

    GameObject emojiContent;

    float emoji_due_time;
    bool emoji_on;

    void Start()
    {
        StartCoroutine(HeroAtamalari());
        // The five fields are still unassigned here, so this list holds five nulls. It only fixes
        // the count, and emojiButonAtamalari replaces each entry by looking up the button by name.
        emojiButtonListesi = new List<GameObject>{
                                              Emoji1Button ,
                                              Emoji2Button ,
                                              Emoji3Button ,
                                              Emoji4Button, Emoji5Button };

    }

    private void Update()
    {
        if (emoji_on)
        {
            // emojiTetikleme sets this to five seconds after the last click, so a new click before
            // then pushes the hide time back.
            if (Time.time >= emoji_due_time)
            {

                emoji_on = false;
                print(" EMOJI KAPAAAAAT");
                emojiShowAreaPlayer.transform.GetChild(0).gameObject.SetActive(false);
            }
        }


    }


    IEnumerator HeroAtamalari()
    {
        // The lookup is not retried: if either hero is missing after the wait, no button is wired.
        yield return new WaitForSeconds(3);
        playerHero = GameObject.FindWithTag("Player1");
        aIHero = GameObject.FindWithTag("PlayerAI");

        if (playerHero != null && aIHero != null)
        {
            emojiButonAtamalari();
        }
    }

    void emojiButonAtamalari()
    {
        print("EMOJI ATAMALARI");
        EmojiBarButton = GameObject.Find("EmojiMasterButton");
        emojiContent = GameObject.Find("EmojiContent1");


        foreach(string hero in GameManagerAI.Instance.emojiDict.Keys)
        {
            // Keys are matched as substrings of the player hero's object name.
            if (playerHero.name.Contains(hero))
            {
                for (int i=0; i<emojiButtonListesi.Count; i++)
                {
                    emojiButtonListesi[i] = GameObject.Find(emojiButonIsmilistesi[i]);
                    // Each button uses a pair of sprites: slot 2i is its icon and slot 2i+1 is
                    // what gets shown. For example, button 2 shows slot 4 as its icon and displays
                    // slot 5 when clicked.
                    emojiButtonListesi[i].GetComponent<Image>().sprite = GetComponent<GameManagerAI>().emojiDict[hero][i*2];

                    // This is a new local on each pass, so every listener captures its own index
                    // rather than the shared loop counter.
                    int index = (2 * i )+1;
                    emojiButtonListesi[i].GetComponent<Button>().onClick.AddListener(()=>emojiTetikleme(hero , index));



                }


            }

        }


    
        EmojiBarButton.GetComponent<Button>().onClick.AddListener(() => emojiContent_Active_Deactive());
        // Called once right away, which flips the panel's first child from its starting state.
        emojiContent_Active_Deactive();


    }


    void emojiTetikleme(string hero , int index)
    {
        print(" oOOOosOsOsdO "+ hero + " : : "+ index);
        emojiShowAreaPlayer.transform.GetChild(0).gameObject.GetComponent<Image>().sprite =
        GetComponent<GameManagerAI>().emojiDict[hero][index];

        emojiShowAreaPlayer.transform.GetChild(0).gameObject.SetActive(true);
        SceneUIAnimatorManager.Instance.PlayInAnimator(emojiShowAreaPlayer.transform.GetChild(0).gameObject.GetComponent<GUIAnimator.GAui>());
        emoji_due_time = Time.time + 5;
        emoji_on = true;



    }

    void emojiContent_Active_Deactive()
    {
        if(emojiContent.transform.GetChild(0).gameObject.activeSelf)
        {
            emojiContent.transform.GetChild(0).gameObject.SetActive(false);
        }
        else
        {
            emojiContent.transform.GetChild(0).gameObject.SetActive(true);
        }
        
        
    }

}
