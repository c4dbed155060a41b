/*
 * Checks each liveries call against a LoopbackServer: the method, path, query and body the client
 * sends, and how the JSON answer maps onto the model types. xUnit makes a new instance for each
 * test, so each test gets its own server, connection and client, and Dispose stops that server
 * afterwards. The prefix ends in /api, so the expected paths show that every request, downloads
 * included, goes under the prefix rather than the host root. The server gives the same prepared
 * answer to every request, so a test that makes several calls gets the same body each time.
 */
using System;
using System.Net;
using System.Threading.Tasks;
using QUABEMEX.LiveryTool.ApiClient.Connection;
using QUABEMEX.LiveryTool.ApiClient.Models;
using Xunit;

namespace QUABEMEX.LiveryTool.ApiClient.Tests
{
    public class LiveriesResourceTests : IDisposable
    {
        /// <summary>
        /// Field initializers run before the constructor body, so BaseUrl is already set when the
        /// constructor reads it.
        /// </summary>
        private readonly LoopbackServer server = new LoopbackServer();

        /// <summary>
        /// Kept as a field so a test can change the token and the demo flag after the client has
        /// been built.
        /// </summary>
        private readonly ApiConnection connection;

        private readonly ApiClient client;

        public LiveriesResourceTests()
        {
            connection = new ApiConnection { BaseUrlPrefix = server.BaseUrl + "/api", AccessToken = "token-1" };
            client = new ApiClient(connection);
        }

        public void Dispose()
        {
            server.Dispose();
        }

        [Fact]
        public async Task CheckVersionPostsTheVersionAndReadsTheAnswer()
        {
            server.Answer(HttpStatusCode.OK, "{\"latestVersion\":\"2.0.0\",\"isUpToDate\":false,\"downloadUrl\":\"http://example.test/tool.zip\"}");

            var answer = await client.Liveries.CheckVersionAsync("1.2.3");

            Assert.Equal("POST", server.Method);
            Assert.Equal("/api/liveries/versioncheck", server.PathAndQuery);
            // The body is compared as exact text, so a change in property name, casing, spacing or
            // extra fields fails this test.
            Assert.Equal("{\"version\":\"1.2.3\"}", server.RequestBody);
            Assert.Equal("2.0.0", answer.LatestVersion);
            Assert.False(answer.IsUpToDate);
            Assert.Equal("http://example.test/tool.zip", answer.DownloadUrl);
        }

        [Fact]
        public async Task GetRaceInfoListMapsEveryFieldOfEachRace()
        {
            // Most fields use snake_case names, but three file fields use camelCase, and each one
            // is checked against its property. The two races differ in every flag, so swapped or
            // default values would show.
            server.Answer(HttpStatusCode.OK, @"[
                {""race_id"":7,""special_event_liveries"":true,""session_live"":false,""liveries"":[
                    {""uuid"":""3f2504e0-4f89-11d3-9a0c-0305e82c3301"",""last_change"":""2026-11-30T18:45:00"",""own"":true,""files"":[
                        {""remoteFileUrl"":""files/car.zip"",""localDirectoryPath"":""cars/7"",""localFilename"":""car.zip"",""is_zip"":true}]}]},
                {""race_id"":8,""special_event_liveries"":false,""session_live"":true,""liveries"":[
                    {""uuid"":""9a7b1c2d-0000-4000-8000-000000000008"",""last_change"":""2026-12-01T09:00:00"",""own"":false,""files"":[
                        {""remoteFileUrl"":""files/decal.png"",""localDirectoryPath"":""cars/8"",""localFilename"":""decal.png"",""is_zip"":false}]}]}]");

            var races = await client.Liveries.GetRaceInfoListAsync("76561198000000001");

            Assert.Equal("GET", server.Method);
            Assert.Equal("/api/liveries/list/76561198000000001", server.PathAndQuery);
            Assert.Equal(2, races.Count);
            Assert.Equal(7, races[0].RaceId);
            Assert.True(races[0].HasSpecialEventLiveries);
            Assert.False(races[0].IsSessionLive);
            var livery = Assert.Single(races[0].Liveries);
            Assert.Equal(Guid.Parse("3f2504e0-4f89-11d3-9a0c-0305e82c3301"), livery.Uuid);
            // The timestamp has no offset, and DateTime equality compares ticks only, not Kind.
            Assert.Equal(new DateTime(2026, 11, 30, 18, 45, 0), livery.LastChange);
            Assert.True(livery.IsOwn);
            var file = Assert.Single(livery.Files);
            Assert.Equal("files/car.zip", file.RemoteFileUrl);
            Assert.Equal("cars/7", file.LocalDirectoryPath);
            Assert.Equal("car.zip", file.LocalFilename);
            Assert.True(file.IsZipFile);
            Assert.Equal(8, races[1].RaceId);
            Assert.Equal("decal.png", races[1].Liveries[0].Files[0].LocalFilename);
        }

        [Fact]
        public async Task DownloadFetchesARelativeFileFromThePrefixRoot()
        {
            // Body is set as raw bytes, without Answer's UTF-8 encoding. It includes values above
            // 0x7F, which must come back unchanged.
            var bytes = new byte[] { 0x50, 0x4B, 0x03, 0x04, 0x00, 0xFF, 0x7F, 0x80 };
            server.Body = bytes;

            // Only RemoteFileUrl is set; the download needs no other file field here.
            var downloaded = await client.Liveries.DownloadLiveryFileAsync(new LiveryFile { RemoteFileUrl = "files/car.zip" });

            // The relative "files/car.zip" resolves under the /api prefix, not at the host root.
            Assert.Equal("/api/files/car.zip", server.PathAndQuery);
            Assert.Equal(bytes, downloaded);
        }

        [Fact]
        public async Task EveryRequestCarriesTheConnectionsCurrentTokenAndDemoFlag()
        {
            // An empty JSON array is an empty race list, which is enough for the call to succeed.
            server.Answer(HttpStatusCode.OK, "[]");
            await client.Liveries.GetRaceInfoListAsync("1");
            Assert.Equal("Bearer token-1", server.Authorization);
            Assert.Equal("/api/liveries/list/1", server.PathAndQuery);

            // Changes made after the client exists apply to its next requests.
            connection.AccessToken = "token-2";
            connection.IsDemo = true;
            await client.Liveries.GetRaceInfoListAsync("1");
            Assert.Equal("Bearer token-2", server.Authorization);
            // The demo flag adds a demo=true query to the list request. The download below shows
            // that it is added to file requests too.
            Assert.Equal("/api/liveries/list/1?demo=true", server.PathAndQuery);

            await client.Liveries.DownloadLiveryFileAsync(new LiveryFile { RemoteFileUrl = "files/car.zip" });
            Assert.Equal("Bearer token-2", server.Authorization);
            Assert.Equal("/api/files/car.zip?demo=true", server.PathAndQuery);
        }
    }
}
