public partial class StoredProcedures
{
 [Microsoft.SqlServer.Server.SqlProcedureAttribute]
 public static void DoDataAccess()
 {
 // Context connection reuses the calling session inside SQL Server instead of opening a new one.
 using (System.Data.SqlClient.SqlConnection conn = new System.Data.SqlClient.SqlConnection("context connection=true"))
 {
 using (System.Data.SqlClient.SqlCommand com = new System.Data.SqlClient.SqlCommand("select * from authors", conn))
 {
 conn.Open();
 // Sends the query's rows straight to the procedure's caller.
 Microsoft.SqlServer.Server.SqlContext.Pipe.ExecuteAndSend(com);
 }
 }
 }
}
