/*
 * Serves fixture JSON over real HTTP. The constructor picks a free loopback port, starts an
 * HttpListener on it and runs the request loop on a background task until Dispose closes the
 * listener.
 */
namespace Braroro.Elvovia.TC.Omnia.WazeTravelTimeAdapter.Tests
{
    #region Using Directives

    using System;
    using System.Collections.Generic;
    using System.Net;
    using System.Net.Sockets;
    using System.Text;
    using System.Threading.Tasks;

    #endregion

    /// <summary>
    /// Serves the given feed texts by name on 127.0.0.1; any other name answers 404.
    /// </summary>
    internal sealed class FeedServer : IDisposable
    {
        private readonly HttpListener listener = new HttpListener();
        private readonly Dictionary<string, string> feeds;

        public FeedServer(Dictionary<string, string> feeds)
        {
            this.feeds = feeds;
            var probe = new TcpListener(IPAddress.Loopback, 0);
            probe.Start();
            BaseAddress = $"http://127.0.0.1:{((IPEndPoint)probe.LocalEndpoint).Port}/";
            probe.Stop();
            listener.Prefixes.Add(BaseAddress);
            listener.Start();
            Task.Run(Serve);
        }

        public string BaseAddress { get; }

        private async Task Serve()
        {
            while (listener.IsListening)
            {
                HttpListenerContext context = await listener.GetContextAsync();
                // The key is the path without its leading slash, so /north.json looks up
                // north.json. A hit is written with the default 200 status.
                if (feeds.TryGetValue(context.Request.Url.AbsolutePath.TrimStart('/'), out string feed))
                {
                    await context.Response.OutputStream.WriteAsync(Encoding.UTF8.GetBytes(feed));
                }
                else
                {
                    context.Response.StatusCode = 404;
                }
                context.Response.Close();
            }
        }

        public void Dispose() => listener.Close();
    }
}
