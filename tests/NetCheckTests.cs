using System;
using System.Diagnostics;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading;
using System.Threading.Tasks;
using System.Windows.Forms;
using NetCheck;
using NetCheckGUI;
using Xunit;

public class NetCheckTests : IClassFixture<BookServerFixture>
{
    private readonly BookServerFixture server;

    public NetCheckTests(BookServerFixture server)
    {
        this.server = server;
    }

    // A loopback proxy that answers one request with `reply` once `release` is set, counting its connections.
    private sealed class LoopbackProxy : IDisposable
    {
        private readonly TcpListener listener;
        public readonly ManualResetEventSlim Release = new ManualResetEventSlim(true);
        public int Connections;
        public int Port => ((IPEndPoint)listener.LocalEndpoint).Port;

        public LoopbackProxy(string reply, IPAddress address = null)
        {
            listener = new TcpListener(address ?? IPAddress.Loopback, 0);
            listener.Start();
            Task.Run(() =>
            {
                try
                {
                    while (true)
                    {
                        using (var client = listener.AcceptTcpClient())
                        {
                            Interlocked.Increment(ref Connections);
                            var stream = client.GetStream();
                            stream.Read(new byte[4096], 0, 4096);
                            Release.Wait();
                            var bytes = Encoding.ASCII.GetBytes(reply);
                            stream.Write(bytes, 0, bytes.Length);
                        }
                    }
                }
                catch (Exception) { } // stopped
            });
        }

        public void Dispose() => listener.Stop();
    }

    [Theory]
    [InlineData("HTTP/1.1 200 OK\r\nContent-Length: 0\r\n\r\n", null)]
    [InlineData("HTTP/1.1 404 Not Found\r\n\r\n", "404 (Not Found)のステータスコード")]
    [InlineData("HTTP/1.1 503 Service Unavailable\r\n\r\n", "503 Service Unavailableのステータスコード")]
    [InlineData("HTTP/1.1 599 Odd\r\n\r\n", "599のステータスコード")]
    [InlineData("no status line", "接続検証でエラーが見つかりました")]
    public void ConnectTestJudgesTheStatusLine(string reply, string expected)
    {
        using (var proxy = new LoopbackProxy(reply))
        {
            var error = HttpTest.ConnectTest("kids.yahoo.co.jp", "127.0.0.1", proxy.Port, 3000);
            if (expected == null)
            {
                Assert.Null(error);
            }
            else
            {
                Assert.Contains(expected, error.DignosticMessage + error.DignosticMessage2);
            }
        }
    }

    [Fact]
    public void ConnectTestReachesAnIPv6Proxy()
    {
        using (var proxy = new LoopbackProxy("HTTP/1.1 200 OK\r\n\r\n", IPAddress.IPv6Loopback))
        {
            Assert.Null(HttpTest.ConnectTest("kids.yahoo.co.jp", "::1", proxy.Port, 3000));
        }
    }

    [Theory]
    [InlineData("127.0.0.1", TCPErrorCategory.ConnectError, 50)]        // nothing listens on the port
    [InlineData("127.0.0.300", TCPErrorCategory.IpAddressError, 51)]
    [InlineData("proxy..invalid", TCPErrorCategory.DnsError, 53)]  // fails in the resolver itself: no query leaves the machine
    public void ConnectTestReportsAnUnreachableProxy(string proxy, TCPErrorCategory category, int messageNo)
    {
        var error = HttpTest.ConnectTest("kids.yahoo.co.jp", proxy, BookServerFixture.FreePort(), 3000);

        Assert.Equal(category, error.TcpErrorCategory);
        Assert.Equal(messageNo, error.MessageNo);
    }

    private static void PumpUntil(Func<bool> done, int milliseconds = 20000)
    {
        var watch = Stopwatch.StartNew();
        while (!done() && watch.ElapsedMilliseconds < milliseconds)
        {
            Application.DoEvents();
            Thread.Sleep(20);
        }
    }

    private static void WithForm(NetCheckModel model, Action<NetCheckForm> drive)
    {
        var previous = SynchronizationContext.Current;
        SynchronizationContext.SetSynchronizationContext(new WindowsFormsSynchronizationContext());
        try
        {
            using (var form = new NetCheckForm(model))
            {
                form.Show();
                drive(form);
            }
        }
        finally
        {
            SynchronizationContext.SetSynchronizationContext(previous);
        }
    }

    [Theory]
    [InlineData("manual", "  http:接続: 127.0.0.1  - 正常")]
    [InlineData("stopped", "プロキシーサーバへの接続に失敗しました。")]
    public void FormRunsTheChecksAndListsTheResults(string mode, string expected)
    {
        int port = mode == "stopped" ? BookServerFixture.FreePort() : server.Port;
        var model = new NetCheckModel(NetCheckModel.ProxyType.ManualProxy, "127.0.0.1", port, $"http://127.0.0.1:{port}/");

        WithForm(model, form =>
        {
            var bar = form.Controls.OfType<ProgressBar>().Single();
            var text = form.Controls.OfType<TextBox>().Single();
            PumpUntil(() => text.Text != "");

            Assert.Equal(bar.Maximum, bar.Value);
            Assert.Contains("ネットワークインターフェース情報", text.Text);
            Assert.Contains("  http:接続: kids.yahoo.co.jp  - " + (mode == "stopped" ? "失敗" : "正常"), text.Text);
            Assert.Contains(expected, text.Text);
        });
    }

    [Fact]
    public void ClosingTheFormCancelsTheRun()
    {
        using (var proxy = new LoopbackProxy("HTTP/1.1 200 OK\r\n\r\n"))
        {
            proxy.Release.Reset();
            var model = new NetCheckModel(NetCheckModel.ProxyType.ManualProxy, "127.0.0.1", proxy.Port, "http://127.0.0.1/");
            WithForm(model, form =>
            {
                PumpUntil(() => proxy.Connections == 1); // the first web check waits for the proxy
                form.Close();
            });
            proxy.Release.Set();
            PumpUntil(() => proxy.Connections > 1, 2000);

            Assert.Equal(1, proxy.Connections); // the endpoint check never started
        }
    }
}
