/*
 * Runs the agent's Program.Main end to end against an in-process StandInServer, which
 * StandInServerFixture starts once for the class on a free loopback port. Main swaps Console.Out
 * to capture what the agent prints, and Console.Out belongs to the whole process, so parallel
 * tests are disabled for the assembly. Agent puts the scan target, server URL and token before
 * each test's own arguments. All tests share one server, so a project one test makes stays visible
 * to the others.
 */
using System;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Text.RegularExpressions;
using System.Threading.Tasks;
using AI.ScanAgent;
using AI.Common.PathUtils;
using AI.Domain.SettingsFile;
using AI.ScanAgent.Common.Abstract;
using Microsoft.AspNetCore.Builder;
using Newtonsoft.Json;
using ScanServer;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace AI.ScanAgent.Common.Tests
{
    public sealed class StandInServerFixture : IAsyncLifetime
    {
        private WebApplication _app;

        public string Url { get; private set; }

        public string Token { get; private set; }

        public async Task InitializeAsync()
        {
            // Port 0 lets the OS pick a free loopback port; the listener is used only to learn
            // that number and is stopped so the server can bind it through --urls.
            var listener = new TcpListener(IPAddress.Loopback, 0);
            listener.Start();
            Url = $"http://127.0.0.1:{((IPEndPoint)listener.LocalEndpoint).Port}";
            listener.Stop();
            _app = StandInServer.Build(new[] { "--urls", Url });
            // Read from the built app's configuration, under the same AccessToken key that
            // StandInServer compares the Bearer header with.
            Token = _app.Configuration["AccessToken"];
            await _app.StartAsync();
        }

        public async Task DisposeAsync() => await _app.DisposeAsync();
    }

    public class AgentJobTests : IClassFixture<StandInServerFixture>
    {
        private readonly StandInServerFixture _server;
        /// <summary>
        /// xUnit creates a new instance for each test, so every test gets its own temporary scan
        /// target.
        /// </summary>
        private readonly string _target = Directory.CreateTempSubdirectory().FullName;

        public AgentJobTests(StandInServerFixture server)
        {
            _server = server;
            // An empty app.sln is enough for settings whose SolutionFile is ./app.sln to pass the
            // scan-target path check.
            File.WriteAllText(Path.Combine(_target, "app.sln"), string.Empty);
        }

        /// <summary>
        /// Console.Out is restored in finally, so a Main that throws does not leave later tests
        /// writing into this buffer; only stdout is captured.
        /// </summary>
        private static async Task<(int Code, string Output)> Main(params string[] args)
        {
            var original = Console.Out;
            var output = new StringWriter();
            Console.SetOut(output);
            try
            {
                return (await Program.Main(args), output.ToString());
            }
            finally
            {
                Console.SetOut(original);
            }
        }

        /// <summary>
        /// The defaults come first, so a test that passes -u or -t again relies on the later value
        /// taking effect, as FailuresEndInTheirExitCodes does.
        /// </summary>
        private Task<(int Code, string Output)> Agent(params string[] args) =>
            Main(new[] { "--scan-target", _target, "-u", _server.Url, "-t", _server.Token }.Concat(args).ToArray());

        private async Task<(string ProjectId, string ScanResultId)> StartScanAsync(string project)
        {
            var (_, output) = await Agent("--project-name", project, "--create-project", "--no-wait");
            // Both ids are taken from the agent's start message; the pattern accepts only
            // lowercase hex digits and dashes.
            var ids = Regex.Match(output, "project id ([0-9a-f-]+), scan result id ([0-9a-f-]+)");
            return (ids.Groups[1].Value, ids.Groups[2].Value);
        }

        [Fact]
        public async Task ScanByProjectNameCreatesProjectAndWaitsForCompletion()
        {
            var (code, output) = await Agent("--project-name", "ScanByName", "--create-project");

            Assert.Equal(0, code);
            // StandInServer moves a scan from Queued to Scanning to Completed over successive
            // status reads, so a waiting agent sees Completed only after repeated reads;
            // GetProgressStatus turns 100 into "finished!".
            Assert.Contains("In queue: started!", output);
            Assert.Contains("Completed: finished!", output);
        }

        [Fact]
        public async Task ScanWithPreviousSettingsFileSendsSettingsAndScans()
        {
            // sample-1.0 is the previous file version, which the settings tests show being
            // converted to 1.1 before use; no --create-project is passed here.
            var (code, output) = await Agent("--project-settings-file", Path.GetFullPath("data/sample-1.0.aiproj"));

            Assert.Equal(0, code);
            Assert.Contains("Completed: finished!", output);
        }

        [Fact]
        public async Task RerunOfScanResultStartsNewScan()
        {
            var (projectId, scanResultId) = await StartScanAsync("Rerun");

            var (code, output) = await Agent("--project-id", projectId, "--scan-result-id", scanResultId);

            Assert.Equal(0, code);
            // The rerun route gives the new scan a fresh id, so the old id must not appear in what
            // the agent prints.
            Assert.DoesNotContain(scanResultId, output);
            Assert.Contains("Completed: finished!", output);
        }

        [Fact]
        public async Task StatusPrintsStageProgressAndIssueCounts()
        {
            var (projectId, scanResultId) = await StartScanAsync("Status");

            // StandInServer answers a status read with the stage before it advances it: this first
            // read sees Queued, and the second sees Scanning at 50.
            await Agent("--status", "--project-id", projectId, "--scan-result-id", scanResultId);
            var (code, output) = await Agent("--status", "--project-id", projectId, "--scan-result-id", scanResultId);

            Assert.Equal(0, code);
            Assert.Contains("Scanning: 50%", output);
            Assert.Contains("High: 0", output);
        }

        [Fact]
        public async Task PolicyUpdateSendsPolicyFile()
        {
            await StartScanAsync("Policy");
            var policy = Path.Combine(_target, "policy.json");
            File.WriteAllText(policy, "{\"Rules\":[]}");

            var (code, output) = await Agent("--project-name", "Policy", "--policy-settings-file", policy, "--scan-off");

            Assert.Equal(0, code);
            Assert.Contains("The policy of project Policy is updated", output);
            File.WriteAllText(policy, "not json");
            // StandInServer answers invalid JSON with 400, and the agent must end in 17 for it.
            Assert.Equal(17, (await Agent("--project-name", "Policy", "--policy-settings-file", policy, "--scan-off")).Code);
        }

        [Fact]
        public async Task ListPrintsScanResultsOfProject()
        {
            var (_, scanResultId) = await StartScanAsync("Listing");

            var (code, output) = await Agent("--project-name", "Listing", "--list-results");

            Assert.Equal(0, code);
            Assert.Contains(scanResultId, output);
        }

        [Fact]
        public async Task ExportWritesSettingsSentBefore()
        {
            var export = Path.Combine(_target, "export.aiproj");
            // --scan-off sends the 1.1 settings, whose project is Sample, without starting a scan.
            await Agent("--project-settings-file", Path.GetFullPath("data/sample-1.1.aiproj"), "--scan-off");

            var (code, _) = await Agent("--project-name", "Sample", "--settings-export-file", export);

            Assert.Equal(0, code);
            var settings = JsonConvert.DeserializeObject<AiprojSettingsFile>(File.ReadAllText(export));
            Assert.Equal("./app.sln", settings.DotNet.SolutionFile);
        }

        [Fact]
        public async Task ReportsAreRenderedWithSelectedTemplateIntoFolder()
        {
            var folder = Directory.CreateTempSubdirectory().FullName;

            var xml = await Agent("--project-name", "Reports", "--create-project", "--reports", "XML", "--reports-folder", folder);
            var html = await Agent("--project-name", "Reports", "--reports", "HTML", "--report-type", "OWASP Top 10", "--reports-folder", folder);

            Assert.Equal((0, 0), (xml.Code, html.Code));
            // Without --report-type the XML report carries the template named Scan result; each
            // format writes one file with its own extension, so Single finds it.
            Assert.Contains("Template=\"Scan result\"", File.ReadAllText(Directory.GetFiles(folder, "*.xml").Single()));
            Assert.Contains("<title>OWASP Top 10</title>", File.ReadAllText(Directory.GetFiles(folder, "*.html").Single()));
        }

        [Fact]
        public async Task VersionPrintsComponentVersions()
        {
            var (code, output) = await Main("--ver");

            Assert.Equal(0, code);
            Assert.Contains("AI.UX 1.0.0", output);
        }

        private sealed class FolderVersionProvider(SystemPath folder) : BaseVersionProvider(folder)
        {
            protected override string InstallerComponentName => "ApplicationInspector";

            protected override string ClientComponentName => "AI.UX";
        }

        [Fact]
        public void VersionsAreReadAgainAfterAMalformedFile()
        {
            var folder = Directory.CreateTempSubdirectory().FullName;
            var versionsFile = Path.Combine(folder, "versions.json");
            File.WriteAllText(versionsFile, "{bad");
            var provider = new FolderVersionProvider(SystemPathTools.AsPath(folder));

            // The malformed versions.json throws a Newtonsoft JsonException or a subtype; the
            // rewritten file must then be read again, which shows that the failed read is not
            // kept.
            Assert.ThrowsAny<JsonException>(() => provider.GetComponentVersions());
            File.WriteAllText(versionsFile, "{\"AI.UX\":\"1.0.0\"}");
            Assert.Equal("1.0.0", provider.ClientVersion?.Version);
        }

        [Fact]
        public async Task HelpPrintsOptions()
        {
            var (code, output) = await Main("--help");

            // Help ends in a parser code, not an ExitCode value, and the option list goes to
            // stdout.
            Assert.Equal(ParserExitCodes.HelpRequested, code);
            Assert.Contains("--project-settings-file", output);
        }

        [Theory]
        [InlineData(25, "-u", "not a uri")]
        [InlineData(29, "-t", "wrong-token")]
        [InlineData(4, "--project-name", "Unknown")]
        [InlineData(9, "--reports", "XML")]
        [InlineData(11, "--reports", "HTML")]
        [InlineData(11, "--reports", "XML,foo", "--reports-folder", ".")]
        [InlineData(11, "--report-type", "Unknown", "--reports-folder", ".")]
        [InlineData(8, "--project-settings-file", "missing.aiproj")]
        [InlineData(36, "--project-settings-file", "data/bad-version.aiproj")]
        public async Task FailuresEndInTheirExitCodes(int expected, params string[] args)
        {
            // Each case runs after the default arguments; "Unknown" comes without
            // --create-project, and --reports without --reports-folder gives 9 for XML but 11 for
            // HTML.
            var (code, output) = await Agent(args);

            Assert.Equal(expected, code);
            Assert.Contains($"Exitcode {expected}:", output);
        }
    }
}
