using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace ProdocStart.Tests;

/// <summary>
/// Runs ProdocUpdate as the runtime does: its entry point on an STA thread.
/// Each message box is closed as it shows, and its caption kept.
/// </summary>
internal static class UpdateRun
{
    public static List<string> Main(params string[] args)
    {
        var captions = new List<string>();
        var closed = new HashSet<Form>();
        Exception failure = null;
        var thread = new Thread(() =>
        {
            EventHandler closeBoxes = (s, e) =>
            {
                // closed keeps a box still closing from being counted again on a later Idle. The
                // splash is left to the program.
                foreach (var box in Application.OpenForms.Cast<Form>().Where(f => f is not FrmSplash && f.Visible && closed.Add(f)).ToArray())
                {
                    captions.Add(box.Text);
                    box.Close();
                }
            };
            // Idle is raised by the message loop a shown box runs, so each box is closed soon
            // after it appears.
            Application.Idle += closeBoxes;
            try
            {
                // Main takes one string[]; wrapping args in object[] passes it whole rather than
                // spread as parameters.
                typeof(FrmSplash).Assembly.EntryPoint.Invoke(null, new object[] { args });
            }
            catch (TargetInvocationException ex)
            {
                // Kept for Assert.Null after the join, since an assert on this thread would not
                // fail the test.
                failure = ex.InnerException;
            }
            finally
            {
                Application.Idle -= closeBoxes;
            }
        });
        // Windows Forms needs an STA thread.
        thread.SetApartmentState(ApartmentState.STA);
        thread.Start();
        // A box left open would block Main; the timeout fails the test instead of hanging it.
        Assert.True(thread.Join(TimeSpan.FromMinutes(2)), "Main did not return");
        Assert.Null(failure);
        return captions;
    }

    /// <summary>
    /// Today's log file, as Logger names it.
    /// </summary>
    public static string LogFile => Path.Combine(Logger.LogFilesPath, "Prodoc Log " + DateTime.Now.ToString("MMM_dd") + ".log");

    /// <summary>
    /// Runs the action and returns the log lines that it added.
    /// </summary>
    public static string[] LogOf(Action action)
    {
        // Reading starts at the old length, so only lines added by the action come back; a missing
        // file starts at 0.
        long start = File.Exists(LogFile) ? new FileInfo(LogFile).Length : 0;
        action();
        using var reader = new StreamReader(LogFile);
        reader.BaseStream.Seek(start, SeekOrigin.Begin);
        return reader.ReadToEnd().Split(new[] { Environment.NewLine }, StringSplitOptions.RemoveEmptyEntries);
    }

    /// <summary>
    /// A new empty folder under the temp folder.
    /// </summary>
    public static string NewFolder() => Directory.CreateDirectory(Path.Combine(Path.GetTempPath(), "prodoc-" + Guid.NewGuid().ToString("N"))).FullName;
}
