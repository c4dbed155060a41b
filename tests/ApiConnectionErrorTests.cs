/*
 * Checks how failures reach a caller of the liveries resource. An error status with a JSON body
 * becomes an ApiException that carries the body's message and the status code. A refused
 * connection surfaces as HttpRequestException, and a cut-off JSON body on a 200 answer throws a
 * Newtonsoft JsonException.
 */
using System.Net;
using System.Net.Http;
using System.Threading.Tasks;
using QUABEMEX.LiveryTool.ApiClient.Connection;
using Newtonsoft.Json;
using Xunit;

namespace QUABEMEX.LiveryTool.ApiClient.Tests
{
    public class ApiConnectionErrorTests
    {
        private static ApiClient ClientFor(string baseUrl)
        {
            return new ApiClient(new ApiConnection { BaseUrlPrefix = baseUrl, AccessToken = "token-1" });
        }

        [Fact]
        public async Task ErrorStatusThrowsApiExceptionWithTheServersMessage()
        {
            using (var server = new LoopbackServer())
            {
                server.Answer(HttpStatusCode.BadRequest, "{\"success\":false,\"message\":\"nope\"}");

                var error = await Assert.ThrowsAsync<ApiException>(() => ClientFor(server.BaseUrl).Liveries.GetRaceInfoListAsync("1"));

                Assert.Equal("nope", error.Message);
                Assert.Equal(HttpStatusCode.BadRequest, error.StatusCode);
            }
        }

        [Fact]
        public async Task NothingListeningThrowsTheTransportError()
        {
            // FreePort releases the port before it returns, so nothing listens there and the
            // connection is refused.
            var client = ClientFor("http://127.0.0.1:" + LoopbackServer.FreePort());

            await Assert.ThrowsAsync<HttpRequestException>(() => client.Liveries.CheckVersionAsync("1.2.3"));
        }

        [Fact]
        public async Task InvalidJsonInASuccessThrows()
        {
            using (var server = new LoopbackServer())
            {
                server.Answer(HttpStatusCode.OK, "{\"latestVersion\":");

                // ThrowsAnyAsync also accepts subclasses, because the parser may raise a derived
                // type such as JsonReaderException.
                await Assert.ThrowsAnyAsync<JsonException>(() => ClientFor(server.BaseUrl).Liveries.CheckVersionAsync("1.2.3"));
            }
        }
    }
}
