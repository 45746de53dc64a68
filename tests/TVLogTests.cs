/*
 * Writes two entries to a throwaway event log and reads them back through TVLog's InitMethod
 * enumerator and FillRow. The test checks each row's time, message, category and event ID, and
 * that a 1500-character message comes back as its first 1000 characters.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Data.SqlTypes;
using System.Diagnostics;
using System.IO;
using Xunit;

public class TVLogTests
{
    [Fact]
    public void EntriesComeBackAsRowsWithMessagesCutTo1000()
    {
        // Setting MONO_EVENTLOG_TYPE to local and a path makes Mono keep the event log as files in
        // a new temporary folder, so the log starts empty.
        Environment.SetEnvironmentVariable("MONO_EVENTLOG_TYPE", "local:" + Path.Combine(Path.GetTempPath(), Path.GetRandomFileName()));
        EventLog.CreateEventSource("TVLogTest", "TVLogTestLog");
        // Starting the window a second early leaves room for an entry time stored more coarsely
        // than DateTime.Now.
        DateTime before = DateTime.Now.AddSeconds(-1);
        EventLog.WriteEntry("TVLogTest", "started", EventLogEntryType.Information, 42, 3);
        EventLog.WriteEntry("TVLogTest", new string('x', 1500), EventLogEntryType.Warning, 43, 4);

        var rows = new List<object[]>();
        IEnumerator log = TVLog.InitMethod("TVLogTestLog");
        while (log.MoveNext())
        {
            TVLog.FillRow(log.Current, out SqlDateTime time, out SqlString message, out SqlString category, out SqlInt32 id);
            rows.Add(new object[] { time.Value, message.Value, category.Value, id.Value });
        }

        Assert.Equal(2, rows.Count);
        Assert.InRange((DateTime)rows[0][0], before, DateTime.Now);
        Assert.Equal("started", rows[0][1]);
        // The category number 3 written above must come back as the text (3).
        Assert.Equal("(3)", rows[0][2]);
        Assert.Equal(42, rows[0][3]);
        Assert.Equal(new string('x', 1000), rows[1][1]);
        Assert.Equal(43, rows[1][3]);
    }
}
