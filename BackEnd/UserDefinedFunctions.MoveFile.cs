using System;
using System.Data.SqlClient;
using System.Data.SqlTypes;
using Microsoft.SqlServer.Server;
using System.Runtime.InteropServices;
using System.Security.Principal;

public partial class UserDefinedFunctions
{
    /// <summary>
    /// Binds the Unicode MoveFileW export; SetLastError keeps the Win32 error code readable after a
    /// false return.
    /// </summary>
    [DllImport("KERNEL32.DLL",
                EntryPoint = "MoveFileW",
                SetLastError = true,
                CharSet = CharSet.Unicode,
                ExactSpelling = true,
                CallingConvention = CallingConvention.StdCall)]
    public static extern Boolean MoveFile(String src, String dst);

    [Microsoft.SqlServer.Server.SqlFunction(DataAccess = DataAccessKind.Read)]
    public static SqlString MoveFileExample()
    {
        WindowsIdentity wi = SqlContext.WindowsIdentity;
        // The rename runs under the calling user's Windows identity, so access checks use that
        // user's rights until Undo; a SQL Server login has none, and the server's own account renames.
        WindowsImpersonationContext wic = wi?.Impersonate();
        MoveFile(@"c:\temp\test.txt", @"c:\temp\new.txt");
        wic?.Undo();
        // Returns the same text whether or not the rename succeeded.
        return new SqlString("Hello");
    }

    [Microsoft.SqlServer.Server.SqlFunction]
    [System.STAThread()]
    public static SqlString MoveFileExample2()
    {
        // No impersonation here, so the server's own account performs the rename.
        MoveFile(@"c:\temp\test.txt", @"c:\temp\new.txt");
        return new SqlString("Hello");
    }
};
