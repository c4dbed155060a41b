/*
 * Builds requests for the liveries endpoints and runs them through the shared connection. The JSON
 * calls go through ResourceBase.ExecuteAsync, which places each resource name under UrlPath, while
 * file downloads use a client rooted at the bare prefix.
 */
using System.Collections.Generic;
using System.Threading.Tasks;
using QUABEMEX.LiveryTool.ApiClient.Connection;
using QUABEMEX.LiveryTool.ApiClient.Models;
using RestSharp;

namespace QUABEMEX.LiveryTool.ApiClient.Resources
{
    public class LiveriesResource : ResourceBase, ILiveriesResource
    {
        /// <summary>
        /// Joined to BaseUrlPrefix by the connection, so versioncheck resolves to the prefix
        /// followed by liveries/versioncheck.
        /// </summary>
        public override string UrlPath => "liveries/";

        public IApiConnection Connection { get; }

        public LiveriesResource(IApiConnection connection)
        {
            Connection = connection;
        }

        public async Task<VersionCheckResponse> CheckVersionAsync(string clientVersion)
        {
            var request = Connection.CreateRequest("versioncheck", Method.Post);
            var data = new VersionCheckRequest
            {
                Version = clientVersion
            };
            request.AddJsonBody(data);

            return await ExecuteAsync<VersionCheckResponse>(Connection, request);
        }

        public async Task<List<RaceInfo>> GetRaceInfoListAsync(string steamId)
        {
            // For steamId 123 this requests list/123 under the liveries path.
            var request = Connection.CreateRequest($"list/{steamId}");

            return await ExecuteAsync<List<RaceInfo>>(Connection, request);
        }

        public async Task<byte[]> DownloadLiveryFileAsync(LiveryFile liveryFile)
        {
            // The file's remote address becomes the resource against a client rooted at
            // BaseUrlPrefix alone, not the liveries path, and the reply comes back as raw bytes.
            var request = Connection.CreateRequest(liveryFile.RemoteFileUrl);
            using (var client = Connection.GetRestClient())
            {
                return await client.DownloadDataAsync(request);
            }
        }
    }
}
