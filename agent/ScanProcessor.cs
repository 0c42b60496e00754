/*
 * The agent's scan processor: builds the HTTP flow processor from the server connection options,
 * shows progress through the logger, picks the report template and runs a scan from an .aiproj
 * settings file.
 */
using System.IO;
using System.Linq;
using System.Threading.Tasks;
using AI.Common.PathUtils;
using AI.Domain.Report;
using AI.Domain.SettingsFile;
using AI.Localization;
using AI.ScanAgent.Common;
using AI.ScanAgent.Common.BaseScanAgent;
using AI.ScanAgent.Common.Helpers;
using AI.ScanAgent.Common.Interfaces;
using AI.ScanAgent.Common.Services;
using AutoMapper;
using Microsoft.Extensions.Logging;

namespace AI.ScanAgent
{
    public sealed class ScanProcessor : BaseScanProcessor
    {
        public ScanProcessor(ILocalization localization, ILoggerFactory loggerFactory)
            : base(localization)
        {
            _loggerFactory = loggerFactory;
            _logger = loggerFactory.CreateLogger("Agent");
        }

        public override void ScanProgressLogAction(string message, LogLevel messageLogLevel)
        {
            _logger.Log(messageLogLevel, message);
        }

        public override Task<IFlowProcessor> CreateAsync()
        {
            return CreateAsync(default, default);
        }

        public override Task<IFlowProcessor> CreateAsync(
            SystemPath scanTarget,
            SystemPath politicsPath,
            SystemPath reportsFolder = default,
            string reports = null,
            bool saveReportsOnServer = false)
        {
            return Task.FromResult<IFlowProcessor>(new HttpFlowProcessor(CommandParameters.ServerConnectSettings, _localization, ScanProgressLogAction,
                scanTarget, politicsPath, reportsFolder, reports, saveReportsOnServer, SelectedReportTemplate, CommandParameters.NoWait));
        }

        protected override async Task<ReportTemplate> GetSelectedReportTemplateAsync()
        {
            var templates = await ((HttpFlowProcessor)await CreateAsync()).GetReportTemplatesAsync();
            return string.IsNullOrWhiteSpace(CommandParameters.UserReportName)
                ? templates.FirstOrDefault(t => t.IsDefault)
                : templates.FirstOrDefault(t => t.Name == CommandParameters.UserReportName);
        }

        public override async Task<int> RunWithSettingsFileAsync(
            SystemPath scanTarget,
            SystemPath politicsPath,
            SystemPath projectSettingsPath,
            SystemPath reportsFolder,
            string reports,
            bool saveReportsOnServer)
        {
            var service = new SettingsFileService(_loggerFactory.CreateLogger<SettingsFileService>(),
                new MapperConfiguration(c => c.AddProfile<SettingsFileProfile>()).CreateMapper());
            var json = await File.ReadAllTextAsync(projectSettingsPath.ToString());
            var jSettings = service.ParseJson(json);
            if (!service.IsCurrentVersion(jSettings))
            {
                jSettings = service.ConvertToCurrentVersion(jSettings);
                json = jSettings.ToString();
            }

            await service.ValidateSettingsFileAsync(json);
            var settings = jSettings.ToObject<AiprojSettingsFile>();
            ProjectSettingsValidator.ValidateDependentSettingsForScanTarget(settings, scanTarget);

            var flowProcessor = await CreateAsync(scanTarget, politicsPath, reportsFolder, reports, saveReportsOnServer);
            await flowProcessor.UpdateProjectSettingsAsync(settings);
            // With --scan-off the settings are only sent and no scan starts.
            return CommandParameters.ScanOff ? (int)ExitCode.Success : await flowProcessor.RunByProjectNameAsync(settings.ProjectName, true, true);
        }

        private readonly ILoggerFactory _loggerFactory;
        private readonly ILogger _logger;
    }
}
