// STAND-IN: the Windows service control manager, which Mono lacks on Linux.
// Compiled into ProdocUpdate only when not building on Windows, where the real
// System.ServiceProcess is referenced instead. Its state is a folder named by the
// environment variable SERVICE_CONTROL_DIR: one file per installed service, named
// after it, holding its status (Running or Stopped). Unset or missing: no service.
using System.IO;
using System.Linq;
using System.Threading;

namespace System.ServiceProcess;

/// <summary>
/// The states of a service that ProdocUpdate waits for, numbered as in .NET.
/// </summary>
public enum ServiceControllerStatus
{
    Stopped = 1,
    Running = 4
}

/// <summary>
/// A service kept as a status file in the SERVICE_CONTROL_DIR folder.
/// </summary>
public class ServiceController : IDisposable
{
    /// <summary>
    /// Controls the service of that name.
    /// </summary>
    public ServiceController(string name)
    {
        ServiceName = name;
    }

    /// <summary>
    /// The name of the service.
    /// </summary>
    public string ServiceName { get; }

    private static string Folder => Environment.GetEnvironmentVariable("SERVICE_CONTROL_DIR") ?? string.Empty;

    /// <summary>
    /// The installed services: one per file in the folder.
    /// </summary>
    public static ServiceController[] GetServices() =>
        Directory.Exists(Folder)
            ? Directory.GetFiles(Folder).Select(f => new ServiceController(Path.GetFileName(f))).ToArray()
            : new ServiceController[0];

    /// <summary>
    /// The status in the service's file; throws when the service is not installed.
    /// </summary>
    public ServiceControllerStatus Status
    {
        get
        {
            if (!GetServices().Any(s => s.ServiceName == ServiceName))
            {
                throw new InvalidOperationException($"Service {ServiceName} was not found on computer '.'.");
            }
            return (ServiceControllerStatus)Enum.Parse(typeof(ServiceControllerStatus), File.ReadAllText(Path.Combine(Folder, ServiceName)).Trim());
        }
    }

    /// <summary>
    /// Stops the service.
    /// </summary>
    public void Stop() => SetStatus(ServiceControllerStatus.Stopped);

    /// <summary>
    /// Starts the service.
    /// </summary>
    public void Start() => SetStatus(ServiceControllerStatus.Running);

    /// <summary>
    /// Start and Stop set the status at once here; on Windows they only send a request, and the
    /// service reaches the state later, which is why callers wait on WaitForStatus.
    /// </summary>
    private void SetStatus(ServiceControllerStatus status)
    {
        _ = Status;
        File.WriteAllText(Path.Combine(Folder, ServiceName), status.ToString());
    }

    /// <summary>
    /// Returns once the service has the status; throws when the time is up first.
    /// </summary>
    public void WaitForStatus(ServiceControllerStatus desiredStatus, TimeSpan timeout)
    {
        var deadline = DateTime.UtcNow + timeout;
        while (Status != desiredStatus)
        {
            if (DateTime.UtcNow >= deadline)
            {
                throw new TimeoutException($"Service {ServiceName} did not reach {desiredStatus} in time.");
            }
            Thread.Sleep(250);
        }
    }

    /// <summary>
    /// Nothing to release: the state is in the folder.
    /// </summary>
    public void Dispose()
    {
    }
}
