/*
 * Base for resources that forwards execution to the connection, with the resource's UrlPath as the
 * path below the base prefix.
 */
using System.Threading.Tasks;
using QUABEMEX.LiveryTool.ApiClient.Connection;
using RestSharp;

namespace QUABEMEX.LiveryTool.ApiClient.Resources
{
    public abstract class ResourceBase
    {
        public abstract string UrlPath { get; }

        protected Task<T> ExecuteAsync<T>(IApiConnection connection, RestRequest request) where T: new()
        {
            return connection.ExecuteAsync<T>(request, UrlPath);
        }
    }
}
