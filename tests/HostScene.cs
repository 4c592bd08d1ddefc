/*
 * Each test restarts the engine on the Menu scene, points PlayerPrefs at a temporary file of its
 * own and clears the proxy, and Dispose deletes that file. Because this state is static and
 * process-wide, test parallelization is turned off.
 */
using System;
using System.IO;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>Starts the host's Menu scene with settings of its own, and drives it with the host's commands.</summary>
public abstract class HostScene : IDisposable
{
    protected readonly string prefs = Path.Combine(Path.GetTempPath(), "prefs-" + Guid.NewGuid() + ".json");

    protected HostScene()
    {
        Environment.SetEnvironmentVariable("PLAYERPREFS_FILE", prefs);
        Environment.SetEnvironmentVariable("http_proxy", null);
        Debug.Quiet = true;
        // Rethrows a script's exception with its original stack, so it fails the running test.
        Engine.OnScriptException = e => System.Runtime.ExceptionServices.ExceptionDispatchInfo.Capture(e).Throw();
        PhotonCloud.Reset();
        Scenes.Register();
        Engine.Start("Menu");
        Engine.Frame();
    }

    protected void Run(params string[] commands)
    {
        foreach (var command in commands) Program.Run(command);
    }

    protected void Shoot() { Run("press PowerStick", "move -2 0", "release", "wait 0.5"); }

    public virtual void Dispose() { File.Delete(prefs); }
}
