/*
 * Maps an exception to a process exit code by the simple name of its runtime type. Inner
 * exceptions are not examined, and unlisted types give 1000. Some codes are shared: 13 for
 * removed, dequeued and deleted, and 100 for stopped and failed scans.
 */
using System;
using System.Diagnostics.CodeAnalysis;

namespace AI.ScanAgent.Common.Exceptions
{
    [SuppressMessage("Matters of discretion", "SA1649:File name should match first type name", Justification = "Required by LRM 4.3")]
    public static class ExceptionExtensions
    {
        public static int GetErrorExitCode(this Exception ex)
        {
            // Matching by name ignores inheritance and namespace. A MyDirectoryNotFoundException
            // gives 2 but a plain DirectoryNotFoundException gives 1000, and a quoted name matches
            // any type that has that name.
            return ex.GetType().Name switch
            {
                nameof(ReportEmailSendingException) => (int) ExitCode.EmailSendingError,
                nameof(ProjectNotFoundException) => (int) ExitCode.ProjectNotFoundError,
                nameof(InvalidLicenseException) => (int) ExitCode.LicenseInvalidError,
                nameof(MyDirectoryNotFoundException) => (int) ExitCode.FileOrDirNotFoundError,
                "InvalidCertificateException" => (int) ExitCode.CertificateNotFoundError,
                "InvalidCertificatePasswordException" => (int) ExitCode.IncorrectCertificatePassword,
                nameof(ScanRemovedException) or nameof(ScanDequeuedException) => (int) ExitCode.ScanQueueCancellationError,
                nameof(InvalidPoliciesException) => (int) ExitCode.InvalidPolicies,
                nameof(InvalidReportsFolderException) => (int) ExitCode.InvalidReportsFolderPathError,
                nameof(InvalidSettingsException) => (int) ExitCode.ProjectSettingsInvalid,
                nameof(InvalidServerCertificateException) => (int) ExitCode.ServerCertificateNotFoundError,
                "InvalidServerUriException" => (int) ExitCode.InvalidServerUrl,
                "InvalidAccessTokenException" => (int) ExitCode.InvalidAccessTokenError,
                nameof(ProjectScanIsAlreadyRunningException) => (int) ExitCode.AnotherScanIsAlreadyRunning,
                nameof(ProjectDeletedException) => (int) ExitCode.ScanQueueCancellationError,
                nameof(FailedRefreshSourcesException) => (int) ExitCode.ErrorOnRefreshSource,
                nameof(InvalidBlackBoxSettingsException) => (int) ExitCode.InvalidBlackBoxSettingsError,
                nameof(InvalidProjectSettingsVersionException) => (int) ExitCode.InvalidAiProjVersion,
                nameof(ScanStoppedException) => (int) ExitCode.ScanCanceled,
                nameof(FailedScanException) => (int) ExitCode.ScanCanceled,
                _ => (int) ExitCode.UnknownError
            };
        }
    }
}
