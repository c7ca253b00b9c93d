// The example: plays the host for one script. Usage:
//   dotnet run --project example -- SCRIPT [--seed N] [--heightmap FILE] [--set FIELD=VALUE]
//       [--turn NAME DEGREES] [--click X Y] [--call [COMPONENT.]METHOD [ARG...]]
// --seed, --heightmap, --set and --turn apply before Start; --click and --call after it, each in
// the order given. SCRIPT may also be Ring, Chain or ChainMail: the cells of that shape.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Reflection;
using Gamelogic.Grids;
using UnityEngine;
using Random = UnityEngine.Random;

/// <summary>
/// Runs one script or prints one shape from the command line. Main reads the arguments in a single
/// pass. Options that act before Start change the scene at once, while clicks and calls are stored
/// as closures and run in order after Start. The scene is printed last, and the exit code is 1 only
/// for a missing script name or an unknown option.
/// </summary>
static class Program
{
    static int Main(string[] args)
    {
        if (args.Length == 0)
        {
            Console.Error.WriteLine("usage: SCRIPT [--seed N] [--heightmap FILE] [--set FIELD=VALUE] [--turn NAME DEGREES] [--click X Y] [--call [COMPONENT.]METHOD [ARG...]]");
            return 1;
        }
        // These names are checked before Scene.Build, so a shape never builds a scene.
        if (args[0] == "Ring" || args[0] == "Chain" || args[0] == "ChainMail")
        {
            PrintShape(args[0]);
            return 0;
        }

        Scene scene = Scene.Build(args[0]);
        var afterStart = new List<Action>();
        for (int i = 1; i < args.Length; i++)
        {
            switch (args[i])
            {
                case "--seed":
                    // This overrides the seed of 1 that Scene.Build sets.
                    Random.InitState(int.Parse(args[++i]));
                    break;
                case "--heightmap":
                    scene.SetHeightMap(args[++i]);
                    break;
                case "--set":
                    // A count of 2 keeps later '=' signs in the value, so "a=b=c" sets field a to
                    // "b=c".
                    string[] pair = args[++i].Split('=', 2);
                    scene.Set(pair[0], pair[1]);
                    break;
                case "--turn":
                    scene.Turn(args[++i], Number(args[++i]));
                    break;
                case "--click":
                    // These locals are fresh on each loop pass, so every stored click keeps its
                    // own coordinates.
                    float x = Number(args[++i]), y = Number(args[++i]);
                    afterStart.Add(() => scene.Click(x, y));
                    break;
                case "--call":
                    string spec = args[++i];
                    // The method is looked up now only to count its parameters, so a bad spec
                    // throws before Start runs.
                    MethodInfo method = scene.Method(spec, out _);
                    // The call takes as many of the following arguments as the method has
                    // parameters. For a two-parameter method, "--call F 3 4 --click" takes "3" and
                    // "4", and i moves on by 2 to reach --click.
                    string[] callArgs = args.Skip(i + 1).Take(method.GetParameters().Length).ToArray();
                    i += callArgs.Length;
                    afterStart.Add(() =>
                    {
                        object result = scene.Call(spec, callArgs);
                        if (method.ReturnType != typeof(void)) Console.WriteLine(spec + " returned " + result);
                    });
                    break;
                default:
                    Console.Error.WriteLine("unknown option " + args[i]);
                    return 1;
            }
        }
        scene.Start();
        foreach (Action action in afterStart) action();
        scene.Print(Console.Out);
        return 0;
    }

    /// <summary>
    /// Invariant culture makes "1.5" parse the same under any locale.
    /// </summary>
    static float Number(string text) { return float.Parse(text, CultureInfo.InvariantCulture); }

    static void PrintShape(string name)
    {
        PointyTriOp<bool> op = PointyTriGrid<bool>.BeginShape();
        // Any name other than Ring or Chain gets ChainMail.
        PointyTriShapeInfo<bool> shape = name == "Ring" ? op.Ring<bool>() : name == "Chain" ? op.Chain<bool>() : op.ChainMail<bool>();
        PointyTriGrid<bool> grid = shape.EndShape();
        foreach (PointyTriPoint point in grid) Console.WriteLine(point);
        Console.WriteLine(grid.Count() + " cells");
    }
}
