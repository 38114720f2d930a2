// Test helpers: a fresh engine per test, and the frame loop driven faster than real time.
using System;
using System.Collections.Generic;
using Host;
using PlayFab;
using PlayFab.ClientModels;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Game.Tests
{
    public static class World
    {
        // Everything destroyed, PlayerPrefs, time and the stand-ins' state cleared.
        public static void Fresh() => EngineLoop.Reset();

        public static void Frames(int n)
        {
            for (int i = 0; i < n; i++) EngineLoop.Tick(1f / 60f);
        }

        // Ticks until the condition holds; fails the test after `seconds` of game time.
        public static void Until(Func<bool> done, float seconds = 30f, string what = "condition")
        {
            for (float t = 0; t < seconds; t += 1f / 60f)
            {
                if (done()) return;
                EngineLoop.Tick(1f / 60f);
            }
            Assert.True(done(), "timed out waiting for " + what);
        }

        // Taps the active button, as the host's `click` does, then lets the frames pass.
        public static void Click(string name, int frames = 2)
        {
            Assert.True(Commands.Run("click " + name), "click " + name + " among " + Commands.ListButtons());
            Frames(frames);
        }

        // The logged-in player's user data as the title holds it.
        public static Dictionary<string, UserDataRecord> Saved()
        {
            Dictionary<string, UserDataRecord> data = null;
            PlayFabClientAPI.GetUserData(new GetUserDataRequest(), r => data = r.Data, e => throw new Exception(e.GenerateErrorReport()));
            Until(() => data != null, 2f, "user data");
            return data;
        }

        public static void Seconds(float seconds) => Frames((int)Math.Ceiling(seconds * 60f));

        // As Until, for answers that come over the Photon relay's socket: each frame also lets 5 ms
        // of real time pass.
        public static void UntilNet(Func<bool> done, float seconds = 30f, string what = "condition") =>
            Until(() => { System.Threading.Thread.Sleep(5); return done(); }, seconds, what);

        // One relay per test process: pick a free port once, unless the run already chose one.
        public static void UseTestRelayPort()
        {
            if (!string.IsNullOrEmpty(Environment.GetEnvironmentVariable("PHOTON_RELAY_PORT"))) return;
            var probe = new System.Net.Sockets.TcpListener(System.Net.IPAddress.Loopback, 0);
            probe.Start();
            int port = ((System.Net.IPEndPoint)probe.LocalEndpoint).Port;
            probe.Stop();
            Environment.SetEnvironmentVariable("PHOTON_RELAY_PORT", port.ToString());
        }
    }

    // The matches log every frame; their tests don't read it (and it halves their speed).
    public abstract class QuietLog : IDisposable
    {
        readonly System.IO.TextWriter savedLog = Console.Error;
        protected QuietLog() { Console.SetError(System.IO.TextWriter.Null); }
        public void Dispose() { Console.SetError(savedLog); }
    }
}
