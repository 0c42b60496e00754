/*
 * Turns the parsed command line into one scan-agent action and an integer exit code. A Prepare
 * method parses the arguments into the static CommandParameters state. On success it turns on
 * console mode and cleans the scan target. RunAsync must run after it, because it reads and
 * rewrites that same shared state. RunAsync resolves the scan target and folder paths, then
 * DoWorkAsync validates the report options and calls the first matching processor action.
 * Exceptions become exit codes, and the final code is reported through the processor's progress
 * log, except for unknown errors, which are rethrown.
 */
using System;
using System.Diagnostics;
using System.Linq;
using System.Reflection;
using System.Threading.Tasks;
using AI.Domain.Report.Enums;
using AI.ScanAgent.Common.Exceptions;
using AI.ScanAgent.Common.UpdateHost.Client;
using AI.Common.PathUtils;
using Messages.Exceptions;
using Microsoft.Extensions.Logging;
using Utilities.Common;
using Utilities.Common.Extensions;

namespace AI.ScanAgent.Common.BaseScanAgent
{
    /// <summary>
    /// Holds no state of its own: every option it reads or rewrites lives in the static
    /// CommandParameters.
    /// </summary>
    public static class ScanConsoleRunner
    {
        /// <summary>
        /// Parses with the agent option set. PrepareCommon runs only when the parser returns Ok
        /// (0), so for help (1) or bad input (2 to 4) the parser code comes back unchanged and the
        /// scan target is left as parsed.
        /// </summary>
        public static int PrepareAgent(string[] args)
        {
            var parserResult = CommandParameters.LoadAgent(args);

            if (parserResult == ParserExitCodes.Ok)
            {
                PrepareCommon();
            }

            return parserResult;
        }

        /// <summary>
        /// Same flow as PrepareAgent but with the LoadAisa option set; the caller always gets the
        /// parser code back.
        /// </summary>
        public static int PrepareAisa(string[] args)
        {
            var parserResult = CommandParameters.LoadAisa(args);

            if (parserResult == ParserExitCodes.Ok)
            {
                PrepareCommon();
            }

            return parserResult;
        }

        /// <summary>
        /// When only the version was requested, the scan target is not passed through EscapePaths.
        /// </summary>
        public static void PrepareCommon()
        {
            CommandParameters.IsConsoleEnabled = true;

            if (!CommandParameters.Version)
            {
                EscapePaths();
            }
        }

        /// <summary>
        /// The useSourceRestoring flag relaxes the check that the scan target already exists on
        /// disk. The logger may be null, since every call on it is null-conditional. The method
        /// returns the exit code, or rethrows when the error maps to UnknownError.
        /// </summary>
        public static async Task<int> RunAsync(
            BaseScanProcessor baseScanProcessor,
            bool useSourceRestoring,
            ILogger logger = null)
        {
            Console.WriteLine("Running");
            int exitcode;
            // Declared outside the try so the exception filter below can fill it by ref.
            EnvironmentExitException exitException = null;
    
            // UpdatePaths sits inside the try, so the path exceptions it throws go through the
            // same catch clauses as scan failures.
            try
            {
                UpdatePaths(useSourceRestoring, logger);

                exitcode = await DoWorkAsync(baseScanProcessor);
            }
            catch (Exception e) when (e.IsCanceledException())
            {
                // The filtered cancellation clause is listed first, so cancellations never reach
                // the general clause at the end.
                exitcode = (int) ExitCode.OperationCanceled;
            }
            catch (InvalidServerUriException e)
            {
                exitcode = (int) ExitCode.InvalidServerUrl;
                // This message goes to Trace, not to the logger.
                Trace.WriteLine(e.Message);
            }
            catch (UnauthorizedAccessException)
            {
                // Any UnauthorizedAccessException reaching here, whatever raised it, is reported
                // as an invalid access token.
                exitcode = (int)ExitCode.InvalidAccessTokenError;
            }
            catch (Exception e) when (e.TryGetExceptionOfType(ref exitException))
            {
                // The filter stores the matched EnvironmentExitException in exitException, and the
                // code it carries is returned as it stands.
                exitcode = exitException.ExitCode;
            }
            catch (Exception e)
            {
                // Logs the message of the innermost exception in the chain; an empty message is
                // skipped.
                var exc = GetInnerException(e);
                if (!exc.Message.IsNullOrEmpty())
                {
                    logger?.LogError(exc.Message);
                }
                // The exit code is taken from the outer exception e, not from the innermost one
                // that was logged.
                exitcode = e.GetErrorExitCode();
                if (exitcode == (int)ExitCode.UnknownError)
                {
                    // If logging the unknown error itself throws, both the logging failure and the
                    // original exception are written to the console between marker lines, so
                    // neither is lost.
                    try
                    {
                        logger?.LogError(exc, "Unknown error");
                    }
                    catch (Exception cricErr)
                    {
                        Console.WriteLine("CRITICAL ERROR");
                        Console.WriteLine(cricErr);
                        Console.WriteLine("==============");
                        Console.WriteLine(exc);
                    }
                }

                // Unknown errors are rethrown with their stack trace kept, so GetExitCodeInfo and
                // the return below are skipped for them.
                if (exitcode == (int) ExitCode.UnknownError)
                {
                    throw;
                }
            }

            // Runs on every path that did not rethrow, including cancellation and the mapped
            // exception codes.
            GetExitCodeInfo(exitcode, baseScanProcessor);
            return exitcode;
        }

        /// <summary>
        /// Maps the code to a fixed message and severity and sends both to ScanProgressLogAction.
        /// There is no default branch, so a code not listed here is not reported. License,
        /// certificate, core-not-found, password, access-token, initialization and unknown errors
        /// are logged as Critical.
        /// </summary>
        private static void GetExitCodeInfo(int exitcode, BaseScanProcessor baseScanProcessor)
        {
            switch (exitcode)
            {
                case (int) ExitCode.Success:
                    baseScanProcessor.ScanProgressLogAction($"Exitcode {exitcode}: The task is completed without errors", LogLevel.Information);
                    break;
                case (int) ExitCode.FileOrDirNotFoundError:
                    baseScanProcessor.ScanProgressLogAction($"Exitcode {exitcode}: The folder or file to scan is not found", LogLevel.Error);
                    break;
                case (int) ExitCode.LicenseInvalidError:
                    baseScanProcessor.ScanProgressLogAction($"Exitcode {exitcode}: Invalid license", LogLevel.Critical);
                    break;
                case (int) ExitCode.ProjectNotFoundError:
                    baseScanProcessor.ScanProgressLogAction($"Exitcode {exitcode}: The project to scan is not found", LogLevel.Error);
                    break;
                case (int) ExitCode.ProjectSettingsInvalid:
                    baseScanProcessor.ScanProgressLogAction($"Exitcode {exitcode}: Invalid project settings", LogLevel.Error);
                    break;
                // Non-critical errors, scan policy violations and CodedErrorExit are logged as
                // warnings rather than errors.
                case (int) ExitCode.OperationCompletedWithErrorsExit:
                    baseScanProcessor.ScanProgressLogAction($"Exitcode {exitcode}: Non-critical error", LogLevel.Warning);
                    break;
                case (int) ExitCode.EmailSendingError:
                    baseScanProcessor.ScanProgressLogAction($"Exitcode {exitcode}: Failed to send the email", LogLevel.Error);
                    break;
                case (int) ExitCode.InvalidProjectSettingsFilePathError:
                    baseScanProcessor.ScanProgressLogAction($"Exitcode {exitcode}: Invalid path to the project settings file", LogLevel.Error);
                    break;
                case (int) ExitCode.InvalidReportsFolderPathError:
                    baseScanProcessor.ScanProgressLogAction($"Exitcode {exitcode}: Invalid path to the report folder", LogLevel.Error);
                    break;
                case (int) ExitCode.ErrorScanPolicy:
                    baseScanProcessor.ScanProgressLogAction($"Exitcode {exitcode}: The scan policy is violated", LogLevel.Warning);
                    break;
                case (int) ExitCode.ReportSettingsInvalid:
                    baseScanProcessor.ScanProgressLogAction($"Exitcode {exitcode}: Invalid report settings", LogLevel.Error);
                    break;
                case (int) ExitCode.CertificateNotFoundError:
                    baseScanProcessor.ScanProgressLogAction($"Exitcode {exitcode}: The certificate is not found", LogLevel.Critical);
                    break;
                case (int) ExitCode.ScanQueueCancellationError:
                    baseScanProcessor.ScanProgressLogAction($"Exitcode {exitcode}: The scan task is removed from the queue", LogLevel.Error);
                    break;
                case (int) ExitCode.ProxyAuthenticationError:
                    baseScanProcessor.ScanProgressLogAction($"Exitcode {exitcode}: Failed to pass authentication for autocheck", LogLevel.Error);
                    break;
                case (int) ExitCode.InvalidProxyServerError:
                    baseScanProcessor.ScanProgressLogAction($"Exitcode {exitcode}: Invalid autocheck proxy server", LogLevel.Error);
                    break;
                case (int) ExitCode.IncorrectHostOrPortError:
                    baseScanProcessor.ScanProgressLogAction($"Exitcode {exitcode}: Invalid autocheck host", LogLevel.Error);
                    break;
                case (int) ExitCode.InvalidPolicies:
                    baseScanProcessor.ScanProgressLogAction($"Exitcode {exitcode}: Invalid policies", LogLevel.Error);
                    break;
                case (int) ExitCode.CoreFailureError:
                    baseScanProcessor.ScanProgressLogAction($"Exitcode {exitcode}: Core failure", LogLevel.Error);
                    break;
                case (int) ExitCode.CoreNotFoundError:
                    baseScanProcessor.ScanProgressLogAction($"Exitcode {exitcode}: The core is not found", LogLevel.Critical);
                    break;
                case (int) ExitCode.RecoverableSourcesNotFound:
                    baseScanProcessor.ScanProgressLogAction($"Exitcode {exitcode}: The recoverable sources are not found", LogLevel.Error);
                    break;
                case (int) ExitCode.AgentLifetimeTimeout:
                    baseScanProcessor.ScanProgressLogAction($"Exitcode {exitcode}: Agent lifetime timeout", LogLevel.Error);
                    break;
                case (int) ExitCode.ErrorClientUpdate:
                    baseScanProcessor.ScanProgressLogAction($"Exitcode {exitcode}: Update error", LogLevel.Error);
                    break;
                case (int) ExitCode.IncorrectCertificatePassword:
                    baseScanProcessor.ScanProgressLogAction($"Exitcode {exitcode}: Incorrect certificate password", LogLevel.Critical);
                    break;
                case (int) ExitCode.ServerCertificateNotFoundError:
                    baseScanProcessor.ScanProgressLogAction($"Exitcode {exitcode}: The server certificate is not found", LogLevel.Error);
                    break;
                // This code and InvalidAccessTokenError can also come from the catch clauses in
                // RunAsync, not only from the processor.
                case (int) ExitCode.InvalidServerUrl:
                    baseScanProcessor.ScanProgressLogAction($"Exitcode {exitcode}: Invalid server URL", LogLevel.Error);
                    break;
                case (int) ExitCode.SchedulerIsRunningError:
                    baseScanProcessor.ScanProgressLogAction($"Exitcode {exitcode}: The scheduler service is running", LogLevel.Error);
                    break;
                case (int) ExitCode.OutdatedVersionError:
                    baseScanProcessor.ScanProgressLogAction($"Exitcode {exitcode}: The application version is out of date", LogLevel.Error);
                    break;
                case (int) ExitCode.NoConnectedScanAgentsError:
                    baseScanProcessor.ScanProgressLogAction($"Exitcode {exitcode}: No active scan agents", LogLevel.Error);
                    break;
                case (int) ExitCode.InvalidAccessTokenError:
                    baseScanProcessor.ScanProgressLogAction($"Exitcode {exitcode}: Invalid access token", LogLevel.Critical);
                    break;
                case (int) ExitCode.InvalidScanPolicySettingsFile:
                    baseScanProcessor.ScanProgressLogAction($"Exitcode {exitcode}: The file with the policy settings does not exist", LogLevel.Error);
                    break;
                case (int) ExitCode.AnotherScanIsAlreadyRunning:
                    baseScanProcessor.ScanProgressLogAction( $"Exitcode {exitcode}: Another scan for this project is already running", LogLevel.Error);
                    break;
                case (int) ExitCode.ErrorOnRefreshSource:
                    baseScanProcessor.ScanProgressLogAction($"Exitcode {exitcode}: An error occurred while refreshing the sources", LogLevel.Error);
                    break;
                case (int) ExitCode.InvalidAiProjVersion:
                    baseScanProcessor.ScanProgressLogAction($"Exitcode {exitcode}: Invalid .aiproj settings file version", LogLevel.Error);
                    break;
                case (int) ExitCode.NoModuleSelected:
                    baseScanProcessor.ScanProgressLogAction($"Exitcode {exitcode}: No scan modules selected", LogLevel.Error);
                    break;
                case (int) ExitCode.CodedErrorExit:
                    baseScanProcessor.ScanProgressLogAction($"Exitcode {exitcode}: Non-critical error. The scan policy is violated", LogLevel.Warning);
                    break;
                case (int) ExitCode.InitializationProcessFailureError:
                    baseScanProcessor.ScanProgressLogAction($"Exitcode {exitcode}: Failed to initialize the application", LogLevel.Critical);
                    break;
                case (int) ExitCode.InvalidBlackBoxSettingsError:
                    baseScanProcessor.ScanProgressLogAction($"Exitcode {exitcode}: Invalid BlackBox settings", LogLevel.Error);
                    break;
                case (int) ExitCode.ProcessAlreadyRunning:
                    baseScanProcessor.ScanProgressLogAction($"Exitcode {exitcode}: The process is already started", LogLevel.Error);
                    break;
                case (int) ExitCode.ScanCanceled:
                    baseScanProcessor.ScanProgressLogAction($"Exitcode {exitcode}: Scan canceled", LogLevel.Error);
                    break;
                // Reachable only when a processor method returns UnknownError, since an exception
                // mapping to this code is rethrown before reporting.
                case (int) ExitCode.UnknownError:
                    baseScanProcessor.ScanProgressLogAction($"Exitcode {exitcode}: Unknown error", LogLevel.Critical);
                    break;
            }
        }

        /// <summary>
        /// Resolves the scan target to a full path and writes it back into CommandParameters. It
        /// also converts ProjectSettingsPath and ReportsFolder to full paths.
        /// </summary>
        private static void UpdatePaths(bool useSourceRestoring, ILogger logger)
        {
            var scanTarget = CommandParameters.ScanTarget;
            // A non-empty target that fails IsValid skips this block and the empty-target
            // fallback, so it is kept as given.
            if (scanTarget.IsValid())
            {
                scanTarget = scanTarget.GetFullPath();
                if (!useSourceRestoring)
                {
                    // Without source restoring, the target must already exist. Exists reports
                    // through isDir whether it is a directory, and only directories gain a
                    // trailing slash, so a file path stays as it is.
                    if (!scanTarget.Exists(out var isDir))
                    {
                        throw new MyDirectoryNotFoundException(scanTarget);
                    }

                    if (isDir)
                    {
                        scanTarget = scanTarget.EnsureTrailingSlash();
                    }
                }
                else
                {
                    // With source restoring, the target need not exist yet and is always treated
                    // as a directory, so it always gets a trailing slash.
                    scanTarget = scanTarget.EnsureTrailingSlash();
                }
            }

            // With no target, the current working directory is used instead. If that directory is
            // the one holding the entry assembly and the command needs a target, an
            // InvalidSettingsException is thrown. For example, a plain scan started from the
            // agent's own folder with no --scan-target fails here.
            if (scanTarget.IsEmpty())
            {
                var workingPath = SystemPath.GetCurrentDirectory().GetFullPath();
                var directory = Assembly.GetEntryAssembly().Location.AsPath().GetDirectoryPath();

                if (directory.Equals(workingPath) && !RunWithoutScanTarget())
                {
                    throw new InvalidSettingsException("Can't use agent directory as scan target");
                }

                scanTarget = workingPath.EnsureTrailingSlash();
            }

            // For commands that need no target, the resolved value is not written back, and
            // ScanTarget keeps its parsed value.
            if (!RunWithoutScanTarget())
            {
                logger?.LogTrace("Scan target path is setup as '{}'", scanTarget);
                CommandParameters.ScanTarget = scanTarget;
            }
            // These two paths are converted whatever the command is.
            CommandParameters.ProjectSettingsPath = CommandParameters.ProjectSettingsPath.GetFullPath();
            CommandParameters.ReportsFolder = CommandParameters.ReportsFolder.GetFullPath();
        }

        /// <summary>
        /// Checks the conditions in a fixed order, and the first match decides the action. For
        /// example, with both --project-settings-file and the two ids given, the settings-file scan
        /// runs and the ids are not used to pick an action.
        /// </summary>
        private static async Task<int> DoWorkAsync(BaseScanProcessor baseScanProcessor)
        {
            int exitCode;
            // The short-circuit means the report template is initialised only after
            // ValidateReportSettings has passed.
            if (!ValidateReportSettings() || !await baseScanProcessor.InitReportTemplateAsync())
            {
                exitCode = (int) ExitCode.ReportSettingsInvalid;
            }
            else if((!string.IsNullOrWhiteSpace(CommandParameters.Reports) || !string.IsNullOrWhiteSpace(CommandParameters.UserReportName) || CommandParameters.ReportTypeHasBeenSetByUser) &&
               (!CommandParameters.SaveReportsOnServer && CommandParameters.ReportsFolder.IsEmpty()))
            {
                // Any report request needs a reports folder unless reports are saved on the
                // server. A request means report formats, a user report name or a report type set
                // by the user.
                baseScanProcessor.ScanProgressLogAction("Invalid value for the --reports-folder parameter", LogLevel.Error);
                exitCode = (int) ExitCode.InvalidReportsFolderPathError;
            }
            else if (!CommandParameters.ProjectSettingsPath.IsEmpty())
            {
                // The settings file must exist; a missing file gives its own exit code instead of
                // starting a scan.
                if (CommandParameters.ProjectSettingsPath.FileExists())
                {
                    exitCode = await baseScanProcessor.RunWithSettingsFileAsync(CommandParameters.ScanTarget,
                        CommandParameters.PoliticsPath,
                        CommandParameters.ProjectSettingsPath,
                        CommandParameters.ReportsFolder,
                        CommandParameters.Reports,
                        CommandParameters.SaveReportsOnServer);
                }
                else
                {
                    baseScanProcessor.ScanProgressLogAction(
                        $"Invalid value for the --project-settings-file parameter. Settings file not exists: {CommandParameters.ProjectSettingsPath}",
                        LogLevel.Error);
                    exitCode = (int) ExitCode.InvalidProjectSettingsFilePathError;
                }
            }
            else if (CommandParameters.Status && CommandParameters.ProjectId.HasValue &&
                     CommandParameters.ScanResultId.HasValue)
            {
                // Status needs both ids. If either is missing, the request falls through to the
                // later branches and, if none matches, reaches the default scan.
                exitCode = await baseScanProcessor.GetScanInfoAsync(CommandParameters.ProjectId.Value,
                    CommandParameters.ScanResultId.Value);
            }
            else if (!string.IsNullOrWhiteSpace(CommandParameters.ProjectName) && !CommandParameters.PolicySettingsPath.IsEmpty() && CommandParameters.ScanOff)
            {
                // A policy update runs only when the project name, the policy settings path and
                // ScanOff are all given.
                if (CommandParameters.PolicySettingsPath.FileExists())
                {
                    exitCode = await baseScanProcessor.UpdatePolicyAsync(CommandParameters.ProjectName, CommandParameters.PolicySettingsPath);
                }
                else
                {
                    baseScanProcessor.ScanProgressLogAction(
                        $"Invalid value for the --policy-settings-file parameter. Policy settings file does not exist: {CommandParameters.PolicySettingsPath}",
                        LogLevel.Error);
                    exitCode = (int) ExitCode.InvalidScanPolicySettingsFile;
                }
            }
            else if (CommandParameters.ProjectId.HasValue && CommandParameters.ScanResultId.HasValue)
            {
                // Without Status, the same two ids start a run based on an existing scan result.
                exitCode = await baseScanProcessor.RunByExistsScanResultAsync(CommandParameters.ScanTarget,
                    CommandParameters.PoliticsPath,
                    CommandParameters.ProjectId.Value,
                    CommandParameters.ScanResultId.Value,
                    CommandParameters.ReportsFolder,
                    CommandParameters.Reports,
                    CommandParameters.SaveReportsOnServer);
            }
            else if (CommandParameters.ListScanResults && !string.IsNullOrEmpty(CommandParameters.ProjectName))
            {
                exitCode = await baseScanProcessor.RunListScansAsync(CommandParameters.ProjectName);
            }
            else if (!string.IsNullOrEmpty(CommandParameters.SettingsExportFile) && !string.IsNullOrEmpty(CommandParameters.ProjectName))
            {
                exitCode = await baseScanProcessor.RunExportProjectSettingsAsync(CommandParameters.ProjectName, CommandParameters.SettingsExportFile.AsPath());
            }
            else
            {
                // This is the default when no other branch matched: a scan by project name, which
                // may create the project when CreateProjectIfNotExist is set.
                exitCode = await baseScanProcessor.RunAsync(CommandParameters.ScanTarget,
                    CommandParameters.PoliticsPath,
                    CommandParameters.ProjectName,
                    CommandParameters.ReportsFolder,
                    CommandParameters.Reports,
                    CommandParameters.SaveReportsOnServer,
                    CommandParameters.CreateProjectIfNotExist);
            }

            return exitCode;
        }

        /// <summary>
        /// Follows InnerException links down to the last one and returns the argument itself when
        /// there is none. For example, A wrapping B wrapping C gives C. For an AggregateException,
        /// only the chain through its InnerException property is followed.
        /// </summary>
        private static Exception GetInnerException(Exception exception)
        {
            var exc = exception;
            var inner = exc.InnerException;
            while (inner != null)
            {
                exc = inner;
                inner = exc.InnerException;
            }

            return exc;
        }

        /// <summary>
        /// Passes ScanTarget through TrimTrailingSlashes. UpdatePaths later appends a slash with
        /// EnsureTrailingSlash where the target is a directory or restoring is on.
        /// </summary>
        private static void EscapePaths()
        {
            CommandParameters.ScanTarget = CommandParameters.ScanTarget.TrimTrailingSlashes();
        }

        /// <summary>
        /// Because &amp;&amp; binds tighter than ||, the last three tests form one group. So the
        /// result is true for a settings export, a status request, a scan listing or any policy
        /// settings path. It is also true when ScanOff is set with a project settings file and an
        /// empty scan target.
        /// </summary>
        private static bool RunWithoutScanTarget()
        {
            return !string.IsNullOrEmpty(CommandParameters.SettingsExportFile) ||
                   CommandParameters.Status ||
                   CommandParameters.ListScanResults ||
                   !CommandParameters.PolicySettingsPath.IsEmpty() ||
                   CommandParameters.ScanOff && !CommandParameters.ProjectSettingsPath.IsEmpty() &&
                   CommandParameters.ScanTarget.IsEmpty();
        }

        /// <summary>
        /// Runs its checks only when formats are given and reports are not saved on the server;
        /// otherwise it returns true. Problems go to the console, not to the processor log.
        /// </summary>
        private static bool ValidateReportSettings()
        {
            if (!string.IsNullOrWhiteSpace(CommandParameters.Reports) && !CommandParameters.SaveReportsOnServer)
            {
                // Detection is a case-insensitive substring test on the whole --reports string, so
                // a value such as "xml,other" counts as XML.
                var html = CommandParameters.Reports.Contains(ReportFormatType.HTML.ToString(), StringComparison.OrdinalIgnoreCase);
                var xml = CommandParameters.Reports.Contains(ReportFormatType.XML.ToString(), StringComparison.OrdinalIgnoreCase);
      
                if (html && xml)
                {
                    Console.WriteLine("Invalid value for the --reports parameter.");
                    return false;
                }

                var userReportFlag = !string.IsNullOrWhiteSpace(CommandParameters.UserReportName);

                // An HTML format needs a user report name; without one, validation fails.
                if (html && !userReportFlag)
                {
                    Console.WriteLine("Invalid value for the --report-type parameter.");
                    return false;
                }

                // XML combined with a user report name fails only when the report type was also
                // set explicitly.
                if (CommandParameters.ReportTypeHasBeenSetByUser && userReportFlag && xml)
                {
                    Console.WriteLine("Invalid combination of values for --report-type and --reports.");
                    return false;
                }
            }

            if (!string.IsNullOrWhiteSpace(CommandParameters.Reports) && !CommandParameters.SaveReportsOnServer)
            {
                // The accepted names are every ReportFormatType name plus "WAF".
                string[] outputFormats = Enum.GetValues(typeof(ReportFormatType)).Cast<ReportFormatType>().Select(x => x.ToString()).Union(new[] { "WAF" }).ToArray();
                // Fails when any of the comma-separated entries matches no accepted name.
                // For example, "WAF,XML" passes, while "WAF,foo" fails.
                if (CommandParameters.Reports.Split(',').Any(x => !outputFormats.Any(y => y.Equals(x.Trim(), StringComparison.OrdinalIgnoreCase))))
                {
                    Console.WriteLine("Invalid value for the --reports parameter.  Supported report formats: " + string.Join(", ", outputFormats));
                    return false;
                }
                return true;
            }
            return true;
        }
    }
}
