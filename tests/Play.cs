using System;
using System.IO;
using System.Net;
using System.Net.Sockets;
using TMPro;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

// Drives the scenes as the host does. The engine is static, so the tests run one at a time; each
// starts with no saved progress and its web requests pointed at a loopback port where nothing
// listens, and fails when a script throws.
public abstract class Play : IDisposable
{
    protected readonly StringWriter log = new StringWriter();
    protected readonly StringWriter errors = new StringWriter();
    readonly TextWriter stdout = Console.Out;
    readonly TextWriter stderr = Console.Error;

    static Play()
    {
        Environment.SetEnvironmentVariable("PLAYERPREFS_FILE", Path.Combine(Path.GetTempPath(), "tests-playerprefs.json"));
    }

    protected Play()
    {
        var listener = new TcpListener(IPAddress.Loopback, 0);
        listener.Start();
        Environment.SetEnvironmentVariable("GAME_SERVER_URL", "http://" + listener.LocalEndpoint);
        listener.Stop();
        PlayerPrefs.DeleteAll();
        Console.SetOut(log);
        Console.SetError(errors);
    }

    protected static void Run(params string[] commands)
    {
        foreach (string command in commands)
        {
            Host.Command(command);
        }
    }

    protected static void WaitFor(Func<bool> done, int frames)
    {
        for (; frames > 0 && !done(); frames--)
        {
            Host.Command("wait");
        }
        Assert.True(done());
    }

    protected static T Get<T>(string name) => GameObject.Find(name).GetComponent<T>();

    protected static Vector3 Position(string name) => GameObject.Find(name).transform.position;

    protected static string Text(string name) => Get<TMP_Text>(name).text;

    public virtual void Dispose()
    {
        Console.SetOut(stdout);
        Console.SetError(stderr);
        Assert.DoesNotContain("Exception", errors.ToString());
    }
}
