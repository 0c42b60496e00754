/*
 * Report file formats.
 */
namespace AI.Domain.Report.Enums
{
    public enum ReportFormatType
    {
        HTML,
        XML
    }
}
