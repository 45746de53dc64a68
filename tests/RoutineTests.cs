using System.Globalization;
using System.Threading;
using Xunit;

public class RoutineTests
{
    [Fact]
    public void ForeverIsStillRunningAfterAWait()
    {
        var forever = new Thread(() => UserDefinedFunctions.Forever()) { IsBackground = true };
        forever.Start();
        Assert.False(forever.Join(500));
    }

    [Fact]
    public void ResourceManagerFindsTheAssemblysResources()
    {
        Assert.NotNull(SoapHeaderLibrary.Properties.Resources.ResourceManager.GetResourceSet(CultureInfo.InvariantCulture, true, false));
    }
}
