/*
 * Turns programming languages, scan progress states and issue severities into localization key
 * strings with switch expressions, keeping no state. Unmatched values fall back to the NONE
 * language key or to the literal Unknown. Only the language lookup is an extension method.
 */
using AI.Domain.Scan;
using AI.Domain.Issue;
using Messages.DataContracts.PmTaint;

namespace AI.ScanAgent.Common.Helpers
{
    public static class LocalizationHelper
    {
        /// <summary>
        /// Any language not listed, including a number cast to the enum with no named value, gets
        /// the NONE key.
        /// </summary>
        public static string GetLocalizationKey(this ProgrammingLanguage language)
        {
            return language switch
            {
                ProgrammingLanguage.DotNet => "GENERAL__TEXT__PROGRAMMING_LANGUAGE_DOT_NET",
                ProgrammingLanguage.Php => "GENERAL__TEXT__PROGRAMMING_LANGUAGE_PHP",
                ProgrammingLanguage.Java => "GENERAL__TEXT__PROGRAMMING_LANGUAGE_JAVA",
                ProgrammingLanguage.JavaScript => "GENERAL__TEXT__PROGRAMMING_LANGUAGE_JAVA_SCRIPT",
                ProgrammingLanguage.PlSql => "GENERAL__TEXT__PROGRAMMING_LANGUAGE_PL_SQL",
                ProgrammingLanguage.TSql => "GENERAL__TEXT__PROGRAMMING_LANGUAGE_T_SQL",
                ProgrammingLanguage.MySql => "GENERAL__TEXT__PROGRAMMING_LANGUAGE_MY_SQL",
                ProgrammingLanguage.C => "GENERAL__TEXT__PROGRAMMING_LANGUAGE_C",
                ProgrammingLanguage.CPlusPlus => "GENERAL__TEXT__PROGRAMMING_LANGUAGE_C_PLUS_PLUS",
                ProgrammingLanguage.ObjectiveC => "GENERAL__TEXT__PROGRAMMING_LANGUAGE_OBJECTIVE_C",
                ProgrammingLanguage.Swift => "GENERAL__TEXT__PROGRAMMING_LANGUAGE_SWIFT",
                ProgrammingLanguage.Python => "GENERAL__TEXT__PROGRAMMING_LANGUAGE_PYTHON",
                ProgrammingLanguage.CSharp => "GENERAL__TEXT__PROGRAMMING_LANGUAGE_CSHARP",
                ProgrammingLanguage.VisualBasic => "GENERAL__TEXT__PROGRAMMING_LANGUAGE_VB",
                ProgrammingLanguage.Golang => "GENERAL__TEXT__PROGRAMMING_LANGUAGE_GO",
                ProgrammingLanguage.Kotlin => "GENERAL__TEXT__PROGRAMMING_LANGUAGE_KOTLIN",
                _ => "GENERAL__TEXT__PROGRAMMING_LANGUAGE_NONE"
            };
        }

        /// <summary>
        /// Chooses by Stage first, then for some stages by SubStage, using exact, case-sensitive
        /// string equality. For example, Preparation with SubStage "Project Preparation" gives the
        /// PREPARATION key, while any other SubStage, null included, gives
        /// PROJECT_STRUCTURE_ANALYSIS. Initialization and Finalization split the same way on
        /// RestoreScanData and StoringResults. Scanning, the completed stages, Queued and Autocheck
        /// ignore SubStage. A null scanProgress throws NullReferenceException.
        /// </summary>
        public static string GetLocalizationKey(ScanProgress scanProgress)
        {
            // Inside RootPackagesPreprocessing, both dependency-download spellings share one key,
            // and unknown substages fall back to the generic PREPARATION key. Only the outer
            // discard arm yields null, which the coalescing operator turns into Unknown, so every
            // unlisted Stage value ends there.
            return scanProgress.Stage switch
            {
                Enums.Stage.Preparation => scanProgress.SubStage == "Project Preparation" ? "SCAN_RESULT_PROGRESS_STATE__TEXT__PREPARATION" : "SCAN_RESULT_PROGRESS_STATE__TEXT__PROJECT_STRUCTURE_ANALYSIS",
                Enums.Stage.Initialization => scanProgress.SubStage == "RestoreScanData" ? "SCAN_RESULT_PROGRESS_STATE__TEXT__INITIALIZE_RESTORE_SCAN_DATA" : "SCAN_RESULT_PROGRESS_STATE__TEXT__INITIALIZING",
                Enums.Stage.RootPackagesPreprocessing => scanProgress.SubStage switch
                {
                    "DownloadingDependencies" or "DependenciesDownloading" => "SCAN_RESULT_PROGRESS_STATE__TEXT__PRECHECK_DOWNLOADING_DEPENDENCIES",
                    "UserPackagesPreprocessing" => "SCAN_RESULT_PROGRESS_STATE__TEXT__PRECHECK_USER_PACKAGES_PREPROCESSING",
                    "UserPackagesDetecting" => "SCAN_RESULT_PROGRESS_STATE__TEXT__PRECHECK_USER_PACKAGES_DETECTING",
                    "JspDecompiling" => "SCAN_RESULT_PROGRESS_STATE__TEXT__PRECHECK_JSP_DECOMPILING",

                    "Preprocessing" => "SCAN_RESULT_PROGRESS_STATE__TEXT__PRECHECK_PREPROCESSING",
                    "Instrumenting" => "SCAN_RESULT_PROGRESS_STATE__TEXT__PRECHECK_INSTRUMENTING",
                    "Decompiling" => "SCAN_RESULT_PROGRESS_STATE__TEXT__PRECHECK_DECOMPILING",
                    "MissingPackagesDetecting" => "SCAN_RESULT_PROGRESS_STATE__TEXT__PRECHECK_MISSING_PACKAGES_DETECTING",
                    "CodeModelGeneration" => "SCAN_RESULT_PROGRESS_STATE__TEXT__PRECHECK_CODE_MODEL_GENERATION",
                    "Building" => "SCAN_RESULT_PROGRESS_STATE__TEXT__PRECHECK_BUILDING",

                    _ => "SCAN_RESULT_PROGRESS_STATE__TEXT__PREPARATION"
                },
                Enums.Stage.Scanning => "SCAN_RESULT_PROGRESS_STATE__TEXT__SCANNING",
                Enums.Stage.Finalization => scanProgress.SubStage == "StoringResults" ? "SCAN_RESULT_PROGRESS_STATE__TEXT__FINALIZE_STORING_RESULTS" : "SCAN_RESULT_PROGRESS_STATE__TEXT__FINALIZE",
                Enums.Stage.Completed => "SCAN_RESULT_PROGRESS_STATE__TEXT__COMPLETED",
                Enums.Stage.CompletedWithErrors => "SCAN_RESULT_PROGRESS_STATE__TEXT__COMPLETED_WITH_ERRORS",
                Enums.Stage.Incompleted => "SCAN_RESULT_PROGRESS_STATE__TEXT__INCOMPLETED",
                Enums.Stage.Queued => "SCAN_RESULT_PROGRESS_STATE_COMMON__TEXT__IN_QUEUED",
                Enums.Stage.Autocheck => "SCAN_RESULT_PROGRESS_STATE__TEXT__AUTOCHECK",
                _ => null
            } ?? Unknown;
        }

        /// <summary>
        /// Each named severity, None included, has its own key; any other value gives Unknown.
        /// </summary>
        public static string GetLocalizationKey(IssueLevel issueLevel)
        {
            return issueLevel switch
            {
                IssueLevel.High => "REPORT__TEXT__VULNERABILITY_LEVEL_HIGH",
                IssueLevel.Medium => "REPORT__TEXT__VULNERABILITY_LEVEL_MEDIUM",
                IssueLevel.Low => "REPORT__TEXT__VULNERABILITY_LEVEL_LOW",
                IssueLevel.Potential => "REPORT__TEXT__VULNERABILITY_LEVEL_POTENTIAL",
                IssueLevel.None => "REPORT__TEXT__VULNERABILITY_LEVEL_NONE",
                _ => Unknown
            };
        }

        /// <summary>
        /// Fallback shared by the progress and severity lookups; the language lookup uses its NONE
        /// key instead.
        /// </summary>
        private const string Unknown = "Unknown";
    }
}
