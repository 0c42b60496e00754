/*
 * Checks argument parsing: LoadAgent fills the static CommandParameters, and PrepareAgent and
 * PrepareAisa return ParserExitCodes values rather than ExitCode ones. The options are static, so
 * state from one call stays until the next, and the assembly-wide ban on parallel tests keeps
 * calls from overlapping.
 */
using AI.ScanAgent.Common;
using AI.ScanAgent.Common.BaseScanAgent;
using Xunit;

namespace AI.ScanAgent.Common.Tests
{
    public class CommandParametersTests
    {
        [Fact]
        public void LoadAgentFillsOptions()
        {
            var code = CommandParameters.LoadAgent(new[] { "--project-name", "P", "--create-project", "-u", "http://127.0.0.1:5000", "-t", "T" });

            Assert.Equal(ParserExitCodes.Ok, code);
            Assert.Equal("P", CommandParameters.ProjectName);
            Assert.True(CommandParameters.CreateProjectIfNotExist);
            Assert.Equal("T", CommandParameters.ServerConnectSettings.AccessToken);
        }

        [Theory]
        [InlineData(ParserExitCodes.HelpRequested, "--help")]
        [InlineData(ParserExitCodes.MissedOptionValue, "--project-name")]
        [InlineData(ParserExitCodes.InvalidArgument, "--bogus")]
        [InlineData(ParserExitCodes.InvalidArgument, "--project-id", "not-a-guid")]
        public void ParserErrorsReturnTheirCodes(int expected, params string[] args)
        {
            Assert.Equal(expected, ScanConsoleRunner.PrepareAgent(args));
        }

        [Fact]
        public void PrepareAisaNeedsServerAndToken()
        {
            // A project name without -u and -t counts as a missing option value.
            Assert.Equal(ParserExitCodes.MissedOptionValue, ScanConsoleRunner.PrepareAisa(new[] { "--project-name", "P" }));
        }
    }
}
