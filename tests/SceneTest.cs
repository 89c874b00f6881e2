using System;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Runtime.CompilerServices;
using System.Runtime.ExceptionServices;
using System.Runtime.Loader;
using System.Text.RegularExpressions;

[assembly: Xunit.CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// A scene test runs in a load context of its own, as a new start of the player: new statics, new
/// PlayerPrefs and the scene of example/, driven by its commands.
/// </summary>
public abstract class SceneTest
{
    protected StringWriter Log;

    /// <summary>
    /// In the default context: runs the calling test again in a fresh context and returns true.
    /// In the fresh one: loads the scene, keeps the log and returns false.
    /// </summary>
    protected bool Fresh(object[] arguments = null, [CallerMemberName] string test = null)
    {
        if (AssemblyLoadContext.GetLoadContext(GetType().Assembly) == AssemblyLoadContext.Default)
        {
            var type = new FreshContext().LoadFromAssemblyPath(GetType().Assembly.Location).GetType(GetType().FullName);
            try
            {
                type.GetMethod(test).Invoke(Activator.CreateInstance(type), arguments);
            }
            catch (TargetInvocationException e)
            {
                ExceptionDispatchInfo.Capture(e.InnerException).Throw();
            }
            return true;
        }
        Console.SetError(Log = new StringWriter());
        Scene.Load();
        return false;
    }

    protected string Play(params string[] commands)
    {
        var screen = new StringWriter();
        foreach (var command in commands)
            Scene.Do(command, screen);
        // The player logs a script's exception and goes on; here it fails the test.
        Xunit.Assert.DoesNotContain("Exception", Log.ToString());
        return screen.ToString();
    }

    /// <summary>
    /// The last value a screen shows for that text.
    /// </summary>
    protected static string Shown(string screen, string name)
    {
        return Regex.Matches(screen, "^" + name + ": (.*)$", RegexOptions.Multiline).Last().Groups[1].Value;
    }

    protected int Count(string logged)
    {
        return Regex.Matches(Log.ToString(), Regex.Escape(logged)).Count;
    }

    private class FreshContext : AssemblyLoadContext
    {
        protected override Assembly Load(AssemblyName name)
        {
            return new[] { "Game", "Stubs", "example", "tests" }.Contains(name.Name) ? LoadFromAssemblyPath(Path.Combine(AppContext.BaseDirectory, name.Name + ".dll")) : null;
        }
    }
}
