/*
 * Turns console commands into calls on a flow processor that subclasses build through CreateAsync.
 * Each public run method builds the processor on the thread pool, awaits it, then forwards its
 * arguments and returns the processor's integer result. Scan commands use the overload that takes
 * target, policy and report options, while the policy, info, listing and export commands use the
 * parameterless one. InitReportTemplateAsync checks a requested report template through the
 * subclass lookup and keeps it in SelectedReportTemplate, and subclasses decide how scan progress
 * messages are shown.
 */
using System;
using System.Threading.Tasks;
using AI.Common.PathUtils;
using AI.Domain.Report;
using AI.Localization;
using AI.ScanAgent.Common.Interfaces;
using Microsoft.Extensions.Logging;

namespace AI.ScanAgent.Common.BaseScanAgent
{
    public abstract class BaseScanProcessor
    {
        protected BaseScanProcessor(ILocalization localization)
        {
            _localization = localization;
        }

        protected readonly ILocalization _localization;

        /// <summary>
        /// Stays null until InitReportTemplateAsync finds a template.
        /// </summary>
        protected AI.Domain.Report.ReportTemplate SelectedReportTemplate;

        public async Task<int> RunAsync(SystemPath scanTarget, SystemPath politicsPath, string projectName, SystemPath reportsFolder, string reports, bool saveReportsOnServer,
            bool createProjectIfNotExist)
        {
            // The inner await yields the flow processor built by Task.Run, and the outer await
            // waits for the scan run by project name, so the returned code is the processor's own
            // result.
            return await (await Task.Run(() => CreateAsync( scanTarget, politicsPath, reportsFolder, reports, saveReportsOnServer))).RunByProjectNameAsync(projectName, createProjectIfNotExist, false);
        }

        public abstract Task<IFlowProcessor> CreateAsync();

        public abstract Task<IFlowProcessor> CreateAsync(
            SystemPath scanTarget,
            SystemPath politicsPath,
            SystemPath reportsFolder = default,
            string reports = null,
            bool saveReportsOnServer = false);

        public async Task<bool> InitReportTemplateAsync()
        {
            // When neither a reports folder nor report names were requested, there is no template
            // to look up, so the check passes at once.
            if (CommandParameters.ReportsFolder.IsEmpty() && string.IsNullOrWhiteSpace(CommandParameters.Reports))
            {
                return true;
            }

            var selectedReportTemplate = await GetSelectedReportTemplateAsync();
            // A null lookup result means the requested template does not exist. The method returns
            // false without touching SelectedReportTemplate, so any earlier value is left in
            // place.
            if (selectedReportTemplate == null)
            {
                Console.WriteLine("Invalid --report-type value. The report template is not found");
                return false;
            }

            SelectedReportTemplate = selectedReportTemplate;

            return true;
        }

        public async Task<int> RunByExistsScanResultAsync(
            SystemPath scanTarget,
            SystemPath politicsPath,
            Guid projectId,
            Guid scanResultId,
            SystemPath reportsFolder,
            string reports,
            bool saveReportsOnServer)
        {
            // Same two-step await as RunAsync, but it reuses an existing scan result identified by
            // the project and scan result IDs.
            return await (await Task.Run(() => CreateAsync(scanTarget, politicsPath, reportsFolder, reports, saveReportsOnServer))).RunByScanResultAsync(projectId, scanResultId);
        }

        public abstract void ScanProgressLogAction(string message, LogLevel messageLogLevel);

        protected abstract Task<ReportTemplate> GetSelectedReportTemplateAsync();

        public async Task<int> UpdatePolicyAsync(
            string projectName,
            SystemPath policyFilePath)
        {
            // These commands need no scan target or report options, so they build the processor
            // with the parameterless CreateAsync.
            return await (await Task.Run(CreateAsync)).UpdatePolicyAsync( projectName, policyFilePath);
        }

        public async Task<int> GetScanInfoAsync(
            Guid projectID,
            Guid scanResultID)
        {
            return await (await Task.Run(CreateAsync)).GetScanInfoAsync(projectID, scanResultID);
        }

        public async Task<int> RunListScansAsync(string projectName)
        {
            return await (await Task.Run(CreateAsync)).RunListScansAsync(projectName);
        }

        public async Task<int> RunExportProjectSettingsAsync(string projectName, SystemPath fileName)
        {
            return await (await Task.Run(CreateAsync)).RunExportProjectSettingsAsync(projectName, fileName);
        }

        public abstract Task<int> RunWithSettingsFileAsync(
            SystemPath scanTarget,
            SystemPath politicsPath,
            SystemPath projectSettingsPath,
            SystemPath reportsFolder,
            string reports,
            bool saveReportsOnServer);
    }
}
