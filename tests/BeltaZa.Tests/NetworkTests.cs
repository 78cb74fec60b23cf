/*
 * Tests the mail helper and the SOAP compression attribute against small servers that run in the
 * test process on the loopback address. MailServiceTests carries out a minimal SMTP conversation
 * on a background task and returns the DATA text for the assertions. WSCompressionTests starts an
 * HttpListener on a free port, gunzips the request, and answers with a gzipped SOAP envelope. In
 * both tests the server is listening before the client call and is stopped in a finally block.
 */
using System;
using System.IO;
using System.IO.Compression;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading.Tasks;
using System.Web.Services;
using System.Web.Services.Protocols;
using BeltaZa.Framework.Universal.Mail;
using WSSoapCompression;
using Xunit;

namespace BeltaZa.Tests
{
    public class MailServiceTests
    {
        /// <summary>A one-message SMTP listener on 127.0.0.1:25 that returns what DATA carried.</summary>
        private static Task<string> ReceiveOneMessage(TcpListener listener)
        {
            // Runs on a pool thread so the test thread can make the blocking SMTPSend call at the
            // same time.
            return Task.Run(() =>
            {
                using (TcpClient client = listener.AcceptTcpClient())
                using (var reader = new StreamReader(client.GetStream(), Encoding.ASCII))
                using (var writer = new StreamWriter(client.GetStream(), Encoding.ASCII) { AutoFlush = true, NewLine = "\r\n" })
                {
                    var data = new StringBuilder();
                    // The 220 greeting comes first because an SMTP client waits for it before
                    // sending any command.
                    writer.WriteLine("220 test");
                    string line;
                    while ((line = reader.ReadLine()) != null)
                    {
                        // Every command other than DATA and QUIT is simply acknowledged with 250.
                        if (line.StartsWith("DATA"))
                        {
                            writer.WriteLine("354 go on");
                            while ((line = reader.ReadLine()) != ".") data.AppendLine(line);
                            writer.WriteLine("250 queued");
                        }
                        else if (line.StartsWith("QUIT"))
                        {
                            writer.WriteLine("221 bye");
                            break;
                        }
                        else
                        {
                            writer.WriteLine("250 ok");
                        }
                    }
                    // If the client closes the connection without QUIT, ReadLine returns null and
                    // the DATA collected so far is returned.
                    return data.ToString();
                }
            });
        }

        [Fact]
        public void SendsTheMessageToTheSmtpServer()
        {
            var listener = new TcpListener(IPAddress.Loopback, 25);
            // Listening starts before SMTPSend, so its connection is queued and then accepted by
            // the background task.
            listener.Start();
            try
            {
                Task<string> received = ReceiveOneMessage(listener);
                MailService.SMTPSend("carol@example.com", "noreply@example.com", "BeltaZa", "Break time", "Stand up and stretch", "127.0.0.1", string.Empty, string.Empty);
                // The wait is bounded so a stalled conversation fails the test instead of hanging
                // it.
                Assert.True(received.Wait(10000));
                Assert.Contains("Subject: Break time", received.Result);
                Assert.Contains("carol@example.com", received.Result);
                Assert.Contains("Stand up and stretch", received.Result);
            }
            finally
            {
                listener.Stop();
            }
        }
    }

    /// <summary>
    /// A hand-written SOAP client whose Echo method carries the WSCompression attribute at Maximum,
    /// which is the attribute under test.
    /// </summary>
    [WebServiceBinding(Name = "EchoSoap", Namespace = "http://tempuri.org/")]
    public class EchoClient : SoapHttpClientProtocol
    {
        [SoapDocumentMethod("http://tempuri.org/Echo", RequestNamespace = "http://tempuri.org/", ResponseNamespace = "http://tempuri.org/")]
        [WSCompression(CompressionLevels.Maximum)]
        public string Echo(string text)
        {
            // Invoke returns the response values as an array; element 0 is the EchoResult string.
            return (string)Invoke("Echo", new object[] { text })[0];
        }
    }

    public class WSCompressionTests
    {
        [Fact]
        public void CompressedSoapCallSendsGzipAndReadsAGzippedReply()
        {
            // The port is chosen first so the listener prefix and the client URL agree.
            int port = FreePort();
            var listener = new HttpListener();
            listener.Prefixes.Add("http://127.0.0.1:" + port + "/");
            listener.Start();
            byte[] requestBody = null;
            Task server = Task.Run(() =>
            {
                HttpListenerContext context = listener.GetContext();
                var raw = new MemoryStream();
                context.Request.InputStream.CopyTo(raw);
                requestBody = raw.ToArray();
                // The request body must be gzip data; GZipStream throws while reading it
                // otherwise.
                string request = new StreamReader(new GZipStream(new MemoryStream(requestBody), CompressionMode.Decompress)).ReadToEnd();
                // 6 is the length of "<text>", so this skips past the opening tag to the value
                // that was sent.
                string text = request.Substring(request.IndexOf("<text>") + 6);
                text = text.Substring(0, text.IndexOf("</text>"));
                string reply = "<?xml version=\"1.0\" encoding=\"utf-8\"?><soap:Envelope xmlns:soap=\"http://schemas.xmlsoap.org/soap/envelope/\"><soap:Body>" +
                    "<EchoResponse xmlns=\"http://tempuri.org/\"><EchoResult>echo " + text + "</EchoResult></EchoResponse></soap:Body></soap:Envelope>";
                var zipped = new MemoryStream();
                // leaveOpen true keeps zipped usable after the GZipStream is disposed, and
                // disposing it writes the final gzip block.
                using (var gz = new GZipStream(zipped, CompressionMode.Compress, true))
                {
                    byte[] bytes = Encoding.UTF8.GetBytes(reply);
                    gz.Write(bytes, 0, bytes.Length);
                }
                context.Response.ContentType = "text/xml; charset=utf-8";
                // The content length is the compressed size, not the size of the reply text.
                context.Response.ContentLength64 = zipped.Length;
                context.Response.OutputStream.Write(zipped.ToArray(), 0, (int)zipped.Length);
                context.Response.Close();
            });
            try
            {
                var client = new EchoClient { Url = "http://127.0.0.1:" + port + "/Echo.asmx" };
                Assert.Equal("echo hello", client.Echo("hello"));
                // Waiting for the server task makes sure requestBody is assigned before it is
                // read.
                Assert.True(server.Wait(5000));
                // 0x1f 0x8b are the gzip magic bytes, so the request went out compressed.
                Assert.Equal(0x1f, requestBody[0]);
                Assert.Equal(0x8b, requestBody[1]);
            }
            finally
            {
                listener.Stop();
            }
        }

        private static int FreePort()
        {
            // Port 0 lets the system pick an unused port, which is read back from LocalEndpoint
            // before the probe stops.
            var probe = new TcpListener(IPAddress.Loopback, 0);
            probe.Start();
            int port = ((IPEndPoint)probe.LocalEndpoint).Port;
            probe.Stop();
            return port;
        }
    }
}
