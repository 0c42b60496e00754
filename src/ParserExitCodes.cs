/*
 * Parser result codes; only Ok (0) lets ScanConsoleRunner continue to PrepareCommon.
 */
namespace AI.ScanAgent.Common
{
    public static class ParserExitCodes
    {
        public const int Ok = 0;
        public const int HelpRequested = 1;
        public const int MissedOptionValue = 2;
        public const int InvalidArgument = 3;
        public const int UnknownError = 4;
    }
}
