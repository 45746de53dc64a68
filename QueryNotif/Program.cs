/*
 * Prints selected rows of the jobs table and prints them again each time SQL Server reports that
 * the result changed. Main starts the notification listener, FillRowset runs the query with a
 * dependency attached, and the change handler calls FillRowset again, until Enter stops the
 * listener.
 */
using System;
using System.Linq;
using System.Data.SqlClient;

namespace QueryNotif {
    class Program {
        static void Main(string[] args) {
            // Start must come before any command that carries a dependency is executed.
            SqlDependency.Start("server=.\\sqldev01;integrated security=sspi;database=pubs");
            FillRowset();
            Console.WriteLine("reading...");
            Console.ReadLine();
            SqlDependency.Stop("server=.\\sqldev01;integrated security=sspi;database=pubs");
        }

        static void FillRowset() {
            using(SqlConnection connection = new SqlConnection("server=.\\sqldev01;integrated security=sspi;database=pubs")) {
                using (SqlCommand cmd = new SqlCommand("select job_id, job_desc from dbo.jobs where job_id < 6", connection)) {
                    // The dependency must be bound before ExecuteReader runs. It fires only once,
                    // which is why MyOnChanged calls FillRowset again.
                    SqlDependency dep = new SqlDependency(cmd);
                    dep.OnChange += new OnChangeEventHandler(MyOnChanged);

                    connection.Open();
                    SqlDataReader reader = cmd.ExecuteReader();
                    while (reader.Read()) {
                        Console.WriteLine("{0} {1}", reader[0], reader[1]);
                    }

                    reader.Close();
                }
            }
        }

        static void MyOnChanged(object caller, SqlNotificationEventArgs e) {
            Console.WriteLine("hit my on changed");
            Console.WriteLine("Source " + e.Source);
            Console.WriteLine("Type " + e.Type);
            Console.WriteLine("Info " + e.Info);
            Console.WriteLine(caller.GetType());
            FillRowset();
        }
    }
}
