using System;
using System.Collections.Generic;
using System.IO;
using System.Net.Http;
using System.Net;
using System.Net.Sockets;
using Newtonsoft.Json.Linq;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary> Starts the game through the host as the README's start command does, and drives it with typed commands. </summary>
public class Play : IDisposable
{
    public readonly string Prefs = Path.Combine(Path.GetTempPath(), "motor-test-" + Guid.NewGuid().ToString("N"));
    public readonly int Port;

    public Play()
    {
        TcpListener probe = new TcpListener(IPAddress.Loopback, 0);
        probe.Start();
        Port = ((IPEndPoint)probe.LocalEndpoint).Port;
        probe.Stop();
        Sdk.SdkStandIn.Reset();
        Application.internetReachability = NetworkReachability.ReachableViaLocalAreaNetwork;
        Driver.Start(Prefs, Port);
    }

    /// <summary> Quits and starts again on the same save; the game-server stand-in starts again from its state file. </summary>
    public void Restart()
    {
        Driver.Start(Prefs, Port);
    }

    /// <summary> Carries out each command and returns the screen after the last one; no script may have thrown. </summary>
    public string Do(params string[] commands)
    {
        foreach (string c in commands)
        {
            Driver.Do(c);
            Assert.True(Engine.Exceptions.Count == 0, c + ": " + string.Join("\n", Engine.Exceptions));
        }
        return Driver.Screen();
    }

    /// <summary> A new player's way in: the login dialog, then a guest login, to the main menu. </summary>
    public string Guest()
    {
        return Do("click QuickLoginButton", "wait 2");
    }

    /// <summary> What the game-server stand-in answers this player to a call. </summary>
    public static JObject Server(string m, string a, string p)
    {
        HttpResponseMessage answer = new HttpClient().PostAsync(Driver.Server.Url, new FormUrlEncodedContent(new Dictionary<string, string>
        {
            ["M"] = m, ["A"] = a, ["P"] = p, ["U"] = UserAllInfo.allInfo.username
        })).Result;
        return JObject.Parse(answer.Content.ReadAsStringAsync().Result);
    }

    /// <summary> The player's save on the server changes (short keys, as from another device); the next login reads it. </summary>
    public static void PostSave(string save)
    {
        Assert.Equal(10000, (int)Server("User", "PostAllInfo", "[" + save + "]")["Code"]);
    }

    /// <summary>
    /// On the race HUD of Level1_1, the race won by driving it: a knock on each rival, a ramp, a boost and a second knock,
    /// then the laps; the result board.
    /// </summary>
    public string Win()
    {
        return Do("touch AIBike1 PlayerBike", "touch AIBike2 PlayerBike", "touch AIBike3 PlayerBike", "touch AIBike4 PlayerBike",
            "touch RollerRamp PlayerBike", "click NitrogenButton", "touch AIBike1 PlayerBike", "wait 72");
    }

    /// <summary> Escape until the start-up dialogs are all closed. </summary>
    public string CloseDialogs()
    {
        string screen = Do("screen");
        for (int i = 0; i < 8 && !screen.Contains("dialog: None"); i++)
        {
            screen = Do("key Escape");
        }
        return screen;
    }

    public void Dispose()
    {
        Driver.Server.Stop();
        Driver.Server = null;
        try { Directory.Delete(Prefs, true); } catch (IOException) { }
    }
}
