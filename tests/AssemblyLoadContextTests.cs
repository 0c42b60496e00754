/*
 * Loads AI.ScanAgent.Common.dll into a separate CustomAssemblyLoadContext and checks that its type
 * is not the one already loaded and that Newtonsoft.Json came in as a dependency. It then calls
 * GetProgressStatus by reflection (42 gives "42%", 100 gives "finished!") and unloads the context.
 */
using AI.ScanAgent.Common.UpdateHost.Helpers;
using Xunit;

namespace AI.ScanAgent.Common.Tests
{
    public class AssemblyLoadContextTests
    {
        [Fact]
        public void LoadsLibraryWithDependenciesAndInvokesStaticMethod()
        {
            var context = new CustomAssemblyLoadContext();

            var assembly = context.LoadFromCurrentExecutingFolder("AI.ScanAgent.Common.dll");
            var type = assembly.GetType("AI.ScanAgent.Common.BaseScanAgent.ScanConsoleHelper");

            Assert.NotSame(typeof(BaseScanAgent.ScanConsoleHelper), type);
            Assert.Contains(context.Assemblies, a => a.GetName().Name == "Newtonsoft.Json");
            Assert.Equal("42%", type.InvokeStatic<string>("GetProgressStatus", 42));
            Assert.Equal("finished!", type.InvokeStatic("GetProgressStatus", 100));
            context.CustomUnload();
        }
    }
}
