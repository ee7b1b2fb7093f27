/*
 * Query an authorization server over HTTP and turn its JSON replies into typed bodies for IPv4
 * authorization, SID authorization and usage counts. Each client's constructor fixes the server
 * address, and each http_ method calls send, which builds the request, records the status and raw
 * body, and then calls the virtual deserialize to fill m_getBody. m_status, m_error and m_getBody
 * are overwritten by every call, so they must be read before the same client sends again. Bipv4
 * runs send on a thread-pool task, so its fields are filled only once that task has finished.
 */
using System;
using System.Configuration;
using System.IO;
using System.Net;
using System.Runtime.Serialization.Json;
using System.Text;
using System.Threading.Tasks;

namespace NetworkAuth
{
    /// <summary>
    /// 認証サーバの応答 (IPv4 認可)
    /// </summary>
    class jsonBipv4
    {
        public string name { get; set; }
        public string policy { get; set; }
        public string id { get; set; }
        public string rex { get; set; }
        public DateTime EffectiveDate { get; set; }
    }

    /// <summary>
    /// 認証サーバの応答 (SID 認可)
    /// </summary>
    class jsonBsid
    {
        public string name { get; set; }
        public string id { get; set; }
        public string rex { get; set; }
        public DateTime EffectiveDate { get; set; }
        public string friendlyName { get; set; }
    }

    /// <summary>
    /// 認証サーバの応答 (利用回数)
    /// </summary>
    class jsonBcnt
    {
        public string cnt { get; set; }
    }

    /// <summary>
    /// 認証サーバとの HTTP 通信。m_error は nAuth と同じコード (0 正常、1 通信の失敗)。
    /// The server's address is the "authServerUrl" appSetting when there is one, else the URL the caller names.
    /// </summary>
    abstract class AuthClient<TBody> : IDisposable where TBody : class
    {
        public const int e_NONE = 0;
        public const int e_NETWORK = 1;

        public string m_baseUrl { get; set; }
        public HttpStatusCode m_status { get; set; }
        /// <summary>
        /// Set to e_NETWORK only when no HTTP response arrives at all; an HTTP error status leaves
        /// it at e_NONE with the code in m_status.
        /// </summary>
        public int m_error { get; set; } = e_NONE;
        public TBody m_getBody { get; set; }
        private string m_body;

        protected AuthClient(string a_baseUrl)
        {
            m_baseUrl = (ConfigurationManager.AppSettings["authServerUrl"] ?? a_baseUrl).TrimEnd('/');
        }

        /// <summary>
        /// Sends one request; the status code is kept in m_status and returned, the body of a 200 in m_getBody.
        /// </summary>
        protected HttpStatusCode send(string method, string path, string query, int timeoutMilliseconds = 30000)
        {
            // Cleared first so that a failed call never leaves an earlier call's results behind.
            m_error = e_NONE;
            m_body = null;
            m_getBody = null;
            try
            {
                // For GET the query goes after "?" in the URL; for POST the URL has no query and
                // the same string is sent as the form body.
                HttpWebRequest request = (HttpWebRequest)WebRequest.Create(m_baseUrl + path + (method == "GET" ? "?" + query : ""));
                request.Method = method;
                request.Timeout = timeoutMilliseconds;
                if (method == "POST")
                {
                    byte[] form = Encoding.UTF8.GetBytes(query);
                    request.ContentType = "application/x-www-form-urlencoded";
                    request.ContentLength = form.Length;
                    using (Stream stream = request.GetRequestStream())
                    {
                        stream.Write(form, 0, form.Length);
                    }
                }
                using (HttpWebResponse response = (HttpWebResponse)request.GetResponse())
                {
                    m_status = response.StatusCode;
                    m_body = new StreamReader(response.GetResponseStream(), Encoding.UTF8).ReadToEnd();
                }
            }
            catch (WebException ex) when (ex.Response is HttpWebResponse response)
            {
                // Non-success statuses arrive as a WebException that carries the response; the
                // code is kept but the body is not read, so m_getBody stays null. A 403 gives
                // m_status Forbidden with m_error still 0.
                m_status = response.StatusCode;
                response.Close();
            }
            catch (Exception)
            {
                // Timeouts, name-resolution failures and any other exception give status 0 and
                // e_NETWORK.
                m_status = 0;
                m_error = e_NETWORK;
            }
            // Runs on every path, including failures, through the virtual call, so a subclass's
            // override also sees empty results.
            deserialize();
            return m_status;
        }

        protected static string query(string szId, string szAppName, string szVersion = null)
        {
            // A null id or app name is sent as empty, and values are percent-encoded: query("a b",
            // "X") gives "id=a%20b&app=X", and adding version "1.0" appends "&version=1.0".
            string q = "id=" + Uri.EscapeDataString(szId ?? "") + "&app=" + Uri.EscapeDataString(szAppName ?? "");
            return szVersion == null ? q : q + "&version=" + Uri.EscapeDataString(szVersion);
        }

        /// <summary>
        /// Parses the body of a 200 into m_getBody; null when there is none or it does not parse.
        /// </summary>
        public virtual void deserialize()
        {
            m_getBody = null;
            if (m_status != HttpStatusCode.OK || string.IsNullOrEmpty(m_body))
            {
                return;
            }
            try
            {
                // Dates must have this exact shape with no time zone; any other shape makes
                // ReadObject throw, which leaves the body null.
                var settings = new DataContractJsonSerializerSettings { DateTimeFormat = new System.Runtime.Serialization.DateTimeFormat("yyyy-MM-dd'T'HH:mm:ss") };
                using (var stream = new MemoryStream(Encoding.UTF8.GetBytes(m_body)))
                {
                    m_getBody = (TBody)new DataContractJsonSerializer(typeof(TBody), settings).ReadObject(stream);
                }
            }
            catch (Exception)
            {
                m_getBody = null;
            }
        }

        public void Dispose()
        {
        }
    }

    /// <summary>
    /// IPv4 認可の問い合わせ (非同期)
    /// </summary>
    class Bipv4 : AuthClient<jsonBipv4>
    {
        /// <summary>
        /// Holds the status that send returns; callers wait on the returned IAsyncResult before
        /// reading m_status or m_getBody.
        /// </summary>
        private Task<HttpStatusCode> m_task;

        public Bipv4(string a_baseUrl) : base(a_baseUrl)
        {
        }

        public IAsyncResult http_get_async(int timeoutMilliseconds, string szAppName)
        {
            // The id is always empty here, so the request is "/ipv4?id=&app=" followed by the
            // encoded app name.
            m_task = Task.Run(() => send("GET", "/ipv4", query("", szAppName), timeoutMilliseconds));
            return m_task;
        }

        /// <summary>
        /// Reads the finished request; policy is never null in a parsed body.
        /// </summary>
        public override void deserialize()
        {
            base.deserialize();
            // A reply that omits policy gets an empty string, so callers can compare it without a
            // null check.
            if (m_getBody != null && m_getBody.policy == null)
            {
                m_getBody.policy = string.Empty;
            }
        }
    }

    /// <summary>
    /// SID 認可: キューへの書き込み (POST) と SID 情報の取得 (GET)
    /// </summary>
    class Bsid : AuthClient<jsonBsid>
    {
        public Bsid(string a_baseUrl) : base(a_baseUrl)
        {
        }

        public HttpStatusCode http_post(string szId, string szAppName, string szVersion) => send("POST", "/sid", query(szId, szAppName, szVersion));

        public HttpStatusCode http_get(string szId, string szAppName) => send("GET", "/sid", query(szId, szAppName));
    }

    /// <summary>
    /// 利用回数: キューへの書き込み (POST) と回数の取得 (GET)
    /// </summary>
    class Bcnt : AuthClient<jsonBcnt>
    {
        public Bcnt(string a_baseUrl) : base(a_baseUrl)
        {
        }

        public HttpStatusCode http_post(string szId, string szAppName, string szVersion) => send("POST", "/cnt", query(szId, szAppName, szVersion));

        public HttpStatusCode http_get(string szId, string szAppName) => send("GET", "/cnt", query(szId, szAppName));
    }
}
