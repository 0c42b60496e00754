/*
 * Option names of the command line, kept as constants so that parsing and messages use one
 * spelling. Most use the double-dash form; the single-dash ones include -nolocalize, -debug,
 * -console, -u and -t.
 */
namespace AI.ScanAgent.Common
{
    public static class CommandParametersConstants
    {
        public const string NoLocalizeParameterName = "-nolocalize";
        public const string NoClearCacheParameterName = "-noclearcache";
        public const string DebugParameterName = "-debug";
        public const string LogLevelParameterName = "--log-level";
        public const string ConsoleParameterName = "-console";
        public const string ProjectNameParameterName = "--project-name";
        public const string FullScanParameterName = "--full-scan";
        /// <summary>
        /// The two path options differ: ScanConsoleRunner passes PoliticsPath to scans and
        /// PolicySettingsPath to policy updates.
        /// </summary>
        public const string PoliticsPathParameterName = "--politics-path";
        public const string ProjectSettingsFileParameterName = "--project-settings-file";
        public const string PolicySettingsFileParameterName = "--policy-settings-file";
        public const string ReportsFolderParameterName = "--reports-folder";
        /// <summary>
        /// Takes a comma-separated list of formats, which ScanConsoleRunner.ValidateReportSettings
        /// splits on commas and checks.
        /// </summary>
        public const string ReportsParameterName = "--reports";
        public const string StatusName = "--status";
        public const string ReportTypeParameterName = "--report-type";
        public const string SaveReportsOnServerParameterName = "--save-reports-on-server";
        public const string SyncParameterName = "--sync";
        public const string ScanTargetParameterName = "--scan-target";
        public const string CreateProjectIfNotExistParameterName = "--create-project";
        public const string RestoreSourcesParameterName = "--restore-sources";
        public const string ProjectIdParameterName = "--project-id";
        public const string ScanResultIdParameterName = "--scan-result-id";
        public const string NoWaitParameterName = "--no-wait";
        public const string ListScanResultsName = "--list-results";
        public const string CompareScanResultsName = "--compare-scans";
        public const string ShortScanResultId = "--s1";
        public const string OtherShortScanResultId = "--s2";
        public const string RunnedByService = "--service";
        public const string SettingsExportFile = "--settings-export-file";
        public const string ScanOff = "--scan-off";
        public const string Version = "--ver";
        /// <summary>
        /// The two single-letter options here use one dash.
        /// </summary>
        public const string ServerUri = "-u";
        public const string AccessToken = "-t";
        public const string DownloadDependenciesPython = "--ddpython";
    }
}
