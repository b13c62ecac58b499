// The HTTP plumbing of the two web stand-ins here (a Cello's web server, the firmware cloud):
// an HttpListener on one prefix that answers one request after the other.
using System;
using System.IO;
using System.Net;
using System.Text;
using System.Threading;

namespace CelloWeb
{
    public abstract class HttpStandIn
    {
        private readonly HttpListener _listener = new HttpListener();

        protected HttpStandIn(string prefix)
        {
            _listener.Prefixes.Add(prefix);
        }

        public void Start()
        {
            _listener.Start();
            new Thread(() =>
            {
                while (true)
                {
                    HttpListenerContext context;
                    try
                    {
                        context = _listener.GetContext();
                    }
                    catch (Exception)
                    {
                        return; // stopped
                    }

                    try
                    {
                        var body = new MemoryStream();
                        context.Request.InputStream.CopyTo(body);
                        Handle(context.Request, body.ToArray(), context.Response);
                    }
                    catch (Exception e)
                    {
                        Reply(context.Response, 500, e.Message);
                    }
                }
            }) { IsBackground = true }.Start();
        }

        public void Stop()
        {
            _listener.Close();
        }

        /// <summary>The request's path below the prefix, without slashes around it.</summary>
        protected static string PathOf(HttpListenerRequest request) => request.Url.AbsolutePath.Trim('/');

        protected abstract void Handle(HttpListenerRequest request, byte[] body, HttpListenerResponse response);

        protected static void Reply(HttpListenerResponse response, int status, string text, string contentType = "text/plain; charset=utf-8")
        {
            Reply(response, status, Encoding.UTF8.GetBytes(text), contentType);
        }

        protected static void Reply(HttpListenerResponse response, int status, byte[] data, string contentType)
        {
            try
            {
                response.StatusCode = status;
                response.ContentType = contentType;
                response.ContentLength64 = data.Length;
                response.OutputStream.Write(data, 0, data.Length);
                response.Close();
            }
            catch (Exception)
            {
                // the client has gone
            }
        }
    }
}
