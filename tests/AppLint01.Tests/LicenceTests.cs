/*
 * Tests the add-in's licence check against a local licence server built from the authServerUrl app
 * setting, which each test that needs it holds open in a using block. One test clicks four lint
 * buttons on a sample and expects the authentication-failure dialog, with the document text and
 * its pre-added comment unchanged. The other tests call SpAuth, the Bipv4, Bsid and Bcnt clients,
 * and nAuth directly, and check the status codes, error flags and empty fields they leave.
 */
using System;
using System.Configuration;
using System.Linq;
using System.Net;
using AppLint01.SpLint;
using NetworkAuth;
using Xunit;

namespace AppLint01.Tests
{
    /// <summary>The licence check against the licence server stand-in, which refuses every request.</summary>
    public class LicenceTests
    {
        /// <summary>
        /// Each call builds a new server, and the using blocks dispose it when the test ends, so
        /// tests do not share one.
        /// </summary>
        static Stubs.LicenceServer Server() => new Stubs.LicenceServer(ConfigurationManager.AppSettings["authServerUrl"]);

        [Fact]
        public void Each_lint_button_is_refused_and_leaves_the_document_unchanged()
        {
            using (Server())
            foreach (string button in new[] { "claimLintButton", "applicationButton", "supportButton1", "buttonSentenceLength" })
            {
                // The setup callback adds a comment over range 0 to 5 before the click, so the
                // later assertions can show that the refused job neither adds nor removes
                // comments.
                var run = Jobs.Click(Jobs.Sample("claims_and_spec.txt"), button, document => document.Comments.Add(document.Range(0, 5), "既存"));
                Assert.Equal("[] AppLintのユーザ認証に失敗しました", run.Dialogs.Last());
                // The expected text is the sample's lines joined by \r plus one final \r, so lines
                // A and B give "A\rB\r".
                Assert.Equal(string.Join("\r", Jobs.Sample("claims_and_spec.txt")) + "\r", run.Document.Text);
                Assert.Equal("既存", run.Document.CommentList.Single().Text);
            }
        }

        [Fact]
        public void DoAuth_and_DoStatus_fail_against_the_refusing_server()
        {
            using (Server())
            using (var watcher = new AppLintHost.DialogWatcher(null, 0))
            using (var spAuth = new SpAuth())
            {
                Assert.False(spAuth.DoAuth("AppLint01", "1.3.2.6"));
                Assert.False(spAuth.DoStatus("AppLint01", "1.3.2.6"));
                // After both calls fail, m_cnt must be the empty string, not null.
                Assert.Equal(string.Empty, spAuth.m_cnt);
            }
        }

        [Fact]
        public void The_clients_read_the_refusal_and_a_closed_port_as_a_network_error()
        {
            using (Server())
            using (var bsid = new Bsid("https://auth-server.example"))
            {
                var ipv4 = new Bipv4("https://auth-server.example");
                // The wait must succeed within 30 seconds before deserialize runs, so m_status is
                // read only after the request has finished.
                Assert.True(ipv4.http_get_async(30000, "AppLint01").AsyncWaitHandle.WaitOne(30000));
                ipv4.deserialize();
                Assert.Equal(HttpStatusCode.Forbidden, ipv4.m_status);
                Assert.Null(ipv4.m_getBody);

                // http_post returns the status itself, and a refusal from the server leaves
                // m_error at 0.
                Assert.Equal(HttpStatusCode.Forbidden, bsid.http_post("S-1", "AppLint01", "1.3.2.6"));
                Assert.Equal(0, bsid.m_error);
            }
            // Bcnt is created after the server's using block has disposed it, so its request meets
            // a closed port and sets m_error to 1 with no body.
            using (var bcnt = new Bcnt("https://auth-server.example"))
            {
                bcnt.http_get("S-1", "AppLint01");
                Assert.Equal(1, bcnt.m_error);
                Assert.Null(bcnt.m_getBody);
            }
        }

        [Fact]
        public void An_ipv4_licence_past_its_date_is_time_over_in_status_and_exec2()
        {
            using (var auth = new nAuth("https://auth-server.example"))
            {
                // An EffectiveDate one day before now makes the licence out of date for both
                // status and exec2.
                var expired = new jsonBipv4 { name = "n", policy = "ipv4", id = "i", rex = "r", EffectiveDate = DateTime.Now.AddDays(-1) };
                Assert.Equal(auth.e_TIMEOVER, auth.status("AppLint01", "1.3.2.6", expired));
                Assert.Equal(auth.e_TIMEOVER, auth.exec2("AppLint01", "1.3.2.6", expired));
            }
        }
    }
}
