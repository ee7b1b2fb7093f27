/*
 * Drives the ribbon's version and cloud buttons through Jobs.Click and Jobs.Run. The version test
 * expects exactly one dialog with the add-in's name and version. The cloud test runs against the
 * refusing licence server and clicks the button twice. It checks that taskPaneAuth opens with its
 * three fields cleared and then hides again.
 */
using System.Configuration;
using System.Linq;
using Xunit;

namespace AppLint01.Tests
{
    /// <summary>バージョン and 認証 through the ribbon's own handlers.</summary>
    public class RibbonTests
    {
        [Fact]
        public void Version_shows_the_add_ins_name_and_version()
        {
            var run = Jobs.Click(Jobs.Sample("spec.txt"), "buttonVersion");
            Assert.Equal(new[] { "[バージョン情報] AppLint01 バージョン 1.3.2.6" }, run.Dialogs);
        }

        [Fact]
        public void Cloud_shows_the_pane_with_empty_fields_when_the_status_is_refused_and_hides_it_again()
        {
            using (new Stubs.LicenceServer(ConfigurationManager.AppSettings["authServerUrl"]))
            {
                var run = Jobs.Run(Jobs.Sample("spec.txt"), result =>
                {
                    var pane = Globals.ThisAddIn.taskPaneAuth;
                    var auth = (UserControlAuth)pane.Control;
                    // Setting m_sid beforehand shows that the click clears old values and does not
                    // merely leave the fields empty.
                    auth.m_sid = "前の値";
                    result.Ribbon.Button("buttonCloud").PerformClick();
                    Assert.True(pane.Visible);
                    Assert.Equal(("", "", ""), (auth.m_sid, auth.m_expiredDate, auth.m_accessCount));
                    result.Ribbon.Button("buttonCloud").PerformClick();
                    Assert.False(pane.Visible);
                });
            }
        }
    }
}
