/*
 * Immutable holder for a user name and API address, which only the public constructor sets.
 * Default is one shared instance built by the private constructor, with both values null.
 */
using Newtonsoft.Json;
using System.Diagnostics.CodeAnalysis;

namespace AI.ScanAgent.Common.Options
{
    [SuppressMessage("Matters of discretion", "SA1649:File name should match first type name", Justification = "Required by LRM 4.3")]
    public sealed class EnterpriseClientSettings
    {
        public EnterpriseClientSettings(string userName, string apiUri)
        {
            UserName = userName;
            ApiUri = apiUri;
        }

        private EnterpriseClientSettings()
        {
        }

        public string UserName { get; }

        public string ApiUri { get; }

        public static readonly EnterpriseClientSettings Default = new EnterpriseClientSettings();
    }
}
