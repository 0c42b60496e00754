/*
 * Tells the languages of the .NET family apart.
 */
namespace Messages.DataContracts.PmTaint
{
    public static class ProgrammingLanguageExtensions
    {
        public static bool IsDotNetLanguage(this ProgrammingLanguage language) =>
            language is ProgrammingLanguage.DotNet or ProgrammingLanguage.CSharp or ProgrammingLanguage.VisualBasic;
    }
}
