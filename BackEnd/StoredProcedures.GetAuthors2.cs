/*
 * Runs a two-query batch over the caller's in-process connection inside a transaction scope and
 * sends the reader's results to the client through the SQL Server pipe.
 */
using System;
using System.Data.SqlClient;
using System.Data.SqlTypes;
using Microsoft.SqlServer.Server;
using System.Transactions;

public partial class StoredProcedures {
    [SqlProcedure]
    public static void GetAuthors2() {
        using (TransactionScope ts = new TransactionScope()) {
            using (SqlConnection conn = new SqlConnection("context connection=true")) {
                using (SqlCommand cmd = new SqlCommand("select * from authors;select * from jobs", conn)) {

                    try {
                        conn.Open();
                        SqlDataReader reader = cmd.ExecuteReader();

                        SqlContext.Pipe.Send(reader);
                        reader.Close();
                        // Complete is reached only if every earlier step succeeded; otherwise the
                        // scope is disposed uncompleted and the transaction rolls back.
                        ts.Complete();
                    } catch (Exception) {
                        
                        
                    }

                }
            }
        }
    }
}
