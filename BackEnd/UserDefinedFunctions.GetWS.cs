/*
 * Registers a SQL CLR scalar function that returns a stock price for a symbol, fetched through a
 * new Service on each call.
 */
using Microsoft.SqlServer.Server;
using System.Data.SqlTypes;

public partial class UserDefinedFunctions

{

/// <summary>
/// SQL Server types the result as decimal(9,2).
/// </summary>
[Microsoft.SqlServer.Server.SqlFunction]
[return:Microsoft.SqlServer.Server.SqlFacet(Precision=9,Scale=2)]

public static decimal GetWS(System.Data.SqlTypes.SqlString symbol)
{
  Service service = new Service();
  // A NULL argument makes symbol.Value throw SqlNullValueException.
  return service.GetStockPrice(symbol.Value);
}

}
