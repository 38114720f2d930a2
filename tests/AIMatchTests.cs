// The match against the computer (issue 7, scene 2).
using System;
using System.Linq;
using Host;
using UnityEngine;
using Xunit;
using Xunit.Abstractions;

namespace Game.Tests
{
    public class AIMatchTests
    {
        readonly ITestOutputHelper log;
        public AIMatchTests(ITestOutputHelper log) { this.log = log; }

        static Vector2 ScreenOf(Vector3 w)
        {
            var cam = Camera.main;
            var d = Quaternion.Inverse(cam.transform.rotation) * (w - cam.transform.position);
            float f = (Screen.height / 2f) / (float)Math.Tan(cam.fieldOfView * 0.5f * Math.PI / 180.0);
            return new Vector2(Screen.width / 2f + d.x / d.z * f, Screen.height / 2f + d.y / d.z * f);
        }

        static void Touch(Vector2 p, TouchPhase phase, int frames = 1)
        {
            Commands.Touch(p.x, p.y, phase);
            World.Frames(frames);
        }

        [Fact]
        public void Explore()
        {
            World.UseTestRelayPort();
            World.Fresh();
            Boot.Start();
            World.Until(() => MenuManager.Instance != null && MenuManager.Instance.READYCHESTFLAG
                && !MenuManager.Instance.SplashAndLoadingCanvas.activeSelf, 30f, "the menu to load");
            World.Seconds(10);
            Assert.True(Commands.Run("click LeagueBattleButton"));
            World.Until(() => UnityEngine.SceneManagement.SceneManager.GetActiveScene().buildIndex == 2, 30f, "the AI scene");
            World.Until(() => GameManagerAI.Instance != null && GameManagerAI.Instance.gamestarted, 10f, "start");
            World.Seconds(3);
            var gm = GameManagerAI.Instance; var war = WarManagerAI.Instance;
            var tm = gm.UserCannon.GetComponent<AITurretManager>();
            var pile = ScreenOf(gm.UserAmmo.transform.position);
            for (int i = 0; i < 5; i++) { Touch(pile, TouchPhase.Began); Touch(pile, TouchPhase.Ended, 10); }
            log.WriteLine($"loaded {tm.bullet_size_counter} ammo {war.playerUser_Value.ammo} text {gm.player1BulletTotalCountText.text}");
            var cannon = ScreenOf(gm.UserCannon.transform.position + new Vector3(0, 1.5f, 0));
            Touch(cannon, TouchPhase.Began);
            Touch(cannon, TouchPhase.Stationary, 40);
            Touch(cannon, TouchPhase.Ended, 8);
            foreach (var b in UnityEngine.Object.FindObjectsOfType<AIBulletManager>()) log.WriteLine($"bullet {b.name} {b.owner} {b.transform.position} {b.GetComponent<Rigidbody>().velocity} dmg {b.bulletDamage}");
            for (int s = 0; s < 12; s++)
            {
                World.Frames(30);
                var obs = UnityEngine.Object.FindObjectsOfType<ObstacleAI>();
                log.WriteLine($"t={Time.time:F1} hp={war.playerUser_Value.currentHealth} aihp={war.playerAI_Value.currentHealth} aiammo={war.playerAI_Value.ammo} counter={GameObject.Find("CounterText").GetComponent<UnityEngine.UI.Text>().text} obs=" + string.Join(",", obs.Select(o => o.name + ":" + o.current_healthObstacle + "@" + o.transform.position.y.ToString("F1"))));
                foreach (var b in UnityEngine.Object.FindObjectsOfType<AIBulletManager>()) log.WriteLine($"  bullet {b.name} {b.owner} {b.transform.position}");
            }
        }
    }
}
