using DllShare;
using Xunit;

public class DllShareTests
{
    [Fact]
    public void ObjectToFloatGivesZeroForNoNumber()
    {
        Assert.Equal(0f, CFunction.ObjectToFloat("abc"));
        Assert.Equal(0f, CFunction.ObjectToFloat(""));
        Assert.Equal(-45f, CFunction.ObjectToFloat("-45"));
    }
}
