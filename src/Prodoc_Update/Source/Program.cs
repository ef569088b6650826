/*
 * Applies an update by copying new program files from a source folder into an install folder that
 * must already contain ProdocAdmin.exe. Main checks the arguments and folders, backs up the
 * install folder into a folder named after the installed version, and stops the ProdocEDI Windows
 * service if it is present. It then copies the new files and empties the source folder. Finally it
 * writes a version list and tries to start the service again. The helpers share state through the
 * static _updateInfo and _splashForm fields, so Main must set both before it calls them.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.ServiceProcess;
using System.Threading;
using System.Windows.Forms;

namespace ProdocStart;

/// <summary>
/// Applies an application update from a source folder to the install folder.
/// </summary>
internal static class Program
{
    /// <summary>
    /// Stays null until every argument and folder check passes, so code in the finally block
    /// reaches it only through the null-conditional operator.
    /// </summary>
    private static FrmSplash _splashForm;

    /// <summary>
    /// Built from the command line and then filled in step by step by Main; every helper below
    /// reads its paths from here.
    /// </summary>
    private static UpdateInfo _updateInfo;

    private static readonly string _contactErrorMessage = "Please contact Prodoc Support";
    /// <summary>
    /// Usage: ProdocUpdate.exe -S:&lt;SourcePath&gt; -D:&lt;DestinationPath&gt;
    /// </summary>
    /// <param name="args"></param>
    [STAThread]
    private static void Main(string[] args)
    {
        // Set to true only when StopService returns without throwing. That can happen even if the
        // service was not running, because StopService then does nothing.
        bool serviceWasStopped = false;
        // True only on the four early validation returns; it sends the finally block to the
        // failure message and skips any service restart.
        bool shouldExit = false;
        try
        {
            Application.SetCompatibleTextRenderingDefault(false);
            Logger.Logging = true;
            Logger.log(String.Format("Update launched: {0}", DateTime.Now));
            if (args.Length == 0)
            {
                shouldExit = true;
                Logger.log("Update arguments are missing. Use -S:<SourcePath> -D:<DestinationPath>");
                MessageBox.Show("Update arguments are missing.", "Operation terminated", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                return;
            }
            // A missing -S: or -D: argument leaves that path as an empty string, and
            // Directory.Exists returns false for it, so the checks below end the run.
            _updateInfo = GetUpdateInfoFromArgs(args);
            // make sure Source Folder exists
            if (!Directory.Exists(_updateInfo.SourceDirectoryPath))
            {
                shouldExit = true;
                Logger.log("Update Source folder does not exist: " + _updateInfo.SourceDirectoryPath);
                MessageBox.Show("Update folder does not exist.", "Operation terminated", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                return;
            }
            // make sure that a destination folder has been specified
            if (!Directory.Exists(_updateInfo.DestinationPath))
            {
                shouldExit = true;
                Logger.log("Application Destination folder does not exist: " + _updateInfo.DestinationPath);
                MessageBox.Show("Application folder does not exist.", "Operation terminated", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                return;
            }
            // is ProdocAdmin.exe present in the destination directory?
            _updateInfo.ApplicationExe = Path.Combine(_updateInfo.DestinationPath, "ProdocAdmin.exe");
            if (!File.Exists(_updateInfo.ApplicationExe))
            {
                shouldExit = true;
                Logger.log("Application ProdocAdmin.exe file does not exist: " + _updateInfo.ApplicationExe);
                MessageBox.Show("Application file does not exist.", "Operation terminated", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                return;
            }
            _splashForm = new("Installing New Version");
            _splashForm.Show(_splashForm.Owner);
            // The bar's maximum is the number of top-level files in the source folder plus five,
            // to leave room for the extra PerformStep calls here and in ProcessExtraFiles; for
            // example, 10 files give a maximum of 15.
            _splashForm.progressBar1.Maximum = Directory.GetFiles(_updateInfo.SourceDirectoryPath).Length + 5;
            _splashForm.progressBar1.PerformStep();
            // get version of existing Prodoc Admin from file version
            _updateInfo.CurrentInstalledVersion = FileVersionInfo.GetVersionInfo(_updateInfo.ApplicationExe).ProductVersion.Replace(".", "-");
            // the archive folder which will contain all files before the update is applied
            _updateInfo.BackupBasePath = Path.Combine(_updateInfo.DestinationPath ?? throw new InvalidOperationException(), "_archive");
            if (!Directory.Exists(_updateInfo.BackupBasePath))
            {
                Directory.CreateDirectory(_updateInfo.BackupBasePath);
            }
            // archive folder versioned with current version, erasing the existing versioned folder if needed
            _updateInfo.BackupVersionPath = Path.Combine(_updateInfo.BackupBasePath, _updateInfo.CurrentInstalledVersion);
            if (Directory.Exists(_updateInfo.BackupVersionPath))
            {
                Directory.Delete(_updateInfo.BackupVersionPath, true);
            }
            Directory.CreateDirectory(_updateInfo.BackupVersionPath);
            // stop the service if it exists
            bool serviceExists = ServiceExists();
            // This check uses the default name ProdocEDI. A failure to stop is shown as a warning
            // and the update goes on, leaving serviceWasStopped false.
            if (serviceExists)
            {
                _splashForm.UpdateStatus("Stopping Service");
                try
                {
                    StopService("ProdocEDI");
                    serviceWasStopped = true;
                    // Wait a bit for file locks to release
                    Thread.Sleep(1000);
                    Logger.log("Service stopped successfully, waiting for file locks to release");
                }
                catch (Exception ex)
                {
                    Logger.log("Failed to stop service: " + ex.Message, true);
                    MessageBox.Show($"Could not stop the ProdocEDI service.\n\n" +
                        $"The update will continue, but you may need to manually stop the service if file errors occur.\n\n" +
                        $"Error: {ex.Message}",
                        "Service Warning",
                        MessageBoxButtons.OK,
                        MessageBoxIcon.Warning);
                }
            }
            else
            {
                Logger.log("Service cannot be found in this machine.");
            }
            // copy current application files to archive folder
            Logger.log("archive current files ");
            // The backup folder lies inside the install folder, so every folder path containing
            // "_archive" is skipped; this stops the backup tree from being copied into itself.
            CopyFilesRecursively(_updateInfo.DestinationPath, _updateInfo.BackupVersionPath, "_archive");
            // Records the new ProdocAdmin product version string, which has no path separators, so
            // it passes through Path.GetFileName unchanged when the version file is written.
            if (File.Exists(Path.Combine(_updateInfo.SourceDirectoryPath, "ProdocAdmin.exe")))
            {
                _updateInfo.NewVersions.Add(FileVersionInfo.GetVersionInfo(Path.Combine(_updateInfo.SourceDirectoryPath, "ProdocAdmin.exe")).ProductVersion);
            }
            // copy new files from source to destination
            Logger.log("copy new files from source to destination folder.");
            // Returns the full source paths of the top-level files it copied; ProcessExtraFiles
            // later adds bare names to this same list.
            var newFilesWithPath = ProcessTempFolder();
            // delete source folder files and folders, clean up
            Logger.log("delete temp files.");
            // Deletes every file under the source folder, then every top-level subfolder
            // recursively, so the steps after this one see an empty source tree.
            foreach (var fi in Directory.GetFiles(_updateInfo.SourceDirectoryPath, "*.*", SearchOption.AllDirectories)) { File.Delete(fi); }
            Logger.log("delete folders");
            foreach (var di in Directory.GetDirectories(_updateInfo.SourceDirectoryPath, "*.*", SearchOption.TopDirectoryOnly)) { Directory.Delete(di, true); }
            // tag extra files as new versions and move leftover files to the archive folder
            ProcessExtraFiles(newFilesWithPath);
            ArchiveProdocFiles();
            // The version file written next holds one line per NewVersions entry, reduced to its
            // file name; entries "C:\src\A.dll" and "ProdocUpdate.exe" give "A.dll", newline,
            // "ProdocUpdate.exe", newline.
            _splashForm.UpdateStatus("Finished copying files");
            //write to the version file
            File.WriteAllText(Path.Combine(_updateInfo.DestinationPath, "ProdocVersion.txt"),
            _updateInfo.NewVersions.Aggregate("", (x, y) => x + Path.GetFileName(y) + Environment.NewLine));
            _splashForm.UpdateStatus("Update Complete");
            MessageBox.Show("Update has completed successfully and will now close.", "Update Complete", MessageBoxButtons.OK, MessageBoxIcon.Information);
        }
        catch (Exception exception)
        {
            // Any exception after validation lands here. Because shouldExit stays false, the
            // finally block still tries to restart the service.
            Logger.log("Update failed: " + exception.Message, true);
            MessageBox.Show($"{exception.Message}.\n\n{_contactErrorMessage}", "Operation terminated", MessageBoxButtons.OK, MessageBoxIcon.Information);
        }
        finally
        {
            // Runs after every path through the try block, including the early returns and the
            // exception handler.
            if (shouldExit)
            {
                Logger.log("An error occurred during the update process. Update did not complete successfully.");
                MessageBox.Show($"UPDATE DID NOT COMPLETE SUCCESSFULLY!\n\nPlease check the log::{Logger.LogFilesPath}.\n\n{_contactErrorMessage}", "Critical - Manual Action Required", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
            else
            {
               //ALWAYS START SERVICE IF IT EXISTS
            bool serviceExists = ServiceExists("ProdocEDI");
            // There are three cases: the service was stopped by this run, the service exists but
            // was not stopped (for example because stopping failed), or no service is installed.
            // The first two cases both call StartService, which only acts on a service whose
            // status is Stopped.
            if (serviceWasStopped)
            {
                    //STARTING THE SERVICE
                    try
                    {
                        _splashForm?.UpdateStatus("Restarting Service");
                        StartService("ProdocEDI");
                        Logger.log("Service restarted successfully");

                    }
                    catch (Exception ex)
                    {
                        Logger.log("CRITICAL: Failed to restart service: " + ex.Message, true);
                        MessageBox.Show($"UPDATE COMPLETED but service failed to restart!\n\n" +
                            $"Please manually start the 'ProdocEDI' service.\n\n" +
                            $"Error: {ex.Message}",
                            "Critical - Manual Action Required",
                            MessageBoxButtons.OK,
                            MessageBoxIcon.Error);
                    }
                }

            else if (serviceExists)
            {
                    try
                    {
                        _splashForm?.UpdateStatus("Restarting Service");
                        StartService("ProdocEDI");
                        Logger.log("Service restarted successfully");
                    }
                    catch (Exception ex)
                    {


                        Logger.log("CRITICAL: Failed to restart service: " + ex.Message, true);
                        MessageBox.Show($"UPDATE COMPLETED but service failed to restart!\n\n" +
                            $"Please manually start the 'ProdocEDI' service.\n\n" +
                            $"Error: {ex.Message}",
                            "Critical - Manual Action Required",
                            MessageBoxButtons.OK,
                            MessageBoxIcon.Error);
                    }
                }
            else
                {
                    // This case is reached only when no service named ProdocEDI was found at this
                    // point.
                    Logger.log("Failed to start. Service was not stopped and service is not available.");
                    MessageBox.Show($"UPDATE COMPLETED but service is not installed.!\n\n" +
                            $"Please manually start the 'ProdocEDI' service.",
                            "Critical - Manual Action Required",
                            MessageBoxButtons.OK,
                            MessageBoxIcon.Error);
                }
            }
            Logger.log("Exit Prodoc Update.");
            Application.Exit();
        }
    }

    /// <summary>
    /// Copies each named file from the source folder into the install folder, trying the names in
    /// order. File.Copy is called without overwrite, so a file that already exists in the install
    /// folder raises an exception; the catch logs that file's path and skips any names left in the
    /// loop.
    /// </summary>
    private static void ArchiveProdocFiles()
    {
        var ArchiveFileNames = new[] { "ProdocVersion.txt", "Prodoc.config", "prodoc.config" };
        var filePath = string.Empty;
        try
        {
            foreach (string file in ArchiveFileNames)
            {
                filePath = Path.Combine(_updateInfo.SourceDirectoryPath, file);
                if (File.Exists(filePath))
                {
                    File.Copy(filePath, Path.Combine(_updateInfo.DestinationPath, file));
                }
            }
        }
        catch
        {
            Logger.log("Failed to copy " + filePath, true);
        }
    }

    /// <summary>
    /// Adds three fixed file names to NewVersions, unless an entry with the same file name is
    /// already there, and appends them to the caller's list. It then moves any other top-level
    /// program files left in the source folder into the versioned backup folder. Setup installers
    /// named in moveToSoftwareNames are left where they are. Name comparisons use plain string
    /// equality, so they are case-sensitive.
    /// </summary>
    private static void ProcessExtraFiles(List<string> newFilesWithPath)
    {
        // files that are tagged as new versions
        var copyToDestinationNames = new[] { "ProdocUpdate.exe", "ProdocQuery.mdb", "Prodoc.config" };
        // setup files that are left where they are
        var moveToSoftwareNames = new[]
        {
            "aspnetcore-runtime-8.0.4-win-x64.exe",
            "windowsdesktop-runtime-8.0.4-win-x64.exe",
            "AccessDatabaseEngine_X64.exe",
            "AccessDatabaseEngine_X64.exe",
            "CR13SP33MSI64_0-80007712.msi",
            "Prodoc III Setup.exe",
            "Prodoc Server Source.msi"
        };

        // Moves the progress bar one PerformStep for each of the three names; these steps are part
        // of the five extra set aside in Main.
        foreach (string file in copyToDestinationNames)
        {
            _splashForm.progressBar1.PerformStep();
            if (!_updateInfo.NewVersions.Select(Path.GetFileName).Contains(file))
            {
                _updateInfo.NewVersions.Add(file);
            }
            newFilesWithPath.Add(file);
        }

        // This uses the same filter set as ProcessTempFolder, so the check below leaves out the
        // files that were just installed.
        var leftoverFiles = GetFiles(_updateInfo.SourceDirectoryPath, "*.exe|*.dll|*.config|*.json", SearchOption.TopDirectoryOnly);
        foreach (string file in leftoverFiles)
        {
            // Compares file names only; newFilesWithPath holds both full paths and bare names, and
            // Path.GetFileName reduces both to the same form.
            if (!newFilesWithPath.Select(Path.GetFileName).Contains(Path.GetFileName(file)) &&
                !moveToSoftwareNames.Select(Path.GetFileName).Contains(Path.GetFileName(file)))
            {
                string fileToCopyTo = Path.Combine(_updateInfo.BackupVersionPath, Path.GetFileName(file) ?? throw new InvalidOperationException());
                try
                {
                    // A failed move is silently ignored, and that file stays in the source folder.
                    File.Move(file, fileToCopyTo);
                }
                catch
                {
                }
            }
        }
    }

    /// <summary>
    /// Asks the user, in a loop, for a folder until targetFile exists there. It returns the full
    /// path of the file, or an empty string if the user answers No or cancels the file dialog.
    /// targetFile must have an extension, because the extension is used with its leading dot
    /// removed to build the dialog filter.
    /// </summary>
    private static string LocateDirectoryWithFile(string targetFile, string initialDirectoryName)
    {
        var fileNotFoundDlgTriggers = 0;
        string currentDirectoryName = initialDirectoryName;
        while (!File.Exists(Path.Combine(currentDirectoryName, targetFile)))
        {
            // The first prompt omits the word "still"; every later prompt includes it.
            string still = fileNotFoundDlgTriggers++ > 0 ? "still" : String.Empty;
            var fileNotFoundMessage = targetFile + " is " + still + " not found in\n\n" + currentDirectoryName + ".\n\n Would you like to select the Prodoc install folder which contains " + targetFile + "?";
            string targetFileExtension = Path.GetExtension(targetFile);
            DialogResult fileNotFoundDlgResponse = MessageBox.Show(fileNotFoundMessage,
                "File was not found", MessageBoxButtons.YesNo, MessageBoxIcon.Question);
            if (fileNotFoundDlgResponse == DialogResult.No)
            {
                MessageBox.Show("Update operation was canceled by user", "Operation canceled", MessageBoxButtons.OK, MessageBoxIcon.Information);
                return string.Empty;
            }
            using OpenFileDialog openFileDlg = new();
            openFileDlg.Title = "Select a folder with " + targetFile + " inside";
            openFileDlg.InitialDirectory = currentDirectoryName;
            openFileDlg.FileName = targetFile;
            // For "ProdocAdmin.exe" this gives the filter "EXE files|ProdocAdmin.exe", so only
            // that exact file name can be picked.
            openFileDlg.Filter = targetFileExtension.Substring(1).ToUpper() + " files|" + targetFile;
            DialogResult openFileDlgResult = openFileDlg.ShowDialog();
            if (openFileDlgResult == DialogResult.OK)
            {
                // The folder of the picked file becomes the next folder to check, and the while
                // condition then checks that folder again.
                currentDirectoryName = Path.GetDirectoryName(openFileDlg.FileName);
            }
            else
            {
                return string.Empty;
            }
        }
        return Path.Combine(currentDirectoryName, targetFile);
    }

    /// <summary>
    /// Copies the source tree into targetPath and overwrites existing files. If exclude is not
    /// empty, it skips every subfolder whose full path contains that text; files directly in
    /// sourcePath are always copied. The source folder must exist, or Directory.GetDirectories
    /// throws.
    /// </summary>
    public static void CopyFilesRecursively(string sourcePath, string targetPath, string exclude = "")
    {
        // This query is lazy and runs again in the second loop. Without the exclude filter,
        // folders created by the first loop inside the source tree would be picked up again.
        var subFolders = Directory.GetDirectories(sourcePath, "*", SearchOption.AllDirectories).Where(w => exclude.Length == 0 || !w.Contains(exclude));

        //Now Create all of the directories
        foreach (var subFolder in subFolders)
        {
            // Target paths come from replacing the sourcePath text; for example, C:\P\bin copied
            // to C:\P\_archive\1-0 gives C:\P\_archive\1-0\bin.
            string targetFolder = subFolder.Replace(sourcePath, targetPath);
            if (!Directory.Exists(targetFolder))
            {
                Directory.CreateDirectory(targetFolder);
            }
        }

        //Copy top directory files
        foreach (var file in Directory.GetFiles(sourcePath, "*.*", SearchOption.TopDirectoryOnly))
        {
            File.Copy(file, file.Replace(sourcePath, targetPath), true);
        }

        //Copy all files
        foreach (var subFolder in subFolders)
        {
            // Subfolders whose files match the exclude text are skipped here too, because this
            // loop uses the same filtered query.
            foreach (var file in Directory.GetFiles(subFolder, "*.*", SearchOption.TopDirectoryOnly))
            {
                File.Copy(file, file.Replace(sourcePath, targetPath), true);
            }
        }
    }

    /// <summary>
    /// Copies the runtimes subfolder and then each top-level .exe, .dll, .config and .json file
    /// into the install folder, moving the progress bar one step per file. It adds each source path
    /// to NewVersions and returns the file list.
    /// </summary>
    private static List<string> ProcessTempFolder()
    {
        List<string> newFilesWithPath = GetFiles(_updateInfo.SourceDirectoryPath, "*.exe|*.dll|*.config|*.json", SearchOption.TopDirectoryOnly);

        // The source folder must contain a runtimes subfolder, because CopyFilesRecursively throws
        // if its source folder is missing, and that exception reaches the handler in Main.
        CopyFilesRecursively(Path.Combine(_updateInfo.SourceDirectoryPath, "runtimes"), Path.Combine(_updateInfo.DestinationPath, "runtimes"));

        foreach (var file in newFilesWithPath)
        {
            // every new file overwrites the existing file in the install folder;
            // a locked file is renamed with the installed version first
            _splashForm.UpdateStatus("Updating file " + file);
            _splashForm.progressBar1.PerformStep();

            string destinationPath = Path.Combine(_updateInfo.DestinationPath, Path.GetFileName(file) ?? throw new InvalidOperationException());
            try
            {
                File.Copy(file, destinationPath, true);
            }
            catch
            {
                // If overwriting fails, the existing file is renamed with the dashed installed
                // version added before its extension, so Foo.dll under version 8-1-0-2 becomes
                // Foo8-1-0-2.dll. The copy is then tried again; a failure at this point propagates
                // to Main.
                string archiveFileName = Path.GetFileNameWithoutExtension(destinationPath) + _updateInfo.CurrentInstalledVersion + Path.GetExtension(destinationPath);
                string archiveFilePath = Path.Combine(_updateInfo.DestinationPath, archiveFileName);
                File.Move(destinationPath, archiveFilePath);
                File.Copy(file, destinationPath, true);
            }
            _updateInfo.NewVersions.Add(file);
        }
        return newFilesWithPath;
    }

    /// <summary>
    /// Reads -D: and -S: arguments in any letter case. A later duplicate overwrites an earlier one,
    /// and other arguments are ignored.
    /// </summary>
    private static UpdateInfo GetUpdateInfoFromArgs(string[] args)
    {
        UpdateInfo updateInfo = new();
        foreach (string arg in args)
        {
            if (arg.StartsWith("-D:", StringComparison.InvariantCultureIgnoreCase))
            {
                updateInfo.DestinationPath = arg.Substring(3);
            }
            else if (arg.StartsWith("-S:", StringComparison.InvariantCultureIgnoreCase))
            {
                updateInfo.SourceDirectoryPath = arg.Substring(3);
            }
        }
        return updateInfo;
    }

    /// <summary>
    /// Runs one Directory.GetFiles search for each '|'-separated pattern and joins the results. It
    /// drops any path that contains "runtimes" anywhere, matched case-sensitively.
    /// </summary>
    private static List<string> GetFiles(string sourceFolder, string filters, SearchOption searchOption) =>
        filters.Split('|')
            .SelectMany(filter => Directory.GetFiles(sourceFolder, filter, searchOption))
            .Where(w => !w.Contains("runtimes"))
            .ToList();

    /// <summary>
    /// Runs ProdocEDIService.exe from the install folder with a hidden window and waits for it to
    /// exit. The arguments are user, password and action, joined by single spaces without quotes,
    /// so a value that contains a space becomes separate arguments.
    /// </summary>
    private static void InstallOrUninstallService(string which, string userId, string password)
    {
        string arguments = userId + " " + password + " " + which;
        Process process = new()
        {
            StartInfo =
            {
                WindowStyle = ProcessWindowStyle.Hidden,
                FileName = Path.Combine(_updateInfo.DestinationPath, "ProdocEDIService.exe"),
                UseShellExecute = true
            }
        };
        process.StartInfo.Arguments = arguments;
        process.Start();
        process.WaitForExit();
    }

    /// <summary>
    /// An empty name defaults to ProdocEDI. The method returns true if any installed service has
    /// exactly that service name, compared case-sensitively.
    /// </summary>
    static bool ServiceExists(string serviceName = "")
    {
        if (serviceName.Length == 0)
        {
            serviceName = "ProdocEDI";
        }
        ServiceController[] ctl = null;
        try
        {
            ctl = ServiceController.GetServices();
            var service = ctl.FirstOrDefault(s => s.ServiceName == serviceName);
            return service != null;
        }
        finally
        {
            // Every controller returned by GetServices is disposed, including when the lookup
            // returns early or throws.
            if (ctl != null)
            {
                foreach (var controller in ctl)
                {
                    controller.Dispose();
                }
            }
        }
    }

    /// <summary>
    /// Stops the ProdocEDI service before updating files.
    /// </summary>
    private static void StopService(string serviceName)
    {
        try
        {
            using ServiceController service = new(serviceName);
            // Only a Running service is asked to stop; a service in any other status, such as a
            // pending state, is left alone and no error is raised.
            if (service.Status == ServiceControllerStatus.Running)
            {
                service.Stop();
                // WaitForStatus throws if Stopped is not reached within 30 seconds; the catch logs
                // that exception and rethrows it to Main.
                service.WaitForStatus(ServiceControllerStatus.Stopped, TimeSpan.FromSeconds(30));
                Logger.log($"Service {serviceName} stopped successfully");
            }
        }
        catch (Exception ex)
        {
            Logger.log($"Failed to stop service {serviceName}: {ex.Message}", true);
            throw;
        }
    }

    /// <summary>
    /// Starts the ProdocEDI service after updating files.
    /// </summary>
    private static void StartService(string serviceName)
    {
        try
        {
            using ServiceController service = new(serviceName);
            // Mirrors StopService: only a Stopped service is started, the method waits up to 30
            // seconds for it to reach Running, and any failure is logged and rethrown to the
            // caller in Main.
            if (service.Status == ServiceControllerStatus.Stopped)
            {
                service.Start();
                service.WaitForStatus(ServiceControllerStatus.Running, TimeSpan.FromSeconds(30));
                Logger.log($"Service {serviceName} started successfully");
            }
        }
        catch (Exception ex)
        {
            Logger.log($"Failed to start service {serviceName}: {ex.Message}", true);
            throw;
        }
    }
}
