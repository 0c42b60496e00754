/*
 * The parsed command line, kept as static state that ScanConsoleRunner reads and rewrites.
 * LoadAgent and LoadAisa parse the option names of CommandParametersConstants.
 */
using System;
using System.Collections.Generic;
using AI.Common.PathUtils;
using AI.ScanAgent.Common.Options;
using Microsoft.Extensions.Logging;
using C = AI.ScanAgent.Common.CommandParametersConstants;

namespace AI.ScanAgent.Common
{
    public static class CommandParameters
    {
        public static bool IsConsoleEnabled { get; set; }
        public static bool Version { get; set; }
        public static SystemPath ScanTarget { get; set; }
        public static SystemPath ProjectSettingsPath { get; set; }
        public static SystemPath ReportsFolder { get; set; }
        public static SystemPath PoliticsPath { get; set; }
        public static SystemPath PolicySettingsPath { get; set; }
        public static string Reports { get; set; }
        public static string UserReportName { get; set; }
        public static bool ReportTypeHasBeenSetByUser { get; set; }
        public static bool SaveReportsOnServer { get; set; }
        public static bool Status { get; set; }
        public static Guid? ProjectId { get; set; }
        public static Guid? ScanResultId { get; set; }
        public static string ProjectName { get; set; }
        public static bool ScanOff { get; set; }
        public static bool ListScanResults { get; set; }
        public static string SettingsExportFile { get; set; }
        public static bool CreateProjectIfNotExist { get; set; }
        public static bool RestoreSources { get; set; }
        public static bool NoWait { get; set; }
        public static LogLevel LogLevel { get; set; } = LogLevel.Information;
        public static ServerConnectSettings ServerConnectSettings { get; private set; } = new ServerConnectSettings();

        public static int LoadAgent(string[] args) => Load(args, false);

        /// <summary>
        /// The agent option set with -u and -t required.
        /// </summary>
        public static int LoadAisa(string[] args) => Load(args, true);

        private static int Load(string[] args, bool serverRequired)
        {
            Reset();
            for (var i = 0; i < args.Length; i++)
            {
                var name = args[i];
                if (name is "-h" or "--help" or "-?" or "/?")
                {
                    return ParserExitCodes.HelpRequested;
                }

                if (Flags.TryGetValue(name, out var flag))
                {
                    flag();
                    continue;
                }

                if (!Values.TryGetValue(name, out var setter))
                {
                    return ParserExitCodes.InvalidArgument;
                }

                if (i + 1 >= args.Length || args[i + 1].StartsWith("-"))
                {
                    return ParserExitCodes.MissedOptionValue;
                }

                if (!setter(args[++i]))
                {
                    return ParserExitCodes.InvalidArgument;
                }
            }

            if (serverRequired && (string.IsNullOrEmpty(ServerConnectSettings.EnterpriseApiUri) || string.IsNullOrEmpty(ServerConnectSettings.AccessToken)))
            {
                return ParserExitCodes.MissedOptionValue;
            }

            return ParserExitCodes.Ok;
        }

        private static void Reset()
        {
            IsConsoleEnabled = Version = ReportTypeHasBeenSetByUser = SaveReportsOnServer = Status = ScanOff = false;
            ListScanResults = CreateProjectIfNotExist = RestoreSources = NoWait = false;
            ScanTarget = ProjectSettingsPath = ReportsFolder = PoliticsPath = PolicySettingsPath = default;
            Reports = UserReportName = ProjectName = SettingsExportFile = null;
            ProjectId = ScanResultId = null;
            LogLevel = LogLevel.Information;
            ServerConnectSettings = new ServerConnectSettings();
        }

        private static bool SetGuid(string value, Action<Guid> set)
        {
            if (!Guid.TryParse(value, out var guid))
            {
                return false;
            }

            set(guid);
            return true;
        }

        private static bool Set(Action action)
        {
            action();
            return true;
        }

        private static readonly Dictionary<string, Action> Flags = new()
        {
            [C.NoLocalizeParameterName] = () => { },
            [C.NoClearCacheParameterName] = () => { },
            [C.DebugParameterName] = () => { },
            [C.ConsoleParameterName] = () => { },
            [C.FullScanParameterName] = () => { },
            [C.StatusName] = () => Status = true,
            [C.SaveReportsOnServerParameterName] = () => SaveReportsOnServer = true,
            [C.SyncParameterName] = () => { },
            [C.CreateProjectIfNotExistParameterName] = () => CreateProjectIfNotExist = true,
            [C.RestoreSourcesParameterName] = () => RestoreSources = true,
            [C.NoWaitParameterName] = () => NoWait = true,
            [C.ListScanResultsName] = () => ListScanResults = true,
            [C.CompareScanResultsName] = () => { },
            [C.RunnedByService] = () => { },
            [C.ScanOff] = () => ScanOff = true,
            [C.Version] = () => Version = true,
            [C.DownloadDependenciesPython] = () => { },
        };

        private static readonly Dictionary<string, Func<string, bool>> Values = new()
        {
            [C.LogLevelParameterName] = v => Enum.TryParse<LogLevel>(v, true, out var level) && Set(() => LogLevel = level),
            [C.ProjectNameParameterName] = v => Set(() => ProjectName = v),
            [C.PoliticsPathParameterName] = v => Set(() => PoliticsPath = v.AsPath()),
            [C.ProjectSettingsFileParameterName] = v => Set(() => ProjectSettingsPath = v.AsPath()),
            [C.PolicySettingsFileParameterName] = v => Set(() => PolicySettingsPath = v.AsPath()),
            [C.ReportsFolderParameterName] = v => Set(() => ReportsFolder = v.AsPath()),
            [C.ReportsParameterName] = v => Set(() => Reports = v),
            [C.ReportTypeParameterName] = v => Set(() => { UserReportName = v; ReportTypeHasBeenSetByUser = true; }),
            [C.ScanTargetParameterName] = v => Set(() => ScanTarget = v.AsPath()),
            [C.ProjectIdParameterName] = v => SetGuid(v, g => ProjectId = g),
            [C.ScanResultIdParameterName] = v => SetGuid(v, g => ScanResultId = g),
            [C.ShortScanResultId] = v => Guid.TryParse(v, out _),
            [C.OtherShortScanResultId] = v => Guid.TryParse(v, out _),
            [C.SettingsExportFile] = v => Set(() => SettingsExportFile = v),
            [C.ServerUri] = v => Set(() => ServerConnectSettings.EnterpriseApiUri = v),
            [C.AccessToken] = v => Set(() => ServerConnectSettings.AccessToken = v),
        };
    }
}
