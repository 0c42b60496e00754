/*
 * Languages a project can be scanned as.
 */
namespace Messages.DataContracts.PmTaint
{
    public enum ProgrammingLanguage
    {
        /// <summary>
        /// None is 0, the default value of an unset field.
        /// </summary>
        None,
        /// <summary>
        /// DotNet, CSharp and VisualBasic form the .NET family that IsDotNetLanguage tests for.
        /// </summary>
        DotNet,
        Php,
        Java,
        JavaScript,
        PlSql,
        TSql,
        MySql,
        C,
        CPlusPlus,
        ObjectiveC,
        Swift,
        Python,
        CSharp,
        VisualBasic,
        Golang,
        Kotlin
    }
}
