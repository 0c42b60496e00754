/*
 * Process exit codes; the numbers agree with ExceptionExtensions.GetErrorExitCode.
 */
namespace AI.ScanAgent.Common
{
    /// <summary>
    /// Values are explicit and not contiguous: 1 and 40 to 99 have no member, so an int cast to
    /// ExitCode may name nothing.
    /// </summary>
    public enum ExitCode
    {
        Success = 0,
        FileOrDirNotFoundError = 2,
        LicenseInvalidError = 3,
        ProjectNotFoundError = 4,
        ProjectSettingsInvalid = 5,
        OperationCompletedWithErrorsExit = 6,
        EmailSendingError = 7,
        InvalidProjectSettingsFilePathError = 8,
        InvalidReportsFolderPathError = 9,
        ErrorScanPolicy = 10,
        ReportSettingsInvalid = 11,
        CertificateNotFoundError = 12,
        ScanQueueCancellationError = 13,
        ProxyAuthenticationError = 14,
        InvalidProxyServerError = 15,
        IncorrectHostOrPortError = 16,
        /// <summary>
        /// The tests expect 17 when the policy file passed with --policy-settings-file is not valid
        /// JSON.
        /// </summary>
        InvalidPolicies = 17,
        CoreFailureError = 18,
        CoreNotFoundError = 19,
        RecoverableSourcesNotFound = 20,
        AgentLifetimeTimeout = 21,
        ErrorClientUpdate = 22,
        IncorrectCertificatePassword = 23,
        ServerCertificateNotFoundError = 24,
        /// <summary>
        /// InvalidServerUriException is mapped to this code, and the tests expect it when -u is not
        /// a URI.
        /// </summary>
        InvalidServerUrl = 25,
        SchedulerIsRunningError = 26,
        OutdatedVersionError = 27,
        NoConnectedScanAgentsError = 28,
        InvalidAccessTokenError = 29,
        InvalidScanPolicySettingsFile = 30,
        AnotherScanIsAlreadyRunning = 31,
        OperationCanceled = 32,
        ErrorOnRefreshSource = 33,
        NoModuleSelected = 34,
        InvalidBlackBoxSettingsError = 35,
        /// <summary>
        /// The tests expect 36 for data/bad-version.aiproj.
        /// </summary>
        InvalidAiProjVersion = 36,
        CodedErrorExit = 37,
        InitializationProcessFailureError = 38,
        ProcessAlreadyRunning = 39,
        /// <summary>
        /// ScanCanceled sits apart from the error block, at 100.
        /// </summary>
        ScanCanceled = 100,
        UnknownError = 1000
    }
}
