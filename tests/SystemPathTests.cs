/*
 * Pins path rules: every leading ./ is stripped, trailing slashes are trimmed and then one is
 * restored, and a leading slash makes a path rooted while a bare name does not.
 */
using AI.Common.PathUtils;
using Xunit;

namespace AI.ScanAgent.Common.Tests
{
    public class SystemPathTests
    {
        [Fact]
        public void PathRulesUsedByUpdatePathsAndValidator()
        {
            Assert.Equal("a/b.sln", "././a/b.sln".AsPath().TrimStartCurrentDirectoryNotation().ToString());
            Assert.Equal("/x/", "/x//".AsPath().TrimTrailingSlashes().EnsureTrailingSlash().ToString());
            Assert.True("/x".AsPath().IsRooted());
            Assert.False("x".AsPath().IsRooted());
        }
    }
}
