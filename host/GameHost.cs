// The example that does Unity's part (Unity is not available here): it builds the first scene,
// registers the levels the game loads, runs the fixed-step frames, turns typed commands into
// touches, key presses and dialog answers, and prints what the plug-ins are asked and what the
// screen shows. Program.cs reads the commands from standard input; the tests drive the same class,
// each game in an AppDomain of its own so that the game's static state starts fresh.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Text;
using UnityEngine;

public class GameHost : MarshalByRefObject
{
    /// <summary>About two seconds of frames after each command.</summary>
    public const int FramesPerCommand = 60;

    private readonly StringBuilder mOutput = new StringBuilder();
    private bool mVerbose;

    /// <summary>Starts a game in an AppDomain of its own, keeping its saved data in pDataPath.</summary>
    public static GameHost StartInNewDomain(string pDataPath)
    {
        AppDomainSetup tSetup = new AppDomainSetup();
        tSetup.ApplicationBase = AppDomain.CurrentDomain.BaseDirectory;
        AppDomain tDomain = AppDomain.CreateDomain("game " + pDataPath, null, tSetup);
        GameHost tHost = (GameHost)tDomain.CreateInstanceAndUnwrap(typeof(GameHost).Assembly.FullName, typeof(GameHost).FullName);
        tHost.Start(pDataPath, false);
        return tHost;
    }

    public override object InitializeLifetimeService()
    {
        return null;
    }

    public AppDomain Domain
    {
        get { return AppDomain.CurrentDomain; }
    }

    public bool HasQuit
    {
        get { return Engine.QuitRequested; }
    }

    /// <summary>The errors and exceptions the game has logged.</summary>
    public string[] Errors
    {
        get { return new List<string>(Engine.Errors).ToArray(); }
    }

    /// <summary>Builds the first scene and runs the start-up frames; returns what was printed.</summary>
    public string Start(string pDataPath, bool pVerbose)
    {
        mVerbose = pVerbose;
        if (!string.IsNullOrEmpty(pDataPath))
        {
            Environment.SetEnvironmentVariable(Application.PersistentDataPathVariable, pDataPath);
        }
        Engine.Logged += OnLogged;
        Engine.Reset();
        Engine.RegisterLevel("Main", FirstScene.Build);
        Engine.RegisterLevel("Church", delegate { WeddingLevel("Church"); });
        Engine.RegisterLevel("Outdoor", delegate { WeddingLevel("Outdoor"); });
        Engine.RegisterLevel("Empty", delegate { });
        Engine.LoadLevelNow("Main");
        RunFrames(90);
        return TakeOutput();
    }

    /// <summary>A wedding level: its Environment root with the ground (layer 12) to walk on.</summary>
    public static void WeddingLevel(string pName)
    {
        GameObject tEnvironment = new GameObject(pName + " Environment");
        tEnvironment.tag = "Environment";
        GameObject tGround = new GameObject("Ground");
        tGround.layer = 12;
        tGround.transform.parent = tEnvironment.transform;
        BoxCollider tCollider = tGround.AddComponent<BoxCollider>();
        tCollider.center = new Vector3(0f, -0.05f, 0f);
        tCollider.size = new Vector3(40f, 0.1f, 40f);
    }

    /// <summary>Only a test's own call makes billing answer paid.</summary>
    public void SetBillingAnswersPaid(bool pPaid)
    {
        Unibiller.AnswersPaid = pPaid;
    }

    #region Commands
    /// <summary>Runs one typed command and about two seconds of frames; returns what was printed.</summary>
    public string Run(string pLine)
    {
        string[] tWords = pLine.Trim().Split(new char[] { ' ', '\t' }, StringSplitOptions.RemoveEmptyEntries);
        if (tWords.Length == 0) return TakeOutput();
        string tRest = pLine.Trim().Substring(tWords[0].Length).Trim();
        try
        {
            switch (tWords[0])
            {
                case "click":
                    Click(tRest);
                    RunFrames(FramesPerCommand);
                    break;
                case "tap":
                    Gesture(Taps(Number(tWords, 1), Number(tWords, 2)));
                    break;
                case "drag":
                    Gesture(Move(new Vector2(Number(tWords, 1), Number(tWords, 2)), new Vector2(Number(tWords, 3), Number(tWords, 4)), 15, new Vector2[] { Vector2.zero }));
                    break;
                case "drag2":
                    Gesture(Move(new Vector2(Number(tWords, 1), Number(tWords, 2)), new Vector2(Number(tWords, 3), Number(tWords, 4)), 15, new Vector2[] { new Vector2(-50f, 0f), new Vector2(50f, 0f) }));
                    break;
                case "swipe":
                    Vector2 tStart = new Vector2(Number(tWords, 1), Number(tWords, 2));
                    Gesture(Move(tStart, tStart + new Vector2(Number(tWords, 3), Number(tWords, 4)), 3, new Vector2[] { Vector2.zero }));
                    break;
                case "pinch":
                    Gesture(Pinch(new Vector2(Number(tWords, 1), Number(tWords, 2)), Number(tWords, 3)));
                    break;
                case "back":
                    Input.SimulateKeyUp(KeyCode.Escape);
                    RunFrames(FramesPerCommand);
                    break;
                case "answer":
                    EtceteraAndroidManager.Instance.alertButtonClicked(tRest);
                    RunFrames(FramesPerCommand);
                    break;
                case "album":
                    if (tRest.Length == 0) Print("missing file in: " + pLine);
                    else if (tRest == "cancel") EtceteraAndroidManager.Instance.albumChooserCancelled(string.Empty);
                    else EtceteraAndroidManager.Instance.albumChooserSucceeded(Path.GetFullPath(tRest));
                    RunFrames(FramesPerCommand);
                    break;
                case "wait":
                    RunFrames(Mathf.CeilToInt(Number(tWords, 1) / Engine.FrameTime));
                    break;
                case "pause":
                case "resume":
                    Engine.Pause(tWords[0] == "pause");
                    RunFrames(FramesPerCommand);
                    break;
                case "screen":
                    Print(ScreenReport.Describe());
                    break;
                case "quit":
                    Application.Quit();
                    break;
                default:
                    Print("unknown command: " + tWords[0] + " (click NAME, tap X Y, drag X1 Y1 X2 Y2, drag2 X1 Y1 X2 Y2, pinch X Y DELTA, swipe X Y DX DY, back, answer TITLE, album FILE, album cancel, pause, resume, wait SECONDS, screen, quit)");
                    break;
            }
        }
        catch (FormatException)
        {
            Print("bad numbers in: " + pLine);
        }
        catch (IndexOutOfRangeException)
        {
            Print("missing numbers in: " + pLine);
        }
        if (Engine.QuitRequested) Print("[quit]");
        return TakeOutput();
    }

    private static float Number(string[] pWords, int pIndex)
    {
        return float.Parse(pWords[pIndex], CultureInfo.InvariantCulture);
    }

    /// <summary>The active object of that name that can be clicked (it has an enabled collider).</summary>
    private void Click(string pName)
    {
        GameObject tFound = null;
        foreach (Collider tCollider in UnityEngine.Object.FindObjectsOfType(typeof(Collider)))
        {
            if (tCollider.name != pName || !tCollider.enabled) continue;
            tFound = tCollider.gameObject;
            break;
        }
        if (tFound == null)
        {
            Print("no active widget named " + pName);
            return;
        }
        UICamera.Click(tFound);
    }
    #endregion

    #region Touches
    /// <summary>Feeds a touch sequence, a frame each, then runs the rest of the two seconds.</summary>
    private void Gesture(List<Touch[]> pFrames)
    {
        foreach (Touch[] tTouches in pFrames)
        {
            Input.SetTouches(tTouches);
            RunFrames(1);
        }
        Input.SetTouches();
        RunFrames(Math.Max(0, FramesPerCommand - pFrames.Count));
    }

    private static List<Touch[]> Taps(float pX, float pY)
    {
        Vector2 tAt = new Vector2(pX, pY);
        List<Touch[]> tFrames = new List<Touch[]>();
        tFrames.Add(new Touch[] { new Touch(0, tAt, TouchPhase.Began) });
        tFrames.Add(new Touch[] { new Touch(0, tAt, TouchPhase.Ended) });
        return tFrames;
    }

    /// <summary>Fingers at pFrom plus their offsets, moved together to pTo over pSteps frames.</summary>
    private static List<Touch[]> Move(Vector2 pFrom, Vector2 pTo, int pSteps, Vector2[] pOffsets)
    {
        List<Touch[]> tFrames = new List<Touch[]>();
        tFrames.Add(Fingers(pOffsets, pFrom, TouchPhase.Began));
        for (int i = 1; i <= pSteps; ++i)
        {
            tFrames.Add(Fingers(pOffsets, Vector2.Lerp(pFrom, pTo, (float)i / pSteps), TouchPhase.Moved));
        }
        tFrames.Add(Fingers(pOffsets, pTo, TouchPhase.Ended));
        return tFrames;
    }

    private static Touch[] Fingers(Vector2[] pOffsets, Vector2 pAt, TouchPhase pPhase)
    {
        Touch[] tTouches = new Touch[pOffsets.Length];
        for (int i = 0; i < pOffsets.Length; ++i) tTouches[i] = new Touch(i, pAt + pOffsets[i], pPhase);
        return tTouches;
    }

    /// <summary>Two fingers 200 px apart around the point, moving apart until the gap grew by pDelta.</summary>
    private static List<Touch[]> Pinch(Vector2 pAt, float pDelta)
    {
        const int tSteps = 15;
        List<Touch[]> tFrames = new List<Touch[]>();
        Vector2 tHalf = new Vector2(100f, 0f);
        tFrames.Add(new Touch[] { new Touch(0, pAt - tHalf, TouchPhase.Began), new Touch(1, pAt + tHalf, TouchPhase.Began) });
        Vector2 tStep = new Vector2(pDelta / 2f / tSteps, 0f);
        for (int i = 1; i <= tSteps; ++i)
        {
            Vector2 tOffset = tHalf + tStep * i;
            tFrames.Add(new Touch[] { new Touch(0, pAt - tOffset, TouchPhase.Moved), new Touch(1, pAt + tOffset, TouchPhase.Moved) });
        }
        Vector2 tEnd = tHalf + tStep * tSteps;
        tFrames.Add(new Touch[] { new Touch(0, pAt - tEnd, TouchPhase.Ended), new Touch(1, pAt + tEnd, TouchPhase.Ended) });
        return tFrames;
    }
    #endregion

    #region Frames and output
    private void RunFrames(int pCount)
    {
        for (int i = 0; i < pCount && !Engine.QuitRequested; ++i) Engine.Frame();
    }

    private void OnLogged(string pCategory, string pMessage)
    {
        switch (pCategory)
        {
            case "log":
            case "warning":
                if (mVerbose) Print("[" + pCategory + "] " + pMessage);
                break;
            default:
                Print("[" + pCategory + "] " + pMessage);
                break;
        }
    }

    private void Print(string pText)
    {
        mOutput.AppendLine(pText);
    }

    private string TakeOutput()
    {
        string tText = mOutput.ToString();
        mOutput.Length = 0;
        return tText;
    }
    #endregion
}
