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
                nameof(ReportEmailSendingException) => 7,
                nameof(ProjectNotFoundException) => 4,
                nameof(InvalidLicenseException) => 3,
                nameof(MyDirectoryNotFoundException) => 2,
                "InvalidCertificateException" => 12,
                "InvalidCertificatePasswordException" => 23,
                nameof(ScanRemovedException) or nameof(ScanDequeuedException) => 13,
                nameof(InvalidPoliciesException) => 17,
                nameof(InvalidReportsFolderException) => 9,
                nameof(InvalidSettingsException) => 5,
                nameof(InvalidServerCertificateException) => 24,
                "InvalidServerUriException" => 25,
                "InvalidAccessTokenException" => 29,
                nameof(ProjectScanIsAlreadyRunningException) => 31,
                nameof(ProjectDeletedException) => 13,
                nameof(FailedRefreshSourcesException) => 33,
                nameof(InvalidBlackBoxSettingsException) => 35,
                nameof(InvalidProjectSettingsVersionException) => 36,
                nameof(ScanStoppedException) => 100,
                nameof(FailedScanException) => 100,
                _ => 1000
            };
        }
    }
}
