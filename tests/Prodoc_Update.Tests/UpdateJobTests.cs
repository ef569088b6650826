/*
 * Runs the whole update against new temp source and install folders and checks the archive, the
 * copied files, the version file, a failed run on a locked file, and ProdocEDI service handling.
 * The constructor gives each test fresh folders: the install holds ProdocAdmin.exe, an old a.dll
 * and a sub folder; the source holds the exe, new files, Prodoc.config and a nested runtimes tree.
 * The archive folder is named after the exe's ProductVersion, with dashes for dots.
 */
using System;
using System.Diagnostics;
using System.IO;
using Xunit;

namespace ProdocStart.Tests;

public class UpdateJobTests
{
    /// <summary>
    /// The test assembly's own exe serves as ProdocAdmin.exe, so the expected archive name and
    /// version line come from its ProductVersion.
    /// </summary>
    private static readonly string BuiltExe = typeof(FrmSplash).Assembly.Location;

    private readonly string _source = UpdateRun.NewFolder(), _install = UpdateRun.NewFolder();

    public UpdateJobTests()
    {
        File.Copy(BuiltExe, Path.Combine(_install, "ProdocAdmin.exe"));
        File.WriteAllText(Path.Combine(_install, "a.dll"), "old");
        Directory.CreateDirectory(Path.Combine(_install, "sub"));
        File.WriteAllText(Path.Combine(_install, "sub", "s.txt"), "kept");
        File.Copy(BuiltExe, Path.Combine(_source, "ProdocAdmin.exe"));
        foreach (var name in new[] { "a.dll", "b.json", "Prodoc.config", "readme.txt" })
        {
            File.WriteAllText(Path.Combine(_source, name), "new");
        }
        Directory.CreateDirectory(Path.Combine(_source, "runtimes", "linux-x64", "native"));
        File.WriteAllText(Path.Combine(_source, "runtimes", "linux-x64", "native", "lib.so"), "native");
    }

    private string[] Update() => UpdateRun.Main("-S:" + _source, "-D:" + _install).ToArray();

    [Fact]
    public void UpdateArchivesTheInstallAndCopiesTheNewFiles()
    {
        // Unset, the service folder lists no services; only the first caption is checked here.
        Environment.SetEnvironmentVariable("SERVICE_CONTROL_DIR", null);
        var version = FileVersionInfo.GetVersionInfo(BuiltExe).ProductVersion;
        var archive = Path.Combine(_install, "_archive", version.Replace(".", "-"));

        Assert.Equal("Update Complete", Update()[0]);

        Assert.Equal("new", File.ReadAllText(Path.Combine(_install, "a.dll")));
        Assert.Equal("new", File.ReadAllText(Path.Combine(_install, "b.json")));
        Assert.Equal("native", File.ReadAllText(Path.Combine(_install, "runtimes", "linux-x64", "native", "lib.so")));
        Assert.Equal("old", File.ReadAllText(Path.Combine(archive, "a.dll")));
        Assert.Equal("kept", File.ReadAllText(Path.Combine(archive, "sub", "s.txt")));
        Assert.True(File.Exists(Path.Combine(archive, "ProdocAdmin.exe")));
        // Every source entry, the nested runtimes tree included, has left the source folder.
        Assert.Empty(Directory.GetFileSystemEntries(_source));
        var versionFile = File.ReadAllLines(Path.Combine(_install, "ProdocVersion.txt"));
        Assert.Equal(version, versionFile[0]);
        Assert.Contains("a.dll", versionFile);
        Assert.Contains("b.json", versionFile);
        // The version file starts with the version, then names the copied files, with
        // Prodoc.config listed exactly once.
        Assert.Single(versionFile, "Prodoc.config");
    }

    [Fact]
    public void UpdateFailsWhenAFileCanBeNeitherReplacedNorRenamed()
    {
        Environment.SetEnvironmentVariable("SERVICE_CONTROL_DIR", null);
        var version = FileVersionInfo.GetVersionInfo(BuiltExe).ProductVersion.Replace(".", "-");
        // Takes the name that a.dll would be renamed to, a plus the dashed version, so that way
        // out is blocked as well.
        File.WriteAllText(Path.Combine(_install, "a" + version + ".dll"), "renamed before");

        // The handle, sharing only reads, stays open for the whole update run.
        using (new FileStream(Path.Combine(_install, "a.dll"), FileMode.Open, FileAccess.Read, FileShare.Read))
        {
            Assert.Equal("Operation terminated", Update()[0]);
        }

        // After the failure no version file exists and the source a.dll still holds its new text.
        Assert.False(File.Exists(Path.Combine(_install, "ProdocVersion.txt")));
        Assert.Equal("new", File.ReadAllText(Path.Combine(_source, "a.dll")));
    }

    [Theory]
    [InlineData(null)]
    [InlineData("Running")]
    [InlineData("Stopped")]
    public void ProdocEDIServiceRunsAfterTheUpdate(string status)
    {
        // Each case gets its own service folder; a null status leaves ProdocEDI uninstalled.
        var services = UpdateRun.NewFolder();
        Environment.SetEnvironmentVariable("SERVICE_CONTROL_DIR", services);
        var service = Path.Combine(services, "ProdocEDI");
        if (status != null)
        {
            File.WriteAllText(service, status);
        }

        string[] captions = null;
        var log = string.Join("\n", UpdateRun.LogOf(() => captions = Update()));

        if (status == null)
        {
            // Without the service the update still completes, but a second, critical box follows
            // and no status file is created.
            Assert.Equal(new[] { "Update Complete", "Critical - Manual Action Required" }, captions);
            Assert.False(File.Exists(service));
            return;
        }
        Assert.Equal(new[] { "Update Complete" }, captions);
        Assert.Equal("Running", File.ReadAllText(service));
        if (status == "Running")
        {
            // The log order shows the service stopped before archiving and started again only
            // after the copy.
            int stopped = log.IndexOf("Service ProdocEDI stopped successfully"), started = log.IndexOf("Service ProdocEDI started successfully");
            Assert.InRange(stopped, 0, log.IndexOf("archive current files"));
            Assert.True(started > log.IndexOf("copy new files from source to destination folder."));
        }
    }
}
