// Stand-in for SQL Server, the host of the CLR routines, which can't run here. It plays the part of
// CREATE FUNCTION/PROCEDURE ... EXTERNAL NAME and no more: usage is SqlHost <class> <method> [argument ...];
// it binds that static method of the back end assembly, converts each argument to its parameter's type
// (the word NULL gives SQL NULL), calls it, and prints a scalar's value or, for a table-valued function,
// one line per row through its FillRow method, then disposes the rows. What a routine throws ends the run
// with its error.
using System;
using System.Collections;
using System.Data.SqlTypes;
using System.Linq;
using System.Reflection;
using System.Runtime.ExceptionServices;
using Microsoft.SqlServer.Server;

static class SqlHost
{
    static void Main(string[] args)
    {
        Type type = typeof(Amazon).Assembly.GetType(args[0], true);
        MethodInfo method = type.GetMethod(args[1], BindingFlags.Public | BindingFlags.Static);
        object[] arguments = method.GetParameters().Select((p, i) => Convert(args[i + 2], p.ParameterType)).ToArray();
        object result = Call(method, arguments);
        SqlFunctionAttribute function = method.GetCustomAttribute<SqlFunctionAttribute>();
        if (function != null && function.FillRowMethodName != null)
        {
            MethodInfo fillRow = type.GetMethod(function.FillRowMethodName);
            IEnumerator rows = result as IEnumerator ?? ((IEnumerable)result).GetEnumerator();
            while (rows.MoveNext())
            {
                object[] columns = new object[fillRow.GetParameters().Length];
                columns[0] = rows.Current;
                Call(fillRow, columns);
                Console.WriteLine(string.Join("\t", columns.Skip(1)));
            }
            (rows as IDisposable)?.Dispose();
        }
        else if (method.ReturnType != typeof(void))
            Console.WriteLine(result);
    }

    static object Convert(string argument, Type type)
    {
        bool isNull = argument == "NULL";
        if (type == typeof(SqlString))
            return isNull ? SqlString.Null : new SqlString(argument);
        return isNull ? null : argument;
    }

    static object Call(MethodInfo method, object[] arguments)
    {
        try
        {
            return method.Invoke(null, arguments);
        }
        catch (TargetInvocationException e)
        {
            ExceptionDispatchInfo.Capture(e.InnerException).Throw();
            throw;
        }
    }
}
