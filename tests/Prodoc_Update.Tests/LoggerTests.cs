/*
 * Checks Logger's file output: the Logging switch, forced lines, the timestamp format and the dash
 * line for an empty forced message, then that EventLog writes both a log line and an Application
 * event entry.
 */
using System;
using System.Diagnostics;
using System.Linq;
using Xunit;

namespace ProdocStart.Tests;

public class LoggerTests
{
    [Fact]
    public void LogWritesOnlyWhenOnOrForced()
    {
        string quiet = Guid.NewGuid().ToString(), forced = Guid.NewGuid().ToString();
        Logger.Logging = false;
        var log = UpdateRun.LogOf(() =>
        {
            Logger.log(quiet);
            Logger.log(forced, true);
            // An empty forced message is written as a line of 80 dashes.
            Logger.log("", true);
        });
        Logger.Logging = true;

        Assert.Equal(2, log.Length);
        Assert.Matches(@"^\d\d/\d\d \d\d:\d\d:\d\d\.\d{3}> " + forced + "$", log[0]);
        Assert.EndsWith("> " + new string('-', 80), log[1]);
    }

    [Fact]
    public void EventLogWritesTheLogAndAnErrorEntry()
    {
        // Points the Mono event log at a new local folder, so the Application log holds only the
        // entry written here.
        Environment.SetEnvironmentVariable("MONO_EVENTLOG_TYPE", "local:" + UpdateRun.NewFolder());
        string message = Guid.NewGuid().ToString();

        var log = UpdateRun.LogOf(() => Logger.EventLog(message, 4242));

        Assert.EndsWith("> " + message, log.Single());
        using var eventLog = new EventLog("Application");
        var entry = eventLog.Entries.Cast<EventLogEntry>().Single();
        Assert.Equal(message, entry.Message);
        Assert.Equal(EventLogEntryType.Error, entry.EntryType);
        Assert.Equal(4242, entry.InstanceId);
    }
}
