/*
 * A named component and its version text.
 */
namespace Messages.DataContracts
{
    public class ComponentVersion
    {
        public ComponentVersion(string name, string version)
        {
            Name = name;
            Version = version;
        }

        public string Name { get; }

        public string Version { get; }

        /// <summary>
        /// Joins the two with one space, the form "AI.UX 1.0.0" that the version test looks for.
        /// </summary>
        public override string ToString() => $"{Name} {Version}";
    }
}
