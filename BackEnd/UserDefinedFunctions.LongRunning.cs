/*
 * SQL CLR scalar functions that spin: one counts to int.MaxValue while yielding each pass, the
 * other never returns.
 */
using System.Data.SqlClient;
using System.Data.SqlTypes;
using Microsoft.SqlServer.Server;

public partial class UserDefinedFunctions
{
    [Microsoft.SqlServer.Server.SqlFunction]
    public static SqlInt32 Calculate()
    {
        int i = 0;
        while (i < int.MaxValue)
        {
            i++;
            // Sleep(0) gives up the rest of the time slice to other ready threads.
            System.Threading.Thread.Sleep(0);
        }
        // Always returns int.MaxValue, reached after 2,147,483,647 increments.
        return new SqlInt32(i);
    }

    [Microsoft.SqlServer.Server.SqlFunction]
    public static SqlInt32 Forever()
    {
        int i = 0;
        // The loop has no exit, so the caller never gets a result.
        while (true) { i++; }
    }
}
