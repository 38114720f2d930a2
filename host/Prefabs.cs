// The Resources prefabs the game loads or PhotonNetwork-instantiates (heroes, cannons, shells,
// obstacles, map1, ammo piles, items, effects), and the prefabs the battle scenes hold in their
// inspector fields (the AI scene's heroes, cannons, shells, ammo pile). Art, sound and effects are
// blank placeholders; only the components, children (with the names and child indices the code
// uses), tags and colliders the code expects are built.
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using static Host.BattleBuild;

namespace Host
{
    public static class Prefabs
    {
        // Scene-held prefabs (inspector references, not under Resources), by name.
        static readonly Dictionary<string, GameObject> held = new Dictionary<string, GameObject>();

        public static readonly string[] Heroes = { "Penguin", "Ostrich", "Monkey", "Turtle" };

        // The hero's animator clips: the triggers the code fires (GAPS e6).
        public static readonly string[] HeroClips =
        {
            "Idle", "AnchientWisdom", "AvatarMode", "CheatingDeath", "Damage", "Death", "DivineProtection",
            "DivineProtectionExit", "HitYourself", "IdioticPrepare", "IdioticPrepareExit", "LayingEgg",
            "LetsGamble", "Meditation", "PenguenKopekbaligi", "Reloading", "Reloading1", "Reloading2",
            "Shooting", "ShootingExit", "ShootingStart", "Stunned", "StunnedExit", "Thief", "Totem", "Victory",
            "YummyBomb", "Selection", "SelectionScreenAfk", "SelectionScreenAfk1", "SelectionScreenAfk2"
        };

        public static void RegisterAll()
        {
            held.Clear();
            RegisterEffects();
            RegisterAIPrefabs();
            RegisterOnline();
            RegisterItems();
        }

        // A scene-held prefab; builds the set again if an engine reset destroyed it.
        public static GameObject Held(string name)
        {
            if (!held.TryGetValue(name, out var go) || go == null)
            {
                RegisterAll();
                go = held[name];
            }
            return go;
        }

        static GameObject Hold(GameObject go)
        {
            held[go.name] = go;
            return go;
        }

        static GameObject Reg(GameObject go)
        {
            Resources.Register(go.name, go);
            return go;
        }

        // ---------------------------------------------------------------- effects (blank)

        // The effect prefabs loaded by name (GAPS e7, e1): blank objects that remove themselves.
        static readonly string[] FxNames =
        {
            "anim_block_ShieldBlue_SwordHitBlueCritical", "anim_block_ShieldBlue", "anim_HealStream2_yumpBomb",
            "anim_KusKendiniTopaKoy_FeatherExplosion", "anim_MaymunGotcha_MagicSphereYellow",
            "anim_MonkeyCheatingDeath_MagicEnchantYellow", "anim_OrtakBlind_StarExplosionOrange",
            "anim_OrtakExtraAmmo_MagicPillarBlastBlue", "anim_OrtakHeal_HealStream3",
            "anim_PenguenKokmusBalik_MagicEnchantGreen", "anim_PenguenSnipe_StarExplosionBlue",
            "anim_PenguenSpecialOps_Effect5", "anim_stun_FrostMissileBlue",
            "anim_TurtleAnchientWisdom_BasicZoneGreen", "anim_TurtleAvatarMode_Effect16",
            "anim_TurtleGeriTepme_SimplePortalGreen", "anim_TurtleLittleTurtle_CartoonyPunchHeavy",
            "anim_turtleMeditasyon_ShieldGreen", "anim_penguin_SwordSpinBlue",
            "anim_PenguenFrozenFish_PowerOrbStormElemental", "anim_TurtleAvatarMode_CartoonyBodySlam",
            "anim_maymunPoisenBomb_SuperEvilDeath", "anim_maymunPoisenBomb_FireFieldGreen"
        };

        static void RegisterEffects()
        {
            foreach (var n in FxNames)
            {
                var fx = P(n);
                fx.AddComponent<ParticleSystem>();
                if (n.Contains("AvatarMode_Effect16") || n.Contains("SpecialOps_Effect5"))
                    fx.AddComponent<PSMeshRendererUpdater>();
                Reg(fx);
            }

            // The shark that swims in for PenguenKopekbaligi: an animator with its SharkStart clip.
            var shark = P("anim_Shark");
            Anim(shark, 2f, "SharkStart");
            Reg(shark);

            // The totem set down by TurtleTotem: animator with TotemStart / TotemExit.
            var totem = P("anim_Totem");
            Anim(totem, 1f, "TotemStart", "TotemExit");
            Reg(totem);

            Hold(Explosion("FX_Explosion_local"));
        }

        static GameObject Explosion(string name)
        {
            var fx = P(name);
            fx.AddComponent<ParticleSystem>();
            fx.AddComponent<AudioSource>();
            fx.AddComponent<DestroyYourself>().destroy_delay = 1f;
            return fx;
        }

        // ---------------------------------------------------------------- AI scene (inspector prefabs)

        static readonly string[] LocalDefaultBullets =
        {
            "bullet_FireballMissileBlue_penguin_local", "bullet_FireballMissilePink_ostrich_local",
            "bullet_FireballMissileFire_monkey_local", "bullet_FireballMissileGreen_turtle_local"
        };

        static GameObject AIBullet(string name, float radius = 0.15f)
        {
            var b = P(name);
            var rb = b.AddComponent<Rigidbody>();
            rb.mass = 1f;
            Sphere(b, radius);
            b.AddComponent<AudioSource>();
            Rend(b);
            var m = b.AddComponent<AIBulletManager>();
            m.projectileParticle = held["FX_Explosion_local"];
            return b;
        }

        static void RegisterAIPrefabs()
        {
            // Default shells, one per hero (AITurretManager.bullet: penguin, monkey, turtle, bird;
            // AIPlayerManager.bullet_prefabs: in GameManagerAI.heroes order).
            foreach (var n in LocalDefaultBullets) Hold(AIBullet(n));

            // Skill shells of PlayerSkillsAI.
            Hold(AIBullet("bullet_default_AI"));
            Hold(AIBullet("bullet_FireballMissileBlue_penguin_DEATHSHOT"));
            Hold(AIBullet("bullet_FireballMissileBlue_penguin"));
            Hold(AIBullet("bullet_PenguenFrozenFish_FrostMissileBlue"));
            Hold(AIBullet("bullet_KusBouncingEgg_local"));
            Hold(AIBullet("bullet_kus_kafasi"));

            var kendisi = AIBullet("bullet_kusunKendisi_Local");
            var bird = P("KusKendisiBody", kendisi.transform);
            Sphere(bird, 0.6f);
            bird.AddComponent<KusKendiniTopaKoy_bullet_script_AI>().vuramadiginda_kendi_yiyecegi_yuzde = 10f;
            Hold(kendisi);

            var mini = AIBullet("bullet_OrtakDoubleShot_mini_local");
            Hold(mini);
            var multi = AIBullet("bullet_OrtakDoubleShot_local");
            multi.AddComponent<Bullet_Multi_AI>().bullet_sub = mini;
            Hold(multi);
            var unstoppable = AIBullet("bullet_Unstoppable_multi_local");
            unstoppable.AddComponent<Bullet_Multi_AI>().bullet_sub = mini;
            Hold(unstoppable);

            var smoke = P("bullet_poisonBomb_smoke_Local");
            Sphere(smoke, 4f);
            smoke.AddComponent<ParticleSystem>();
            smoke.AddComponent<PoisonSmokeAI>();
            Hold(smoke);
            var poison = AIBullet("bullet_poisonBomb_local");
            var pb = poison.AddComponent<PoisonBombBulletScriptAI>();
            pb.smoke = smoke;
            pb.superEvilDeath = Explosion("anim_maymunPoisenBomb_SuperEvilDeath_local");
            pb.fireFieldGreen = Explosion("anim_maymunPoisenBomb_FireFieldGreen_local");
            Hold(poison);

            foreach (var h in Heroes) Hold(AIHero(h));

            for (int i = 1; i <= 3; i++)
            {
                Hold(AICannon("Cannon" + i, "Turret1", false));
                Hold(AICannon("Cannon" + i + "_AI", "AITurret", true));
            }

            // The ammo pile (GameManagerAI.CephaneYigini[0]): a flat textured board with a collider
            // the player taps; GameManagerAI names it "CephanelikPlayer".
            var pile = P("AmmoPile_local");
            Box(pile, new Vector3(0, 0, 0), new Vector3(1, 1, 1));
            Rend(pile, "ammo_pile");
            Hold(pile);

            // Obstacles and the middle wall (Resources, GameManagerAI.CreateSceneObjectsInLocal).
            Reg(ObstacleAIPrefab("Obstacle_Local", false));
            Reg(ObstacleAIPrefab("ObstacleDE_Local", true));
            Reg(MiddleObstacleAI());
        }

        static GameObject AIHero(string hero)
        {
            var root = P("hero_" + hero + "1");
            Anim(root, 1f, HeroClips);
            GameObject comp;
            switch (hero)
            {
                case "Monkey":
                    comp = P("Monkey", root.transform);
                    break;
                case "Ostrich":
                    comp = P("Bird", P("OstrichRig", root.transform).transform);
                    break;
                case "Penguin":
                    P("PenguinMesh", root.transform);
                    comp = P("Penguin", P("PenguinRig", root.transform).transform);
                    break;
                default:
                    P("TurtleMesh", root.transform);
                    P("TurtleShell", root.transform);
                    comp = P("Turtle", P("TurtleRig", root.transform).transform);
                    break;
            }
            var body = P("Body", comp.transform);
            body.AddComponent<SkinnedMeshRenderer>();
            var head = P("HeadRigPoint", comp.transform, new Vector3(0, 7, 0));
            var jaw = P("JawRigPoint", comp.transform, new Vector3(0, 6, 0));
            var spine1 = P("Spine1RigPoint", comp.transform, new Vector3(0, 3, 0));
            var spine4 = P("Spine4RigPoint", comp.transform, new Vector3(0, 5, 0));
            var wrist = P("LWristJnt1RigPoint", comp.transform, new Vector3(1, 4, 0));
            Box(comp, new Vector3(0, 4, 0), new Vector3(4, 8, 4));

            var hm = comp.AddComponent<AIHeroManager>();
            hm.headRigPoint = head.transform;
            hm.JawRigPoint = jaw.transform;
            hm.spine1RigPoint = spine1.transform;
            hm.spine4RigPoint = spine4.transform;
            hm.LWristJnt1RigPoint = wrist.transform;
            comp.AddComponent<AISkills>();
            comp.AddComponent<PlayerInputAI>();
            var ps = comp.AddComponent<PlayerSkillsAI>();
            ps.bullet_default = held["bullet_default_AI"];
            ps.bullet_Fireball_penguin_DEATHSHOT = held["bullet_FireballMissileBlue_penguin_DEATHSHOT"];
            ps.bullet_FireballMissileBlue_penguin = held["bullet_FireballMissileBlue_penguin"];
            ps.bullet_kusunKendisi = held["bullet_kusunKendisi_Local"];
            ps.bullet_PenguenFrozenFish_FrostMissileBlue = held["bullet_PenguenFrozenFish_FrostMissileBlue"];
            ps.bullet_multi = held["bullet_OrtakDoubleShot_local"];
            ps.bullet_KusBouncingEgg = held["bullet_KusBouncingEgg_local"];
            ps.bullet_MaymunPoisonBomb = held["bullet_poisonBomb_local"];
            ps.MaymunPoisonBomb_smoke = held["bullet_poisonBomb_smoke_Local"];
            ps.bullet_multi_Unstoppable = held["bullet_Unstoppable_multi_local"];
            ps.bullet_kus_kafasi = held["bullet_kus_kafasi"];
            comp.AddComponent<AudioSource>();
            return root;
        }

        // The barrel chain every cannon shares (resting at 355 degrees, where the recoil returns): holder (turns; child 0 of the cannon) / barrel /
        // barrel end / {muzzle (with the bird's head inside, hidden), freeze effect, power bar (hidden)
        // / bars (ten segments, hidden)}.
        static Transform BarrelChain(GameObject root, out Animator holderAnim, out Animator barrelAnim)
        {
            var holder = P("CannonHolder", root.transform, new Vector3(0, 3, 0));
            // At rest the barrel points slightly up (355 degrees; aiming runs 270..360).
            holder.transform.localRotation = Quaternion.Euler(355f, 0f, 0f);
            holderAnim = Anim(holder, 0.5f, "Idle", "Shoot");
            var barrel = P("CannonBarrel", holder.transform);
            barrelAnim = Anim(barrel, 0.5f, "Idle", "Shoot");
            var end = P("BarrelEnd", barrel.transform);
            var muzzle = P("Namlu", end.transform, new Vector3(0, 0, 6));
            P("KusKafasi", muzzle.transform).SetActive(false);
            P("FreezeEffect", end.transform);
            var power = P("PowerBar", end.transform);
            var bars = P("Bars", power.transform);
            bars.AddComponent<RectTransform>();
            for (int i = 0; i < 10; i++)
            {
                var bar = P("Bar" + i, bars.transform);
                bar.AddComponent<Image>();
                bar.SetActive(false);
            }
            power.SetActive(false);
            return holder.transform;
        }

        static GameObject AICannon(string name, string tag, bool ai)
        {
            var root = P(name);
            root.tag = tag;
            // The player taps the cannon body to charge (a collider named like the cannon); the
            // computer's cannon is never tapped and has none.
            if (!ai) Box(root, new Vector3(0, 1.5f, 0), new Vector3(3, 3, 3));
            BarrelChain(root, out var holderAnim, out var barrelAnim);
            P("CannonBase", root.transform).AddComponent<MeshRenderer>();

            // Child 2: the computer's gunner. On the player's cannon it is kept inactive (the code
            // only reads its fields there).
            var gunner = P("AIPlayer", root.transform, new Vector3(0, 3, 0));
            var aim = P("AimHolder", gunner.transform);
            P("AimMuzzle", aim.transform, new Vector3(0, 0, 6));
            var arcHolder = P("ArcHolder", gunner.transform);
            // Arc steps of dm/2 (the arc's shape does not depend on it; the computer's shell moves
            // one step a frame, and its every-frame debug arc costs a sphere cast a step). dm as the
            // gunner's Dm_debug: the tutorial's scripted shot (no search sets it) then reaches the
            // player.
            var arc = P("Arc", arcHolder.transform).AddComponent<LaunchArcRay>();
            arc.smoothness2 = 2;
            arc.dm = 4f;
            var apm = gunner.AddComponent<AIPlayerManager>();
            var bp = new GameObject[4];
            for (int i = 0; i < 4; i++) bp[i] = held[LocalDefaultBullets[i]];
            apm.bullet_prefabs = bp;
            apm.bullet_speed = 0.01f;           // one path point a frame
            apm.bullet_move_Lerp_speed = 1f;
            gunner.SetActive(ai);

            P("FreezeIce1", root.transform).SetActive(false);
            P("FreezeIce2", root.transform).SetActive(false);

            var tm = root.AddComponent<AITurretManager>();
            tm.CannonAnimator = barrelAnim;
            tm.CannonHolderAnimator = holderAnim;
            tm.rotate_speed = 30f;              // the online turret's speed, which freeze slows to 5 or 6
            // bullet: penguin, monkey, turtle, bird (the default shell by hero name).
            SetPrivate(tm, "bullet", new[]
            {
                held["bullet_FireballMissileBlue_penguin_local"], held["bullet_FireballMissileFire_monkey_local"],
                held["bullet_FireballMissileGreen_turtle_local"], held["bullet_FireballMissilePink_ostrich_local"]
            });
            return root;
        }

        static GameObject ObstacleAIPrefab(string name, bool indestructible)
        {
            var o = P(name);
            o.tag = "Obstacle";
            Box(o, Vector3.zero, new Vector3(1, 1, 1));
            Rend(o, name + "_full");
            var ob = o.AddComponent<ObstacleAI>();
            ob.isIndestructibleObstacle = indestructible;
            ob.healthObstacle = 100;
            ob.ObstacleTexture = new Texture[] { Tex(name + "_cracked"), Tex(name + "_broken") };
            ob.MiddleObstacleTexture = new Texture[0];
            SetPrivate(ob, "odul", new GameObject[0]);
            return o;
        }

        // The middle wall: ObstacleAI on the root, four stacked parts (Middle1..Middle4) that pass
        // their hits up to it (MidChildObstacleAI).
        static GameObject MiddleObstacleAI()
        {
            var o = P("MiddleObstacle_Local");
            o.tag = "Obstacle";
            Rend(o, "middle_full");
            var ob = o.AddComponent<ObstacleAI>();
            ob.healthObstacle = 100;
            ob.MiddleObstacleTexture = new Texture[] { Tex("middle_0"), Tex("middle_1"), Tex("middle_2") };
            ob.ObstacleTexture = new Texture[] { Tex("middle_cracked"), Tex("middle_broken") };
            SetPrivate(ob, "odul", new GameObject[0]);
            for (int i = 1; i <= 4; i++)
            {
                var part = P("Middle" + i, o.transform, new Vector3(0, (i - 1) * 5f + 2.5f, 0));
                part.tag = "mid_min_obs";
                Box(part, Vector3.zero, new Vector3(4, 5, 6), true);
                part.AddComponent<MidChildObstacleAI>();
            }
            return o;
        }

        // ---------------------------------------------------------------- online + shared

        static void RegisterOnline()
        {
            Reg(Map1());

            // Shells (TurretSkill.Fire loads them by name; BulletManager does the hits).
            string[] defaults =
            {
                "bullet_default", "bullet_FireballMissileBlue_penguin", "bullet_FireballMissilePink_ostrich",
                "bullet_FireballMissileGreen_turtle", "bullet_FireballMissileFire_monkey"
            };
            foreach (var d in defaults)
            {
                Reg(NetBullet(d));
                RegSplitting(d + "_OrtakDoubleShot", d + "_OrtakDoubleShot_mini");
                var fx = P("FX_" + d);
                fx.AddComponent<ParticleSystem>();
                fx.AddComponent<DestroyYourself>().destroy_delay = 2f;
                Reg(fx);
            }
            Reg(NetBullet("bullet_FireballMissileBlue_penguin_DEATHSHOT"));
            Reg(NetBullet("bullet_FireballMissilePink_ostrich_KusBouncingEgg"));
            RegSplitting("bullet_MonkeyTrippleShot", "bullet_MonkeyTrippleShot_mini");
            var kendisi = NetBullet("bullet_kusunKendisi");
            Reg(kendisi);
            var kendisi2 = NetBullet("bullet_kusunKendisi2");
            P("KusKendisiBody", kendisi2.transform).AddComponent<kusKendiniTopaKoy_bullet_script>();
            Reg(kendisi2);
            RegSplitting("bullet_ciftSarili_ostrich", "bullet_ciftSarili_kucuk_ostrich");
            var poison = NetBullet("bullet_maymunPoisenBomb_MysticMissileOrange");
            poison.AddComponent<poisonBomb_bullet_script>();
            Reg(poison);
            var superBomb = NetBullet("bullet_superBomb");
            superBomb.AddComponent<superBomb_bullet_script>();
            Reg(superBomb);
            Reg(NetBullet("bullet_superBomb_mini"));
            foreach (var smokeName in new[] { "bullet_poisonBomb_smoke", "bullet_superBomb_smoke" })
            {
                var smoke = P(smokeName);
                smoke.AddComponent<PhotonView>();
                Sphere(smoke, 4f);
                smoke.AddComponent<ParticleSystem>();
                smoke.AddComponent<DestroyManuelAnimObject>().ManuelDestroyTime = 5f;
                Reg(smoke);
            }

            // The loading animations in the hero's hand and the shells falling on the ammo pile
            // (bulletNameCreate + "_anim", "FX_" + bulletNameCreate).
            foreach (var c in new[] { "bullet_default", "bullet_Shell", "bullet_Fish", "bullet_Egg", "bullet_Banana" })
            {
                var anim = P(c + "_anim");
                anim.AddComponent<PhotonView>();
                Anim(anim, 1f, "Idle");
                anim.AddComponent<DestroyManuelAnimObject>().ManuelDestroyTime = 2f;
                Reg(anim);
                if (c != "bullet_default")
                {
                    var fx = P("FX_" + c);
                    fx.AddComponent<ParticleSystem>();
                    fx.AddComponent<DestroyYourself>().destroy_delay = 2f;
                    Reg(fx);
                }
            }

            // The geri-tepme portal reflects shells.
            var portal = Resources.Load("anim_TurtleGeriTepme_SimplePortalGreen") as GameObject;
            Box(portal, new Vector3(0, 5, 0), new Vector3(4, 10, 6), true);
            portal.AddComponent<TurtleDivineProtectionSkill>();

            foreach (var h in Heroes)
            {
                Reg(NetHero(h, 1));
                Reg(NetHero(h, 2));
            }
            for (int i = 1; i <= 3; i++)
            {
                Reg(NetCannon("Cannon" + i, 1));
                Reg(NetCannon("Cannon" + i, 2));
            }
            Reg(NetAmmo("Ammo1"));
            Reg(NetAmmo("Ammo2"));
            Reg(NetObstacle("Obstacle", false));
            Reg(NetObstacle("ObstacleDE", true));
            Reg(NetMiddleObstacle());
        }

        // A shell that splits into copies of its small shell on the player's touch after firing
        // (ciftSarili_bullet_script), and that small shell.
        static void RegSplitting(string name, string smallName)
        {
            var small = NetBullet(smallName);
            Reg(small);
            var shell = NetBullet(name);
            var split = shell.AddComponent<ciftSarili_bullet_script>();
            split.photonView = shell.GetComponent<PhotonView>();
            split.ciftSarili_kucuk = small;
            Reg(shell);
        }

        static GameObject NetBullet(string name)
        {
            var b = P(name);
            b.AddComponent<PhotonView>();
            var rb = b.AddComponent<Rigidbody>();
            rb.mass = 1f;
            Sphere(b, 0.15f);
            b.AddComponent<AudioSource>();
            Rend(b);
            var m = b.AddComponent<BulletManager>();
            m.projectileParticle = held["FX_Explosion_local"];
            return b;
        }

        // An online hero: PlayerManager (observed by its PhotonView), PlayerInput, PlayerSkills,
        // PlayerDamage and the animator on the root (tag Player1 / Player2); children 0-2 each hold
        // a mesh as child 0 (the code reaches them by index for effects); the rig points.
        static GameObject NetHero(string hero, int side)
        {
            var root = P("hero_" + hero + side);
            root.tag = "Player" + side;
            var pv = root.AddComponent<PhotonView>();
            Anim(root, 1f, HeroClips);
            var mesh = P("Mesh", root.transform);
            P("Body", mesh.transform).AddComponent<SkinnedMeshRenderer>();
            var special = P("SpecialOpsMesh", root.transform);
            P("Body", special.transform).AddComponent<SkinnedMeshRenderer>();
            var avatar = P("AvatarMesh", root.transform);
            P("Body", avatar.transform).AddComponent<SkinnedMeshRenderer>();
            var rig = P("Rig", root.transform);
            var head = P("HeadRigPoint", rig.transform, new Vector3(0, 7, 0));
            var jaw = P("JawRigPoint", rig.transform, new Vector3(0, 6, 0));
            var spine1 = P("Spine1RigPoint", rig.transform, new Vector3(0, 3, 0));
            var spine4 = P("Spine4RigPoint", rig.transform, new Vector3(0, 5, 0));
            var wrist = P("LWristJnt1RigPoint", rig.transform, new Vector3(1, 4, 0));
            Box(root, new Vector3(0, 4, 0), new Vector3(4, 8, 4));
            root.AddComponent<AudioSource>();

            var pm = root.AddComponent<PlayerManager>();
            pm.photonView = pv;
            pm.headRigPoint = head.transform;
            pm.JawRigPoint = jaw.transform;
            pm.spine1RigPoint = spine1.transform;
            pm.spine4RigPoint = spine4.transform;
            pm.LWristJnt1RigPoint = wrist.transform;
            var packs = new List<Texture2D>();
            foreach (var h in new[] { "Monkey", "Ostrich", "Penguin", "Turtle" })
                for (int i = 1; i <= 3; i++) packs.Add(Tex("Ammo_" + h + i));
            pm.AmmoPack = packs.ToArray();
            pm.FX = new GameObject[0];
            pv.ObservedComponents.Add(pm);

            var input = root.AddComponent<PlayerInput>();
            pm.playerInput = input;
            var skills = root.AddComponent<PlayerSkills>();
            var damage = root.AddComponent<PlayerDamage>();
            damage.photonView = pv;
            damage.playerManager = pm;
            damage.playerSkill = skills;
            skills.playerDamage = damage;
            return root;
        }

        // An online cannon (tag Turret1 / Turret2): TurretManager + TurretSkill, the barrel chain as
        // child 0 (the muzzle is TurretSkill.namlu), the aiming marker as child 2.
        static GameObject NetCannon(string cannon, int side)
        {
            var root = P(cannon + side);
            root.tag = "Turret" + side;
            root.AddComponent<PhotonView>();
            Box(root, new Vector3(0, 1.5f, 0), new Vector3(3, 3, 3));
            BarrelChain(root, out var holderAnim, out var barrelAnim);
            P("CannonBase", root.transform).AddComponent<MeshRenderer>();
            var marker = P("CannonSelectMarker", root.transform);
            marker.SetActive(false);
            var sight = P("CannonSight", root.transform);

            var tm = root.AddComponent<TurretManager>();
            tm.CannonAnimator = barrelAnim;
            tm.CannonHolderAnimator = holderAnim;
            var barrelEnd = root.transform.GetChild(0).GetChild(0).GetChild(0);
            tm.powerSizeUI = barrelEnd.GetChild(2).gameObject;
            tm.cannonNisangahUI = sight;
            tm.rotate_speed = 5f;
            var ts = root.AddComponent<TurretSkill>();
            ts.namlu = barrelEnd.GetChild(0).gameObject;
            // Spawned facing its own hero (yaw 270 / 90), the muzzle opens at the back: it fires at the
            // other side, a positive barrel angle (the aim's 0..90) raising the shot. The barrel rests
            // level (0, where the recoil lowers it to): aiming eases the angle up from there, never
            // through 90 (past which the euler angles flip and the muzzle swings behind the hero).
            ts.namlu.transform.localPosition = new Vector3(0, 0, -6);
            ts.namlu.transform.localRotation = Quaternion.Euler(0f, 180f, 0f);
            root.transform.GetChild(0).localRotation = Quaternion.identity;
            // The barrel's aim reaches the other client (its shell leaves the mirrored muzzle).
            var aimSync = root.transform.GetChild(0).gameObject.AddComponent<Smooth.SmoothSyncPUN>();
            root.GetComponent<PhotonView>().ObservedComponents.Add(aimSync);
            return root;
        }

        static GameObject NetAmmo(string name)
        {
            var a = P(name);
            Box(a, Vector3.zero, new Vector3(1, 1, 1));
            Rend(a, name + "_full");
            return a;
        }

        static GameObject NetObstacle(string name, bool indestructible)
        {
            var o = P(name);
            o.tag = "Obstacle";
            o.AddComponent<PhotonView>();
            Box(o, Vector3.zero, new Vector3(1, 1, 1));
            Rend(o, name + "_full");
            var ob = o.AddComponent<Obstacle>();
            ob.isIndestructibleObstacle = indestructible;
            ob.healthObstacle = 100;
            ob.ObstacleTexture = new[] { Tex(name + "_whole"), Tex(name + "_cracked") };
            return o;
        }

        static GameObject NetMiddleObstacle()
        {
            var o = P("MiddleObstacle");
            o.tag = "Obstacle";
            o.AddComponent<PhotonView>();
            Box(o, new Vector3(0, 10, 0), new Vector3(4, 20, 6));
            Rend(o, "middle_whole");
            var ob = o.AddComponent<Obstacle>();
            ob.healthObstacle = 100;
            ob.ObstacleTexture = new[] { Tex("middle_whole"), Tex("middle_cracked") };
            return o;
        }

        // map1: the ground and the scenery. The ground's collider is on the map itself (tag
        // MapObjects for the AI's shells; BulletManager ends a shell on a name with "map").
        static GameObject Map1()
        {
            var m = P("map1");
            m.tag = "MapObjects";
            Box(m, new Vector3(0, -1f, 0), new Vector3(240, 2, 60));
            var ground = P("Ground", m.transform, new Vector3(0, -1f, 0));
            Rend(ground, "map1_ground");
            var back = P("Background", m.transform, new Vector3(0, 20, 30));
            Rend(back, "map1_background");
            return m;
        }

        // Worn items: "<item>_<hero>" for every item card and hero (GameManagerAI / PlayerManager).
        static void RegisterItems()
        {
            var items = new List<string>();
            items.AddRange(Scenes.HealthItems);
            items.AddRange(Scenes.DamageItems);
            items.AddRange(Scenes.AmmoItems);
            items.AddRange(Scenes.ExtraItemParts);
            foreach (var item in items)
                foreach (var hero in Scenes.Heroes)
                {
                    var go = P(item + "_" + hero);
                    go.AddComponent<MeshRenderer>();
                    Reg(go);
                }
        }

        // ---------------------------------------------------------------- helpers

        // A [SerializeField] private field, set as the scene file would.
        public static void SetPrivate(object target, string field, object value)
        {
            var f = target.GetType().GetField(field,
                System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic |
                System.Reflection.BindingFlags.Public);
            if (f == null) throw new System.MissingFieldException(target.GetType().Name, field);
            f.SetValue(target, value);
        }
    }
}
