/*
 * Exercises SettingsFileService with a null logger and a real mapper built from
 * SettingsFileProfile: parsing, version checks, conversion of a 1.0 file to 1.1 and schema
 * validation. It also tests how ProjectSettingsValidator checks .NET paths against a scan target.
 * The aiproj samples are read from a data folder relative to the working directory.
 */
using System;
using System.IO;
using System.Threading.Tasks;
using AI.Common.PathUtils;
using AI.Domain.ScanSettings.Enums;
using AI.Domain.SettingsFile;
using AI.ScanAgent.Common.Exceptions;
using AI.ScanAgent.Common.Helpers;
using AI.ScanAgent.Common.Services;
using AutoMapper;
using Messages.DataContracts.PmTaint;
using Microsoft.Extensions.Logging.Abstractions;
using Xunit;

namespace AI.ScanAgent.Common.Tests
{
    public class SettingsFileServiceTests
    {
        private readonly SettingsFileService _service = new SettingsFileService(
            NullLogger<SettingsFileService>.Instance,
            new MapperConfiguration(c => c.AddProfile<SettingsFileProfile>()).CreateMapper());

        [Fact]
        public async Task PreviousFileIsConvertedValidatedAndMapped()
        {
            var jSettings = _service.ParseJson(File.ReadAllText(Path.Combine("data", "sample-1.0.aiproj")));

            Assert.False(_service.IsCurrentVersion(jSettings));
            // A 1.0 file gives false rather than throwing, so it is converted, and the converted
            // text is validated against the current schema before mapping.
            var converted = _service.ConvertToCurrentVersion(jSettings);
            await _service.ValidateSettingsFileAsync(converted.ToString());

            var settings = converted.ToObject<AiprojSettingsFile>();
            Assert.Equal("1.1", settings.Version);
            Assert.Equal("Sample", settings.ProjectName);
            Assert.Equal(ProgrammingLanguage.CSharp, settings.Common.ProgrammingLanguage);
            Assert.Equal(DotNetProjectType.Solution, settings.DotNet.ProjectType);
            Assert.Equal("./app.sln", settings.DotNet.SolutionFile);
        }

        [Fact]
        public async Task CurrentFileIsValid()
        {
            var json = File.ReadAllText(Path.Combine("data", "sample-1.1.aiproj"));

            Assert.True(_service.IsCurrentVersion(_service.ParseJson(json)));
            await _service.ValidateSettingsFileAsync(json);
        }

        [Theory]
        [InlineData("0.9")]
        [InlineData("1.2")]
        [InlineData("1.1.0")]
        public void VersionOutOfRangeIsRejected(string version)
        {
            // 0.9 is below the range, 1.2 above it, and 1.1.0 has an extra part; IsCurrentVersion
            // throws for each instead of returning false.
            var jSettings = _service.ParseJson("{\"Version\":\"" + version + "\"}");

            Assert.Throws<InvalidProjectSettingsVersionException>(() => _service.IsCurrentVersion(jSettings));
        }

        [Theory]
        [InlineData("{\"Version\":")]
        [InlineData("{\"Version\":\"1.1\",\"ProjectName\":\"P\",\"Common\":{\"ProgrammingLanguage\":1}}")]
        [InlineData("{\"Version\":\"1.1\",\"ProjectName\":\"P\"}")]
        public async Task BadJsonOrSchemaErrorIsInvalidSettings(string json)
        {
            // Both steps share one lambda, so the test passes whichever of them throws: broken
            // JSON and a schema failure surface as the same InvalidSettingsException.
            await Assert.ThrowsAsync<InvalidSettingsException>(async () =>
            {
                _service.ParseJson(json);
                await _service.ValidateSettingsFileAsync(json);
            });
        }

        [Theory]
        [InlineData(DotNetProjectType.Solution, "app.sln", null, true)]
        [InlineData(DotNetProjectType.Solution, "other.sln", null, false)]
        [InlineData(DotNetProjectType.Solution, "/abs/app.sln", null, false)]
        [InlineData(DotNetProjectType.WebSite, null, "./web", true)]
        [InlineData(DotNetProjectType.WebSite, null, "missing", false)]
        public void DotNetPathsAreCheckedAgainstScanTarget(DotNetProjectType type, string solution, string webSite, bool valid)
        {
            var target = Directory.CreateTempSubdirectory().FullName;
            File.WriteAllText(Path.Combine(target, "app.sln"), string.Empty);
            Directory.CreateDirectory(Path.Combine(target, "web"));
            // Common = { ... } without new sets a property on the Common object already there, so
            // it relies on AiprojSettingsFile creating that object itself.
            var settings = new AiprojSettingsFile
            {
                Common = { ProgrammingLanguage = ProgrammingLanguage.CSharp },
                DotNet = new DotNetSettings { ProjectType = type, SolutionFile = solution, WebSiteFolder = webSite },
            };

            // Record.Exception gives null when the check passes, so a valid case is exactly one
            // that throws nothing.
            var error = Record.Exception(() => ProjectSettingsValidator.ValidateDependentSettingsForScanTarget(settings, target.AsPath()));

            // app.sln and ./web exist under the target and pass; other.sln, /abs/app.sln and
            // missing do not exist there and fail.
            Assert.Equal(valid, error == null);
            // Any failure must be InvalidSettingsException, not some other error.
            Assert.True(valid || error is InvalidSettingsException);
        }
    }
}
