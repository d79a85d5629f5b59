/*
 * Runs WebApiHelp and HttpHelper against a local HTTP server with canned replies. The LadderServer
 * fixture is built once for the test class and points the static WebApiHelp.ServerUrl at itself.
 * Every test therefore depends on that shared setting, and relative paths such as api/cpu resolve
 * against it. A background thread answers requests one at a time until the fixture closes the
 * listener.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading;
using Xunit;
using 天梯图软件.Code;
using 天梯图软件.Modules;

namespace 天梯图软件.Tests
{
    /// <summary> Answers fixed replies on 127.0.0.1 in place of the ladder server; unknown paths get 404. </summary>
    public sealed class LadderServer : IDisposable
    {
        /// <summary>
        /// The first entry has a null mark and no TDP, and the second has both, which covers
        /// nullable and decimal parsing.
        /// </summary>
        public const string CpuJson = "[{\"id\":1,\"name\":\"龙芯 3A6000\",\"mark\":null},{\"id\":2,\"name\":\"i5\",\"mark\":12000,\"TDP\":65.5}]";
        /// <summary>
        /// Keys are matched against the request's absolute path, so any query string is ignored.
        /// </summary>
        private readonly Dictionary<string, Tuple<int, string>> replies = new Dictionary<string, Tuple<int, string>>
        {
            { "/api/cpu", Tuple.Create(200, CpuJson) },
            { "/api/fail", Tuple.Create(500, "服务器错误") },
        };
        private readonly HttpListener listener = new HttpListener();

        public LadderServer()
        {
            // Binding to port 0 lets the system pick a free port, which is read and then released
            // for HttpListener to claim.
            TcpListener probe = new TcpListener(IPAddress.Loopback, 0);
            probe.Start();
            int port = ((IPEndPoint)probe.LocalEndpoint).Port;
            probe.Stop();
            // An HttpListener prefix must end with a slash, and this also lets relative paths be
            // appended directly.
            WebApiHelp.ServerUrl = "http://127.0.0.1:" + port + "/";
            listener.Prefixes.Add(WebApiHelp.ServerUrl);
            listener.Start();
            new Thread(Serve) { IsBackground = true }.Start();
        }

        private void Serve()
        {
            while (true)
            {
                HttpListenerContext context;
                // GetContext throws once Dispose closes the listener, and returning here ends the
                // thread.
                try { context = listener.GetContext(); }
                catch (Exception) { return; }
                Tuple<int, string> reply;
                if (!replies.TryGetValue(context.Request.Url.AbsolutePath, out reply))
                    reply = Tuple.Create(404, "not found");
                byte[] body = Encoding.UTF8.GetBytes(reply.Item2);
                context.Response.StatusCode = reply.Item1;
                context.Response.OutputStream.Write(body, 0, body.Length);
                context.Response.Close();
            }
        }

        public void Dispose()
        {
            listener.Close();
        }
    }

    public class LadderServerTests : IClassFixture<LadderServer>
    {
        [Fact]
        public void GetDeserializesTheCpuList()
        {
            Tuple<List<cpu>, string> result = WebApiHelp.Get<List<cpu>>("api/cpu");

            Assert.Null(result.Item2);
            Assert.Equal(new[] { "龙芯 3A6000", "i5" }, result.Item1.ConvertAll(c => c.name));
            Assert.Null(result.Item1[0].mark);
            Assert.Equal(12000, result.Item1[1].mark);
            Assert.Equal(65.5m, result.Item1[1].TDP);
        }

        [Fact]
        public void GetReturnsTheBodyOnAnErrorStatus()
        {
            Tuple<List<cpu>, string> result = WebApiHelp.Get<List<cpu>>("api/fail");

            Assert.Null(result.Item1);
            Assert.Equal("服务器错误", result.Item2);
        }

        [Fact]
        public void DownLoadFileSavesTheBytesOrReturnsFalse()
        {
            string file = Path.GetTempFileName();

            // The saved file must match the served bytes exactly. A path that gets 404 makes
            // DownLoadFile return false.
            Assert.True(WebApiHelp.DownLoadFile("api/cpu", file));
            Assert.Equal(Encoding.UTF8.GetBytes(LadderServer.CpuJson), File.ReadAllBytes(file));
            Assert.False(WebApiHelp.DownLoadFile("api/missing", file));
        }

        [Fact]
        public void GetHtmlReadsUtf8AndThrowsOnAnErrorStatus()
        {
            // getHtml takes a full URL and must decode UTF-8 to return the non-ASCII names intact.
            // A 500 status raises WebException instead of returning the body.
            Assert.Equal(LadderServer.CpuJson, HttpHelper.getHtml(WebApiHelp.ServerUrl + "api/cpu"));
            Assert.Throws<WebException>(() => HttpHelper.getHtml(WebApiHelp.ServerUrl + "api/fail"));
        }
    }
}
