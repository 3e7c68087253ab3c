using System;
using System.IO;
using UnityEngine;

[assembly: Xunit.CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Each test begins from a clean engine with the start's scenes registered, signed out and with no ad
/// ready; what the game prints is kept in Output.
/// </summary>
public abstract class GameTest
{
    readonly StringWriter output = new StringWriter();

    protected GameTest()
    {
        Engine.Reset();
        Scenes.Register();
        Environment.SetEnvironmentVariable("PLAY_GAMES_ACCOUNT", null);
        Environment.SetEnvironmentVariable("AD_READY", null);
        Console.SetOut(output);
    }

    protected string Output => output.ToString();

    protected static void Run(params string[] lines) => Array.ForEach(lines, Program.Execute);

    protected static T Get<T>(string name) where T : Component => GameObject.Find(name).GetComponent<T>();

    protected static Vector3 At(string name) => GameObject.Find(name).transform.position;

    /// <summary>
    /// Runs frames until done holds, for at most 100 s.
    /// </summary>
    protected static void RunUntil(Func<bool> done)
    {
        for (int frame = 0; frame < 6000 && !done(); frame++)
        {
            Run("wait 0.01");
        }
        Xunit.Assert.True(done());
    }

    protected int Count(string printed) => Output.Split(printed).Length - 1;

    /// <summary>
    /// Taps the pole's half each frame that the pole is at the stone's height, until the stone has
    /// moved and the pole is home again.
    /// </summary>
    protected static void PushStone(string pole, int tapX)
    {
        float start = At("Stone").x;
        for (int frame = 0; frame < 900 && (At("Stone").x == start || Math.Abs(At(pole).x) < 5.86f); frame++)
        {
            Run(Math.Abs(At(pole).y - At("Stone").y) < 1.2f ? $"tap {tapX}" : "wait 0.01");
        }
    }
}
