/*
 * Sends one HttpWebRequest, with an optional raw Cookie header, Referer and url-encoded form body,
 * and copies the response's status, Location, Set-Cookie, content type and whole body into fields
 * the site tests assert on.
 */
using System.IO;
using System.Net;
using System.Text;
using System.Text.RegularExpressions;

namespace Jalmerel.Federation.Tests
{
    /// <summary>
    /// One HTTP request to a running site, redirects not followed.
    /// </summary>
    public class Http
    {
        public HttpStatusCode Status;
        public string Location;
        /// <summary>
        /// Empty, never null, when the response sets no cookie, so FederationCookie can run its
        /// regex on it.
        /// </summary>
        public string SetCookie;
        public string ContentType;
        public string Body;

        /// <summary>
        /// The federation cookie that the response sets, "name=token", or empty
        /// </summary>
        public string FederationCookie
        {
            get
            {
                // The match stops before the first ';', leaving the cookie's attributes out; with
                // no match Value is an empty string.
                return Regex.Match(SetCookie, "JalmerelFederation=[^;]+").Value;
            }
        }

        public static Http Request(string url, string cookie = null, string referer = null, string form = null)
        {
            HttpWebRequest request = (HttpWebRequest)WebRequest.Create(url);
            // Left off so the tests see the 302 itself, its Location and the cookie set with it.
            request.AllowAutoRedirect = false;
            if (cookie != null)
            {
                request.Headers.Add(HttpRequestHeader.Cookie, cookie);
            }
            if (referer != null)
            {
                request.Referer = referer;
            }
            // A form makes the request a POST; without one it stays a GET.
            if (form != null)
            {
                byte[] content = Encoding.UTF8.GetBytes(form);
                request.Method = "POST";
                request.ContentType = "application/x-www-form-urlencoded";
                using (Stream stream = request.GetRequestStream())
                {
                    stream.Write(content, 0, content.Length);
                }
            }
            HttpWebResponse response;
            try
            {
                response = (HttpWebResponse)request.GetResponse();
            }
            catch (WebException ex) when (ex.Response != null)
            {
                response = (HttpWebResponse)ex.Response;
            }
            using (response)
            using (StreamReader reader = new StreamReader(response.GetResponseStream()))
            {
                return new Http
                {
                    Status = response.StatusCode,
                    Location = response.Headers[HttpResponseHeader.Location],
                    SetCookie = response.Headers[HttpResponseHeader.SetCookie] ?? string.Empty,
                    ContentType = response.ContentType,
                    Body = reader.ReadToEnd()
                };
            }
        }
    }
}
