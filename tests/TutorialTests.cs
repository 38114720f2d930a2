// The tutorial (scene 3): reached by setting the name on the menu; the pointing hand goes
// to each step's arrow while the player does the nine steps; the skip button returns to the menu.
using System;
using System.Linq;
using Host;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;
using static Game.Tests.AIMatchTests;
using static Game.Tests.World;

namespace Game.Tests
{
    public class TutorialTests : QuietLog
    {

        static TutorialManager Tutorial()
        {
            AIMatchTests.Player();
            Click("ChangeNameButton");
            Commands.Type("NameInput", "Captain");
            Click("ConfirmNameButton");
            World.Until(() => SceneManager.GetActiveScene().buildIndex == 3, 5f, "the tutorial");
            var tm = GameObject.Find("TutorialManager").GetComponent<TutorialManager>();
            World.Until(() => !string.IsNullOrEmpty(ArrowShown()), 8f, "the first step");
            return tm;
        }

        static Transform Arrows => GameObject.Find("Oklar").transform;

        static string ArrowShown() =>
            GameObject.Find("Oklar") == null ? null : string.Join(",", Enumerable.Range(0, Arrows.childCount)
                .Select(Arrows.GetChild).Where(a => a.gameObject.activeSelf).Select(a => a.name));

        // The hand has come to the last shown arrow (the one it follows).
        static void HandAt(string arrow)
        {
            var target = Arrows.Find(arrow).position;
            var hand = GameObject.Find("TutorialHand(Clone)");
            World.Until(() => (hand.transform.position - target).magnitude < 5f, 3f, "the hand at " + arrow);
        }

        // A swipe on the left half: the barrel turns towards the finger's angle from the corner.
        static void Swipe(float y)
        {
            Touch(new Vector2(300, y), TouchPhase.Began);
            for (int i = 1; i <= 20; i++) Touch(new Vector2(300 - i * 2.5f, y), TouchPhase.Moved);
            Touch(new Vector2(250, y), TouchPhase.Ended, 3);
        }

        // The shown arrows, and the hand has come to the one it follows (the last shown).
        static void Step(TutorialManager tm, int task, string arrows)
        {
            World.Until(() => tm.current_task == task, 6f, "step " + task);
            Assert.Equal(arrows, ArrowShown());
            if (arrows != "") HandAt(arrows.Split(',').Last());
        }

        [Fact]
        public void Tutorial_TheNameSetOpensIt_TheHandLeadsThroughTheNineStepsToTheWin()
        {
            var tm = Tutorial();
            var user = WarManagerAI.Instance;
            Step(tm, 1, "ArrowAmmo");                         // load one round
            TapAmmo(1);
            Step(tm, 2, "ArrowAmmo");                         // load five
            TapAmmo(4);
            Step(tm, 3, "ArrowAmmoCount");                    // the ammo hint
            Step(tm, 4, "ArrowUp,ArrowDown,ArrowSwing");      // swing the barrel
            Swipe(700);
            Swipe(150);
            Step(tm, 5, "ArrowFire,ArrowMiddleObstacle");     // hit the middle obstacle
            HoldAndFire();
            Step(tm, 7, "");                                   // the computer's shot ...
            World.Until(() => user.playerUser_Value.currentHealth < 80, 8f, "the computer's hit");
            Step(tm, 7, "ArrowHeal");                         // ... unlocks heal
            Click("OrtakHeal_py1");
            Step(tm, 8, "ArrowAmmo");                         // healed: load for the winning shot
            TapAmmo(5);
            Step(tm, 9, "ArrowAttack");                       // the winning shot: aim higher until it lands
            for (float y = 50; !GameManagerAI.Instance.GAMEFINISCANVAS.activeSelf && y < 150; y += 20)
            {
                Swipe(y);
                TapAmmo(5);
                HoldAndFire(60);
                World.Seconds(3);
            }
            Assert.True(GameManagerAI.Instance.GAMEFINISCANVAS.activeSelf);
            Assert.Equal(LanguageManager.Instance.statusVictoryText, GameManagerAI.Instance.StatusText.text);
        }

        [Fact]
        public void Skip_ReturnsToTheMenu()
        {
            Tutorial();
            Click("SkipTutorialButton");
            World.Until(() => SceneManager.GetActiveScene().buildIndex == 0, 5f, "the menu");
        }
    }
}
