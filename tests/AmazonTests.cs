/*
 * Checks the Amazon routines against the stub catalog. Each item that SearchForActor yields goes
 * through FillRow into six SQL columns, and the tests compare the titles, one full row, and the
 * row from an empty Item. The tests also check the empty result of a null actor.
 */
using System;
using System.Collections;
using System.Data.SqlTypes;
using System.Globalization;
using System.Linq;
using System.Threading;
using AmazonWS.com.amazon.webservices;
using Xunit;

public class AmazonTests
{
    /// <summary>
    /// Builds one object row per item in FillRow's out-parameter order: date, title, list price,
    /// running time, used price and used stock. The tests index columns by this order, so title is
    /// column 1.
    /// </summary>
    static object[][] Rows(IEnumerable items)
    {
        return items.Cast<object>().Select(item =>
        {
            Amazon.FillRow(item, out SqlDateTime date, out SqlString title, out SqlMoney listPrice,
                out SqlInt32 runningTime, out SqlMoney usedPrice, out SqlInt32 usedStock);
            return new object[] { date, title, listPrice, runningTime, usedPrice, usedStock };
        }).ToArray();
    }

    [Fact]
    public void AnActorGivesJustThatActorsDvdsBySalesRank()
    {
        var titles = Rows(Amazon.SearchForActor("Harrison Ford")).Select(row => ((SqlString)row[1]).Value);
        Assert.Equal(new[] { "Witness", "Indiana Jones and the Last Crusade (Spec" }, titles);
    }

    [Fact]
    public void FillRowGivesTheColumnsOrNullWithoutAttributes()
    {
        CultureInfo culture = Thread.CurrentThread.CurrentCulture;
        // The expected date and money values are checked under en-US, and the finally block
        // restores the thread's culture so later tests are unaffected.
        Thread.CurrentThread.CurrentCulture = new CultureInfo("en-US");
        try
        {
            object[] row = Rows(Amazon.SearchForActor("Sean Connery")).Single();
            Assert.Equal(new object[] { new SqlDateTime(1989, 5, 24), new SqlString("Indiana Jones and the Last Crusade (Spec"),
                new SqlMoney(14.99m), new SqlInt32(127), new SqlMoney(6.50m), new SqlInt32(42) }, row);
            // An Item with no attributes and no offer summary must give a SQL null in every one of
            // the six columns rather than throw.
            Assert.All(Rows(new[] { new Item() }).Single(), column => Assert.True(((INullable)column).IsNull));
        }
        finally
        {
            Thread.CurrentThread.CurrentCulture = culture;
        }
    }

    [Fact]
    public void NullActorGivesNoRows()
    {
        Assert.Empty(Rows(Amazon.SearchForActor(SqlString.Null)));
    }
}
