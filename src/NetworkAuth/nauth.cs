/*
 * Authorizes the current application run against a remote service, records a usage count, and
 * returns a numeric error code. Both exec2 and status first choose a policy from the optional
 * jsonBipv4 body. Policy "ipv4" is only checked locally against its effective date. Any other
 * policy, or no usable body, goes through a Bsid post-then-get exchange keyed by the current
 * Windows user's SID. A Bcnt exchange then reads the count into m_cnt. Both methods write the same
 * instance fields, which hold the outcome of the most recent call.
 */
using System;
using System.Net;
using System.Security.Principal;

namespace NetworkAuth
{
    class nAuth : IDisposable
    {
        /// <summary>
        /// Set on the first Dispose call, so later calls skip the block.
        /// </summary>
        private bool disposedValue;
        public string m_appName { get; set; }
        public string m_version { get; set; }
        public string m_rex { get; set; }
        public string m_id { get; set; }
        public string m_policy { get; set; }
        public string m_name { get; set; }
        public string m_friendlyName { get; set; }  // 契約書に記載する利用者名
        public DateTime m_EffectiveDate { get; set; }
        /// <summary>
        /// Captured once in the constructor, so every expiry check in exec2 and status compares
        /// against the time the instance was created, not the time of the call.
        /// </summary>
        public DateTime m_now { get; set; }
        /// <summary>
        /// These are the codes returned by exec2 and status and stored in m_error; each call stores
        /// exactly one of them.
        /// </summary>
        public readonly int e_NONE = 0;
        public readonly int e_NETWORK = 1;  // post/getで異常
        public readonly int e_SERVER = 2;   // post/getが正常でhttp statusコードがERROR
        public readonly int e_TIMEOVER = 4; // 利用可能時間が過ぎた
        public int m_error { get; set; }
        /// <summary>
        /// Holds the count text from the Bcnt reply; it keeps its previous value when status cannot
        /// read a new one.
        /// </summary>
        public string m_cnt { get; set; }
        public string m_baseUrl { get; set; }

        /// <summary>
        /// Starts with empty strings and no error; m_EffectiveDate and m_friendlyName keep their
        /// defaults until a call sets them.
        /// </summary>
        public nAuth(string a_baseUrl = "https://authservice.example")
        {
            m_name = string.Empty;
            m_appName = string.Empty;
            m_version = string.Empty;
            m_rex = string.Empty;
            m_id = string.Empty;
            m_policy = string.Empty;
            m_error = e_NONE;
            m_now = DateTime.Now;
            m_cnt = string.Empty;
            m_baseUrl = a_baseUrl;
        }

        /// <summary>
        /// Codeうちだし
        /// </summary>
        /// <param name="szAppName"></param>
        /// <param name="szVersion"></param>
        /// <param name="ipv4body"></param>
        /// <returns></returns>
        public int exec2(string szAppName, string szVersion, jsonBipv4 ipv4body)
        {
            // Reset at the start of each call so an earlier call's error or user name does not
            // leak into this result.
            m_appName = szAppName;
            m_version = szVersion;
            m_error = e_NONE;
            m_friendlyName = string.Empty;
            // サーバーからデータが存在しない場合はデフォルトでsid認可を使用する
            if (ipv4body != null && ipv4body.policy.Length > 0)
            {
                // A body with a non-empty policy supplies every identity field. A body whose
                // policy is anything other than "ipv4", such as "sid", still takes the SID path
                // below, which replaces these values.
                m_name = ipv4body.name;
                m_policy = ipv4body.policy;
                m_id = ipv4body.id;
                m_rex = ipv4body.rex;
                m_EffectiveDate = ipv4body.EffectiveDate;
            }
            else
            {
                m_name = "";
                m_policy = "sid";
            }

            HttpStatusCode code;

            if (m_policy == "ipv4")
            {
                // IPv4認可
                if (m_EffectiveDate < m_now)
                {
                    // With the ipv4 policy, an expired date ends the call here, before anything is
                    // posted. For example, an effective date one day before m_now returns 4.
                    m_error = e_TIMEOVER;
                    return m_error;
                }
            }
            else
            {
                // SID認可
                using (Bsid IPv4rule = new Bsid(m_baseUrl))
                {
                    WindowsIdentity wi = WindowsIdentity.GetCurrent();
                    // The Windows SID string keys the Bsid post and get; it is then replaced by
                    // the id the server returns.
                    m_id = wi.User.Value;

                    // バック・グランドからキュー・テーブルに書き込む
                    code = IPv4rule.http_post(m_id, m_appName, m_version);
                    // Any status other than 201, 202 or 200 counts as a server error.
                    if (code != HttpStatusCode.Created && code != HttpStatusCode.Accepted && code != HttpStatusCode.OK)
                    {
                        m_error = e_SERVER;
                        return m_error;
                    }

                    // バック・グランドからSIDを取得
                    code = IPv4rule.http_get(m_id, m_appName);
                    // Bsid's own error is checked before the status code, so a failed get reports
                    // that error (for example 1) rather than 2.
                    if (IPv4rule.m_error != e_NONE)
                    {
                        m_error = IPv4rule.m_error;
                        return m_error;
                    }

                    if (code != HttpStatusCode.OK || IPv4rule.m_getBody == null)
                    {
                        m_error = e_SERVER;
                        return m_error;
                    }
                    // From here on, every identity field comes from the server reply, including
                    // the id used for counting below.
                    m_rex = IPv4rule.m_getBody.rex;
                    m_id = IPv4rule.m_getBody.id;
                    m_name = IPv4rule.m_getBody.name;
                    m_EffectiveDate = IPv4rule.m_getBody.EffectiveDate;
                    m_friendlyName = IPv4rule.m_getBody.friendlyName;
                    if (m_EffectiveDate < m_now)
                    {
                        // Unlike the ipv4 branch, expiry here does not return. The count is still
                        // posted and read, and 4 is returned only if those steps succeed.
                        m_error = e_TIMEOVER;
                    }
                }
            }

            using (Bcnt bcnt = new Bcnt(m_baseUrl))
            {
                // バック・グランドからキュー・テーブルに書き込む
                code = bcnt.http_post(m_id, m_appName, m_version);
                // A failed count post or get replaces an earlier time-over code with 2 or with
                // Bcnt's own error.
                if (code != HttpStatusCode.Created && code != HttpStatusCode.Accepted && code != HttpStatusCode.OK)
                {
                    m_error = e_SERVER;
                    return m_error;
                }

                // バック・グランドからカウント情報を取得
                code = bcnt.http_get(m_id, szAppName);
                if (bcnt.m_error != e_NONE)
                {
                    m_error = bcnt.m_error;
                    return m_error;
                }

                if (code != HttpStatusCode.OK || bcnt.m_getBody == null)
                {
                    m_error = e_SERVER;
                    return m_error;
                }

                m_cnt = bcnt.m_getBody.cnt;
            }
            // This is 0, or 4 left over from the SID branch.
            return m_error;
        }

        /// <summary>
        /// 状態チェックだけ
        /// </summary>
        /// <param name="szAppName"></param>
        /// <param name="szVersion"></param>
        /// <param name="bipv4body"></param>
        /// <returns></returns>
        public int status(string szAppName, string szVersion, jsonBipv4 bipv4body)
        {
            // Runs the same policy selection and SID exchange as exec2; only the count step
            // differs.
            m_appName = szAppName;
            m_version = szVersion;
            m_error = e_NONE;
            m_friendlyName = string.Empty;
            // サーバーからデータが存在しない場合はデフォルトでsid認可を使用する
            if (bipv4body != null && bipv4body.policy.Length > 0)
            {
                m_name = bipv4body.name;
                m_policy = bipv4body.policy;
                m_id = bipv4body.id;
                m_rex = bipv4body.rex;
                m_EffectiveDate = bipv4body.EffectiveDate;
            }
            else
            {
                m_name = "";
                m_policy = "sid";
            }

            HttpStatusCode code;

            if (m_policy == "ipv4")
            {
                // IPv4認可
                if (m_EffectiveDate < m_now)
                {
                    m_error = e_TIMEOVER;
                    return m_error;
                }
            }
            else
            {
                // SID認可
                using (Bsid bsid = new Bsid(m_baseUrl))
                {
                    WindowsIdentity wi = WindowsIdentity.GetCurrent();
                    m_id = wi.User.Value;

                    // バック・グランドからキュー・テーブルに書き込む
                    code = bsid.http_post(m_id, m_appName, m_version);
                    if (code != HttpStatusCode.Created && code != HttpStatusCode.Accepted && code != HttpStatusCode.OK)
                    {
                        m_error = e_SERVER;
                        return m_error;
                    }

                    // バック・グランドからSIDを取得
                    code = bsid.http_get(m_id, m_appName);
                    if (bsid.m_error != e_NONE)
                    {
                        m_error = bsid.m_error;
                        return m_error;
                    }

                    if (code != HttpStatusCode.OK || bsid.m_getBody == null)
                    {
                        m_error = e_SERVER;
                        return m_error;
                    }
                    m_rex = bsid.m_getBody.rex;
                    m_name = bsid.m_getBody.name;
                    m_id = bsid.m_getBody.id;
                    m_EffectiveDate = bsid.m_getBody.EffectiveDate;
                    m_friendlyName = bsid.m_getBody.friendlyName;
                    if (m_EffectiveDate < m_now)
                    {
                        m_error = e_TIMEOVER;
                    }
                }
            }

            // Only reads the count and posts nothing. A failed read leaves m_error and m_cnt
            // untouched, so an expired or valid result still returns.
            using (Bcnt bcnt = new Bcnt(m_baseUrl))
            {
                // バック・グランドからカウント情報を取得
                code = bcnt.http_get(m_id, szAppName);
                if (bcnt.m_error == e_NONE && code == HttpStatusCode.OK && bcnt.m_getBody != null)
                {
                    m_cnt = bcnt.m_getBody.cnt;
                }
            }
            return m_error;
        }

        /// <summary>
        /// Holds no resources of its own; it only records that disposal happened.
        /// </summary>
        protected virtual void Dispose(bool disposing)
        {
            if (!disposedValue)
            {
                disposedValue = true;
            }
        }

        public void Dispose()
        {
            // このコードを変更しないでください。クリーンアップ コードを 'Dispose(bool disposing)' メソッドに記述します
            Dispose(disposing: true);
            // Tells the runtime not to run a finalizer for this instance after explicit disposal.
            GC.SuppressFinalize(this);
        }
    }
}
