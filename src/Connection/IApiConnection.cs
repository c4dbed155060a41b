/*
 * Contract for the connection settings and request plumbing that ApiClient and the resources
 * depend on, so either can be given any implementation.
 */
using System.Net.Http;
using System.Threading.Tasks;
using RestSharp;

namespace QUABEMEX.LiveryTool.ApiClient.Connection
{
    public interface IApiConnection
    {
        string BaseUrlPrefix { get; set; }

        string AccessToken { get; set; }

        bool IsDemo { get; set; }

        RestClient GetRestClient();

        RestClient GetRestClient(string baseUrl);

        RestClient GetRestClient(string baseUrl, HttpClient httpClient);

        RestRequest CreateRequest(string resource, Method method = Method.Get);

        Task<T> ExecuteAsync<T>(RestRequest request, string baseUrl = null) where T : new();
    }
}
