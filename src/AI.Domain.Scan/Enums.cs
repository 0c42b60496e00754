/*
 * Enumerations of the scan domain.
 */
namespace AI.Domain.Scan
{
    public static class Enums
    {
        /// <summary>
        /// Stages a scan passes through.
        /// </summary>
        public enum Stage
        {
            Unknown,
            Queued,
            Initialization,
            Preparation,
            RootPackagesPreprocessing,
            Autocheck,
            Scanning,
            Finalization,
            Completed,
            CompletedWithErrors,
            Incompleted
        }
    }
}
