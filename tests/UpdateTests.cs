/*
 * Tests the update check and the SemVer type it compares with. With the update site reachable, App
 * reports a connection and the published version, and the main window shows the update link. With
 * requests sent to a proxy where nothing listens, App reports no connection and 0.0.0. The offline
 * case runs in a separate AppDomain, so the proxy change and App's answers there stay out of this
 * test domain.
 */
using System;
using System.Net;
using System.Threading;
using System.Windows.Forms;
using Fenvato.Controls;
using Fenvato.Forms;
using Fenvato.Utilities;
using Xunit;

namespace Fenvato.Tests
{
    public class UpdateTests
    {
        /// <summary>
        /// What the README's test command has stubs/update_site.py publish.
        /// </summary>
        private const string Published = "99.0.0";

        [Fact]
        public void PublishedNewerVersionShowsTheUpdateLink()
        {
            Assert.True(App.CanConnect);
            Assert.Equal(Published, App.UploadVersion.ToString());

            using (var form = new MainForm())
            {
                form.Show();
                var link = MainFormTests.Find<LogicLink>(form, "updateLink");
                var until = DateTime.Now.AddSeconds(10);
                // The loop pumps queued UI work every 20 ms for up to ten seconds until the link
                // turns visible, then asserts.
                while (!link.Visible && DateTime.Now < until)
                {
                    Application.DoEvents();
                    Thread.Sleep(20);
                }

                Assert.True(link.Visible);
                Assert.Contains(Published, link.Text);
            }
        }

        /// <summary>
        /// App asked afresh, in a domain of its own, with the update site at a port where nothing
        /// listens.
        /// </summary>
        [Fact]
        public void WithNoUpdateSiteCanConnectIsFalse()
        {
            // Reusing this domain's setup lets the new domain load the same assemblies.
            var domain = AppDomain.CreateDomain("offline", null, AppDomain.CurrentDomain.SetupInformation);
            try
            {
                // DoCallBack runs a static method in the other domain, and its answers come back
                // through SetData and GetData as a bool and a string.
                domain.DoCallBack(AskWithNoSite);
                Assert.Equal(false, domain.GetData("CanConnect"));
                Assert.Equal("0.0.0", domain.GetData("UploadVersion"));
            }
            finally
            {
                // Unloading sits in finally, so the domain is removed even when an assertion
                // fails.
                AppDomain.Unload(domain);
            }
        }

        private static void AskWithNoSite()
        {
            // Nothing listens on port 1 of the loopback address, so requests through this proxy
            // fail.
            WebRequest.DefaultWebProxy = new WebProxy("http://127.0.0.1:1");
            AppDomain.CurrentDomain.SetData("CanConnect", App.CanConnect);
            AppDomain.CurrentDomain.SetData("UploadVersion", App.UploadVersion.ToString());
        }

        [Fact]
        public void SemVerParsesPatchAndExtension()
        {
            // The extension stops at the second hyphen, so -rc is kept and -2 dropped. A lone
            // number such as 7 yields 0.0.0.
            var version = new SemVer("1.2.3-rc-2");
            Assert.Equal(new[] { 1, 2, 3 }, new[] { version.Major, version.Minor, version.Patch });
            Assert.Equal("-rc", version.Extension);
            Assert.Equal("0.0.0", new SemVer("7").ToString());
        }

        [Fact]
        public void SemVerOrdersNumbersAndRanksAlphaLower()
        {
            var alpha = new SemVer("2.0.0-alpha");
            var release = new SemVer("2.0.0");
            var beta = new SemVer("2.0.0-beta");

            // Only <= ranks alpha below the release, while < gives false for that pair. CompareTo
            // puts alpha before beta but counts beta equal to the release. == also compares the
            // extension, so -beta-1 equals -beta.
            Assert.True(new SemVer("1.9.9") < release);
            Assert.True(new SemVer("2.1.0") > release);
            Assert.False(alpha < release);
            Assert.True(alpha <= release);
            Assert.False(release <= alpha);
            Assert.Equal(-1, alpha.CompareTo(beta));
            Assert.Equal(0, beta.CompareTo(release));
            Assert.False(beta == release);
            Assert.True(new SemVer("2.0.0-beta-1") == beta);
        }
    }
}
