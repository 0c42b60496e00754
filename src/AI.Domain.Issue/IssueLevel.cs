/*
 * Severity of a found issue.
 */
namespace AI.Domain.Issue
{
    public enum IssueLevel
    {
        None,
        Potential,
        Low,
        Medium,
        High
    }
}
