/*
 * How a .NET project is laid out.
 */
namespace AI.Domain.ScanSettings.Enums
{
    public enum DotNetProjectType
    {
        NotSpecified,
        Solution,
        WebSite
    }
}
