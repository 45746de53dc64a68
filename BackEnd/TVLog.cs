/*
 * Exposes a Windows event log as a SQL Server CLR table-valued function: InitMethod opens the
 * named log on the local machine as an enumerator, SQL Server steps through it with MoveNext and
 * Current, and FillRow turns each entry into a row.
 */
using System;
using System.Data.Sql;
using System.Data.SqlTypes;
using Microsoft.SqlServer.Server;
using System.Collections;
using System.Diagnostics;

public class TVLog : IEnumerator, IDisposable
{
    EventLog m_ev;
    EventLogEntryCollection m_evc;
    int m_iRow = -1;
    int m_iLimit;

    public TVLog(String LogName)
    {
        m_ev = new EventLog(LogName, Environment.MachineName);
        m_evc = m_ev.Entries;
        // An empty log gives a limit of -1, so the first MoveNext already returns false.
        m_iLimit = m_evc.Count - 1;
    }

    public bool MoveNext()
    {
        // Compares before incrementing: with 3 entries the limit is 2, so calls return true for
        // rows 0, 1 and 2, then false.
        return (m_iLimit > m_iRow++);
    }

    public object Current
    {
        get
        {
            // Any exception from the lookup, such as reading at row -1 before MoveNext, yields
            // null.
            try
            {
                //Return EventLogEntry
                return (m_evc[m_iRow]);
            }
            catch (Exception)
            {
                //Error object
                return null;
            }
        }
    }

    public void Reset()
    {
        m_iRow = -1;
    }

    public void Dispose()
    {
        m_ev.Dispose();
    }

    [SqlFunction(FillRowMethodName = "FillRow")]
    public static IEnumerator InitMethod(String LogName)
    {
        return (new TVLog(LogName));
    }


    public static void FillRow(Object obj, out SqlDateTime Time, out SqlString Message,
                                   out SqlString Category, out SqlInt32 InstanceID)
    {
        EventLogEntry el = (EventLogEntry)obj;
        Time = el.TimeGenerated;

        //Message will be truncated to 1000 characters
        if (el.Message.Length > 1000)
        {
            Message = el.Message.Substring(0, 1000);
        }
        else
        {
            Message = el.Message;
        }
        Category = el.Category;
        InstanceID = (SqlInt32)el.InstanceId;
        return;
    }
}
