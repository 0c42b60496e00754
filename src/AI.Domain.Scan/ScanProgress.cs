/*
 * Where a scan stands: its stage, substage and percentage.
 */

namespace AI.Domain.Scan
{
    public class ScanProgress
    {
        public Enums.Stage Stage { get; set; }

        public string SubStage { get; set; }

        public int Value { get; set; }
    }
}
