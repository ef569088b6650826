/*
 * Checks that each bad set of -S/-D arguments stops the update with the same two message boxes and
 * a logged reason, before either folder is changed.
 */
using System.IO;
using System.Linq;
using Xunit;

namespace ProdocStart.Tests;

public class ArgumentCheckTests
{
    /// <summary>
    /// The first case passes no arguments at all; the fourth passes two real folders, but the
    /// install folder holds no ProdocAdmin.exe.
    /// </summary>
    [Theory]
    [InlineData("Update arguments are missing.")]
    [InlineData("Update Source folder does not exist: ", "-S:{missing}", "-D:{install}")]
    [InlineData("Application Destination folder does not exist: ", "-S:{source}", "-D:{missing}")]
    [InlineData("Application ProdocAdmin.exe file does not exist: ", "-S:{source}", "-D:{install}")]
    public void StopsBeforeTouchingTheFolders(string logged, params string[] args)
    {
        string source = UpdateRun.NewFolder(), install = UpdateRun.NewFolder();
        File.WriteAllText(Path.Combine(source, "a.dll"), "new");
        File.WriteAllText(Path.Combine(install, "a.dll"), "old");
        // {missing} becomes a sibling path of the source folder that is never created.
        args = args.Select(a => a.Replace("{source}", source).Replace("{install}", install).Replace("{missing}", source + "-missing")).ToArray();

        string[] captions = null;
        var log = UpdateRun.LogOf(() => captions = UpdateRun.Main(args).ToArray());

        Assert.Equal(new[] { "Operation terminated", "Critical - Manual Action Required" }, captions);
        Assert.Contains(log, l => l.Contains(logged));
        // Each folder must still hold only its own a.dll with its own text, so nothing was copied,
        // moved or archived.
        Assert.Equal(new[] { Path.Combine(source, "a.dll") }, Directory.GetFileSystemEntries(source));
        Assert.Equal(new[] { Path.Combine(install, "a.dll") }, Directory.GetFileSystemEntries(install));
        Assert.Equal("old", File.ReadAllText(Path.Combine(install, "a.dll")));
    }
}
