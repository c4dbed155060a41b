/*
 * Holds the shared connection settings and turns requests into typed results. ExecuteAsync joins
 * BaseUrlPrefix with the resource path, builds a RestSharp client stamped with the entry
 * assembly's name and version and a bearer token, sends the request, then passes the raw reply to
 * Deserialize. Deserialize either parses the JSON body into T or, for status 400 and above, wraps
 * the server's message in an ApiException that ExecuteAsync rethrows. Requests built through
 * CreateRequest also carry the demo flag.
 */
using System;
using System.Net;
using System.Net.Http;
using System.Reflection;
using System.Threading.Tasks;
using QUABEMEX.LiveryTool.ApiClient.Extensions;
using QUABEMEX.LiveryTool.ApiClient.Models;
using Newtonsoft.Json;
using RestSharp;

namespace QUABEMEX.LiveryTool.ApiClient.Connection
{
    public class ApiConnection : IApiConnection
    {
        public string BaseUrlPrefix { get; set; }

        public string AccessToken { get; set; }

        public bool IsDemo { get; set; }

        public RestClient GetRestClient()
        {
            return GetRestClient(BaseUrlPrefix);
        }

        public RestClient GetRestClient(string baseUrl)
        {
            return GetRestClient(baseUrl, null);
        }

        public RestClient GetRestClient(string baseUrl, HttpClient httpClient)
        {
            // Without an entry assembly no client can be built, so every request fails here.
            var entryAssembly = Assembly.GetEntryAssembly();
            if (entryAssembly == null)
            {
                throw new Exception("Could not find entry assembly.");
            }

            var assemblyName = entryAssembly.GetName();
            var name = assemblyName.Name;
            var version = assemblyName.Version.ToString();
            var userAgent = name + "-" + version;

            var clientOptions = new RestClientOptions(baseUrl)
            {
                UserAgent = userAgent
            };
            // A supplied HttpClient makes RestSharp send through it instead of creating its own.
            var client = httpClient != null ? new RestClient(httpClient, clientOptions) : new RestClient(clientOptions);
            // The header is fixed per client, built from the token current at this call.
            client.AddDefaultHeader("Authorization", "Bearer " + AccessToken);
            return client;
        }

        public RestRequest CreateRequest(string resource, Method method = Method.Get)
        {
            var request = new RestRequest(resource, method);
            if (IsDemo)
            {
                request.AddQueryParameter("demo", "true");
            }

            return request;
        }

        public async Task<T> ExecuteAsync<T>(RestRequest request, string baseUrl = null) where T : new()
        {
            // string.Join keeps the slash even for a null path: prefix P with liveries/ gives
            // P/liveries/, and a null path gives P/.
            var url = string.Join("/", BaseUrlPrefix, baseUrl);
            // A new client is built per call, so token and prefix changes take effect on the next
            // request; it is disposed once the response is read, releasing its connections.
            RestResponse raw;
            using (var client = GetRestClient(url))
            {
                raw = await client.ExecuteAsync(request);
            }

            var response = Deserialize<T>(request, raw);
            if (response.ErrorException != null)
            {
                throw response.ErrorException;
            }

            return response.Data;
        }

        private RestResponse<T> Deserialize<T>(RestRequest request, RestResponse raw)
        {
            // Declared outside the try so the catch can reuse a partly filled copy.
            RestResponse<T> response = null;

            try
            {
                response = raw.CopyResponse<T>();
                response.Request = request;

                // RestSharp sets ErrorException on every error status too, so those still get the
                // ApiException below; transport failures keep their own exception.
                if (response.ErrorException == null || response.StatusCode >= HttpStatusCode.BadRequest)
                {
                    if (response.StatusCode >= HttpStatusCode.BadRequest)
                    {
                        // An empty body gives a null object and so the default exception message;
                        // malformed JSON throws and the catch records that error instead.
                        var responseObj = JsonConvert.DeserializeObject<ResponseBase>(response.Content);
                        var apiException = new ApiException(responseObj?.Message) { StatusCode = raw.StatusCode };
                        response.ResponseStatus = ResponseStatus.Error;
                        response.ErrorMessage = apiException.Message;
                        response.ErrorException = apiException;
                    }
                    else
                    {
                        // A parse failure here is caught below and becomes the thrown error.
                        response.Data = JsonConvert.DeserializeObject<T>(response.Content);
                    }
                }
            }
            catch (Exception ex)
            {
                // If copying the reply itself failed, an empty response is made so the error can
                // still be returned.
                if (response == null)
                {
                    response = new RestResponse<T>();
                }

                response.ResponseStatus = ResponseStatus.Error;
                response.ErrorMessage = ex.Message;
                response.ErrorException = ex;
            }

            return response;
        }
    }
}
