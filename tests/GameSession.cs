using System;
using System.IO;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// A game started through the host exactly as a user starts it, in an AppDomain of its own, with
/// its saved data in a folder of its own (kept across Restart, removed on Dispose). The domains are
/// not unloaded: Mono's AppDomain.Unload now and then leaves the runtime spinning, so an ended
/// game's domain stays idle until the test process ends.
/// </summary>
public sealed class GameSession : IDisposable
{
    private readonly string mDataPath;
    private GameHost mHost;

    public GameSession()
    {
        mDataPath = Path.Combine(Path.GetTempPath(), "game-test-" + Guid.NewGuid().ToString("N"));
        Directory.CreateDirectory(mDataPath);
        mHost = GameHost.StartInNewDomain(mDataPath);
    }

    public GameHost Host
    {
        get { return mHost; }
    }

    /// <summary>What the game has saved (PlayerPrefs' file); set, it is what the next start reads.</summary>
    public string SavedRecord
    {
        get
        {
            string tFile = Path.Combine(mDataPath, "playerprefs.txt");
            return File.Exists(tFile) ? File.ReadAllText(tFile) : string.Empty;
        }
        set { File.WriteAllText(Path.Combine(mDataPath, "playerprefs.txt"), value); }
    }

    /// <summary>Runs the commands in turn; returns all they printed.</summary>
    public string Run(params string[] pCommands)
    {
        string tOutput = string.Empty;
        foreach (string tCommand in pCommands) tOutput += mHost.Run(tCommand);
        return tOutput;
    }

    public string Screen()
    {
        return mHost.Run("screen");
    }

    /// <summary>Leaves the game as the phone kills an app (nothing more is saved) and starts it again on the same saved data.</summary>
    public void Restart()
    {
        mHost = GameHost.StartInNewDomain(mDataPath);
    }

    /// <summary>Fails on any error or exception the game logged.</summary>
    public void AssertNoErrors()
    {
        Assert.Empty(mHost.Errors);
    }

    public void Dispose()
    {
        try { Directory.Delete(mDataPath, true); } catch (IOException) { }
    }
}
