/*
 * Test harness for the game. When the test assembly loads, a loopback TCP server starts and
 * HttpClient.DefaultProxy points at it, so HTTP requests sent through the default proxy get a 200
 * reply whose body is Reply, and their request line is kept in LastRequest. Start resets the
 * engine and static settings, routes console output into Log, seeds PlayerPrefs, loads the first
 * scene and runs frames until Reply shows up as a whole line of output. Play then goes on into the
 * gameplay scene. Tests act through Do and read objects by root-relative path through Obj and its
 * helpers.
 */
using System;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Http;
using System.Net.Sockets;
using System.Runtime.CompilerServices;
using System.Text;
using System.Threading;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

/// <summary>
/// Starts the example's scenes from empty prefs and drives them with the player's commands. The ad
/// channel's rate server is a local one, reached through the HTTP proxy setting.
/// </summary>
public static class Game
{
    /// <summary>
    /// Captures everything written to Console once Start has redirected it. Start clears it, so Log
    /// holds only the current run's output.
    /// </summary>
    static readonly StringWriter output = new StringWriter();
    /// <summary>
    /// Body of every answer the server sends. Tests may change it before Start, and Start's wait
    /// loop looks for this same text, so a changed value has to be put back afterwards, as
    /// MenuTests does in a finally block.
    /// </summary>
    public static string Reply = "-1";
    /// <summary>
    /// Written from the server thread, so a test sees whichever request line arrived last.
    /// </summary>
    public static string LastRequest = "";

    public static string Log { get { return output.ToString(); } }

    /// <summary>
    /// ModuleInitializer runs this once when the test assembly loads, before any test, so the proxy
    /// is set before game code makes a request.
    /// </summary>
    [ModuleInitializer]
    internal static void StartRateServer()
    {
        // Port 0 asks the OS for a free port, which is read back from LocalEndpoint to build the
        // proxy address.
        var server = new TcpListener(IPAddress.Loopback, 0);
        server.Start();
        HttpClient.DefaultProxy = new WebProxy("http://127.0.0.1:" + ((IPEndPoint)server.LocalEndpoint).Port);
        // A background thread, so the endless accept loop does not keep the test process alive.
        new Thread(() =>
        {
            while (true)
            {
                // Connections are served one at a time, and each is closed after a single reply,
                // matching the Connection: close header.
                using (var client = server.AcceptTcpClient())
                using (var stream = client.GetStream())
                {
                    // Only the first line is read and headers are left unread; a connection closed
                    // before any line records an empty string.
                    var request = new StreamReader(stream).ReadLine() ?? "";
                    LastRequest = request;
                    // Content-Length is the UTF-8 byte count of Reply, so non-ASCII text still
                    // gets a correct length; the status is always 200.
                    byte[] body = Encoding.UTF8.GetBytes(Reply);
                    byte[] head = Encoding.ASCII.GetBytes("HTTP/1.1 200 OK\r\nContent-Length: " + body.Length + "\r\nConnection: close\r\n\r\n");
                    stream.Write(head.Concat(body).ToArray());
                }
            }
        }) { IsBackground = true }.Start();
    }

    // Scene 0 from the given prefs ("Key=1,Key2=text"), until the menu is open and the rates are in.
    public static void Start(string prefs = "")
    {
        // Static state outlives a scene and a test, so the engine, the music setting and the pause
        // flag are put back before anything loads.
        Engine.Reset();
        MySettings.musicOn = true;
        GameConstants.Paused = false;
        // Cleared before redirecting, so the wait loop below cannot match a reply left over from
        // an earlier run.
        output.GetStringBuilder().Clear();
        Console.SetOut(output);
        // Each entry must contain '='. A value that parses as an int is saved with SetInt and any
        // other with SetString, so "LevelNo=1,CurrentVault=DashVault" gives int 1 and string
        // DashVault.
        foreach (var pair in prefs.Split(',', StringSplitOptions.RemoveEmptyEntries).Select(p => p.Split('=')))
        {
            if (int.TryParse(pair[1], out int number)) PlayerPrefs.SetInt(pair[0], number);
            else PlayerPrefs.SetString(pair[0], pair[1]);
        }
        Scenes.Register();
        Engine.LoadFirstScene();
        // At most 200 zero-length frames with 5 ms sleeps, about a second of real time, which lets
        // the server thread answer without game time passing. The loop ends early once Reply
        // appears between two newlines, so "-1" must be a line of its own.
        for (int i = 0; i < 200 && !Log.Contains(Environment.NewLine + Reply + Environment.NewLine); i++)
        {
            Engine.Frame(0);
            Thread.Sleep(5);
        }
        // Then two of Player's frame times of game time pass before the test acts.
        Player.Wait(2 * Player.FrameTime);
    }

    // The gameplay scene, as the level selection's Select loads it.
    public static void Play(string prefs = "")
    {
        // Start comes first, so the gameplay scene begins from the same reset state and prefs.
        Start(prefs);
        SceneManager.LoadSceneAsync("GamePlayNew");
        // A tenth of a second lets the asynchronous load finish and the new scene's start-up run.
        Player.Wait(0.1f);
    }

    public static void Do(params string[] commands)
    {
        foreach (string command in commands) Player.Run(command);
    }

    // Any object by its path from a root, active or not.
    public static GameObject Obj(string path)
    {
        // Splits at the first slash only. "Levels/Level_1/Hurdle" gives root Levels and child path
        // Level_1/Hurdle, which Transform.Find walks. A path with no slash returns the root
        // itself, and a missing root or child gives null.
        string[] parts = path.Split('/', 2);
        var root = Engine.Roots().FirstOrDefault(r => r.name == parts[0]);
        if (root == null || parts.Length == 1) return root;
        var t = root.transform.Find(parts[1]);
        return t == null ? null : t.gameObject;
    }

    /// <summary>
    /// These helpers do not check Obj's result, so a path that finds nothing throws a
    /// NullReferenceException.
    /// </summary>
    public static T Get<T>(string path) { return Obj(path).GetComponent<T>(); }
    public static string Text(string path) { return Get<Text>(path).text; }
    /// <summary>
    /// Uses activeInHierarchy, so an active object under an inactive parent counts as inactive;
    /// tests that need the object's own flag read Obj(path).activeSelf.
    /// </summary>
    public static bool Active(string path) { return Obj(path).activeInHierarchy; }
    public static bool Interactable(string path) { return Get<Button>(path).interactable; }
    public static int Pref(string key) { return PlayerPrefs.GetInt(key); }
    /// <summary>
    /// The Animator on the root object named Player.
    /// </summary>
    public static Animator Animator { get { return Get<Animator>("Player"); } }
}
