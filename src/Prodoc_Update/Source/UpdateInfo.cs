using System.Collections.Generic;

namespace ProdocStart;

public class UpdateInfo
{
    /// <summary>
    /// The directory containing the installed ProdocAdmin and its supportive DLL files
    /// </summary>
    public string DestinationPath { get; set; } = string.Empty;

    /// <summary>
    /// The directory containing the new files to install
    /// </summary>
    public string SourceDirectoryPath { get; set; } = string.Empty;

    /// <summary>
    /// Installed product version with dots replaced by dashes. Used as the archive subfolder name
    /// and as the suffix for renamed locked files.
    /// </summary>
    public string CurrentInstalledVersion { get; set; } = string.Empty;

    /// <summary>
    /// The directory to store old files for backup
    /// </summary>
    public string BackupBasePath { get; internal set; }

    /// <summary>
    /// The archive folder versioned with current version,
    /// erasing out the existing versioned folder if needed.
    /// ..\Prodoc\_archive\[version]
    /// </summary>
    public string BackupVersionPath { get; internal set; }
    public string ApplicationExe {get; set; } = string.Empty;
    /// <summary>
    /// Holds full source paths, bare file names and one product version string. Only the file name
    /// of each is written to the version file.
    /// </summary>
    public List<string> NewVersions { get; set; } = new();
}
