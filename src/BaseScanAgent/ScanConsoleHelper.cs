/*
 * Holds console constants and turns a scan percentage into a progress label.
 */
namespace AI.ScanAgent.Common.BaseScanAgent
{
    public static class ScanConsoleHelper
    {
        public const string SchedulerMutexName = "Global\\aic_scheduler_instance";
        public static string GetProgressStatus(int progress)
        {
            // For example, 0 gives "started!", 100 gives "finished!", and 42 gives "42%".
            return progress switch
            {
                0 => "started!",
                100 => "finished!",
                _ => $"{progress}%"
            };
        }
    }
}
