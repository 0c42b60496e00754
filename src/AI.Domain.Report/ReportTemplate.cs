/*
 * A report template known to the server.
 */
using System;

namespace AI.Domain.Report
{
    public class ReportTemplate
    {
        public Guid Id { get; set; }

        public string Name { get; set; }

        public bool IsDefault { get; set; }
    }
}
