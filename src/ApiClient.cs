/*
 * Bundles one API connection with the liveries resource built on it, so both share the same token,
 * prefix and demo flag.
 */
using System;
using QUABEMEX.LiveryTool.ApiClient.Connection;
using QUABEMEX.LiveryTool.ApiClient.Resources;

namespace QUABEMEX.LiveryTool.ApiClient
{
    public class ApiClient : IApiClient
    {
        public IApiConnection Connection { get; }

        public ILiveriesResource Liveries { get; }

        public ApiClient(IApiConnection connection)
        {
            // A null connection fails here rather than on the first request.
            Connection = connection ?? throw new ArgumentNullException(nameof(connection));

            Liveries = new LiveriesResource(Connection);
        }
    }
}
