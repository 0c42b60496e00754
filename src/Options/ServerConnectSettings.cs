/*
 * Mutable pair of server API address and access token; both start null.
 */
namespace AI.ScanAgent.Common.Options
{
    public class ServerConnectSettings
    {
        public string EnterpriseApiUri { get; set; }

        public string AccessToken { get; set; }
    }
}
