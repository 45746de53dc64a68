/*
 * Runs UserDefinedFunctions routines and the generated resource manager outside SQL Server. GetWS
 * answers through the stock price stub, the move examples work on files under /temp, and Forever
 * runs on a background thread.
 */
using System.Data.SqlTypes;
using System.Globalization;
using System.IO;
using System.Threading;
using Xunit;

public class RoutineTests
{
    [Fact]
    public void GetWSReturnsAListedPrice()
    {
        Assert.Equal(27.35m, UserDefinedFunctions.GetWS("MSFT"));
    }

    [Fact]
    public void GetWSOfNullThrows()
    {
        Assert.Throws<SqlNullValueException>(() => UserDefinedFunctions.GetWS(SqlString.Null));
    }

    [Fact]
    public void MoveFileExample2MovesTheFile()
    {
        Directory.CreateDirectory("/temp");
        File.WriteAllText("/temp/test.txt", "moved");
        // File.Delete does nothing when the file is absent, so this only clears a new.txt left by
        // an earlier run before the move is checked.
        File.Delete("/temp/new.txt");
        Assert.Equal("Hello", UserDefinedFunctions.MoveFileExample2().Value);
        Assert.Equal("moved", File.ReadAllText("/temp/new.txt"));
        Assert.False(File.Exists("/temp/test.txt"));
        // Puts test.txt back so that MoveFileExample has a file to move.
        File.Move("/temp/new.txt", "/temp/test.txt");
        // No caller has a Windows identity here, as with a SQL Server login.
        Assert.Equal("Hello", UserDefinedFunctions.MoveFileExample().Value);
        Assert.True(File.Exists("/temp/new.txt"));
    }

    [Fact]
    public void ForeverIsStillRunningAfterAWait()
    {
        var forever = new Thread(() => UserDefinedFunctions.Forever()) { IsBackground = true };
        forever.Start();
        // Join returning false after 500 ms means the thread is still running, and IsBackground
        // keeps that thread from holding the test process open.
        Assert.False(forever.Join(500));
    }

    [Fact]
    public void ResourceManagerFindsTheAssemblysResources()
    {
        Assert.NotNull(SoapHeaderLibrary.Properties.Resources.ResourceManager.GetResourceSet(CultureInfo.InvariantCulture, true, false));
    }
}
