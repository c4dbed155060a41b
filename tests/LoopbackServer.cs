/*
 * An HTTP listener for tests that serves one request at a time. The constructor picks a free
 * loopback port, starts HttpListener on it and starts Serve on the thread pool. Serve accepts
 * requests until the listener is closed. Each request overwrites the recorded method, path with
 * query, Authorization header and body. It is then answered with whatever Status and Body hold at
 * that moment, with a JSON content type every time.
 */
using System;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading.Tasks;

namespace QUABEMEX.LiveryTool.ApiClient.Tests
{
    /// <summary>
    /// HTTP server on 127.0.0.1 and a free port that answers every request with a prepared status
    /// and body, and records the last request it got.
    /// </summary>
    public sealed class LoopbackServer : IDisposable
    {
        private readonly HttpListener listener = new HttpListener();

        public string BaseUrl { get; }

        public HttpStatusCode Status { get; set; } = HttpStatusCode.OK;

        public byte[] Body { get; set; } = new byte[0];

        public string Method { get; private set; }

        public string PathAndQuery { get; private set; }

        public string Authorization { get; private set; }

        public string RequestBody { get; private set; }

        public LoopbackServer()
        {
            BaseUrl = "http://127.0.0.1:" + FreePort();
            listener.Prefixes.Add(BaseUrl + "/");
            listener.Start();
            // Serve is not awaited; it keeps running until Dispose closes the listener.
            Task.Run(Serve);
        }

        public void Answer(HttpStatusCode status, string json)
        {
            Status = status;
            Body = Encoding.UTF8.GetBytes(json);
        }

        public static int FreePort()
        {
            // Port 0 lets the operating system pick an unused port. The probe is stopped at once,
            // so only the number is kept.
            var socket = new TcpListener(IPAddress.Loopback, 0);
            socket.Start();
            var port = ((IPEndPoint)socket.LocalEndpoint).Port;
            socket.Stop();
            return port;
        }

        private async Task Serve()
        {
            while (listener.IsListening)
            {
                HttpListenerContext context;
                try
                {
                    // Closing the listener makes this wait throw, which ends the loop; any other
                    // accept failure also stops serving.
                    context = await listener.GetContextAsync();
                }
                catch (Exception)
                {
                    return;
                }

                var request = context.Request;
                // The record is written before the response, so it is complete by the time the
                // client's call returns.
                Method = request.HttpMethod;
                PathAndQuery = request.Url.PathAndQuery;
                Authorization = request.Headers["Authorization"];
                using (var reader = new StreamReader(request.InputStream))
                {
                    RequestBody = await reader.ReadToEndAsync();
                }

                // Status and Body are read again for each request, so calling Answer between calls
                // changes the next reply.
                context.Response.StatusCode = (int)Status;
                context.Response.ContentType = "application/json";
                await context.Response.OutputStream.WriteAsync(Body, 0, Body.Length);
                context.Response.Close();
            }
        }

        public void Dispose()
        {
            listener.Close();
        }
    }
}
