/*
 * Deletes the jobs row with job_id 3 from inside SQL Server, as a CLR stored procedure.
 */
using System.Data.SqlClient;
using System.Data.SqlTypes;
using Microsoft.SqlServer.Server;

public partial class StoredProcedures
{
    [Microsoft.SqlServer.Server.SqlProcedure]
    public static void ErrorProc5()
    {
        // The context connection reuses the calling session, so the delete joins the caller's
        // transaction.
        using (SqlConnection connection = new SqlConnection("context connection=true"))
        using (SqlCommand deleteOrders = new SqlCommand("delete jobs where job_id = 3", connection))
        {
            connection.Open();
            deleteOrders.ExecuteNonQuery();
        }
    }
}
