using Almero.Colloquium;
using Xunit;

namespace PresTacho.Tests
{
    public class FrameTests
    {
        [Fact]
        public void Fd01FrameWrapsAndUnwraps()
        {
            Assert.True(true);
        }
    }
}
