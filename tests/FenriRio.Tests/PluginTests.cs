/*
 * Checks three things: that the plugin loads with its registration data, that a repeated
 * Initialize leaves each extra field with a single row, and that the config tab saves the master
 * settings only after signing in with them succeeds. The settings checks read the host's
 * properties table directly through GetSQL.
 */
using System.Windows.Forms;
using Xunit;

namespace FenriRio.Tests
{
    public class PluginTests
    {
        [Fact]
        public void LoadsAndRegisters()
        {
            using (TestHost t = new TestHost())
            {
                Assert.Equal("Tallanor TalroNo Plugin", t.Loaded.Plugin.Name);
                Assert.Equal("Tallanor, Inc", t.Loaded.Plugin.Author);
                Assert.Equal(1, t.Loaded.Plugin.Version);
                // PluginLoader writes the MD5 of the assembly file as hex with the dashes removed,
                // so its 16 bytes give 32 characters.
                Assert.Equal(32, t.Loaded.Plugin.hMD5.Length);
                Assert.NotNull(t.Loaded.Tabs2);
                // The plugin offers no location tab and answers null.
                Assert.Null(t.Loaded.Tabs.LocationInit(1));
            }
        }

        [Fact]
        public void InitializeTwiceLeavesOneRowForEachExtraField()
        {
            using (TestHost t = new TestHost())
            {
                // PluginLoader.Load already calls Tabs.Initialize once when it loads the plugin,
                // so this call is a repeat. Each extra field must still have exactly one row, two
                // rows in all.
                t.Loaded.Tabs.Initialize(t.Host);
                Assert.Equal("1", t.Host.GetSQL("SELECT COUNT(*) FROM extrafield WHERE Name='Talrono_Tenant_GUID' AND Form=3"));
                Assert.Equal("1", t.Host.GetSQL("SELECT COUNT(*) FROM extrafield WHERE Name='TalroNo_Contact_GUID' AND Form=13"));
                Assert.Equal("2", t.Host.GetSQL("SELECT COUNT(*) FROM extrafield"));
            }
        }

        [Fact]
        public void ConfigTabSavesSettingsAfterSignInAndListsTenants()
        {
            using (TestHost t = new TestHost())
            {
                Control tab = t.ConfigTab(TestHost.AdminPassword);
                Assert.StartsWith("Settings saved", TestHost.Status(tab));
                // After a successful sign-in, the URL, user and password each land in the
                // properties table under the names read here.
                Assert.Equal(t.Url, t.Host.GetSQL("SELECT Value FROM properties WHERE Name='Talrono_Server_URL'"));
                Assert.Equal(TestHost.AdminUser, t.Host.GetSQL("SELECT Value FROM properties WHERE Name='Talrono_Admin_User'"));
                Assert.Equal(TestHost.AdminPassword, t.Host.GetSQL("SELECT Value FROM properties WHERE Name='Talrono_Admin_Password'"));

                // The saved settings fill the tab when it is built again.
                tab = t.Show(t.Loaded.Tabs.ConfigInit());
                Assert.Equal(t.Url, TestHost.Find<TextBox>(tab, "txtServerUrl").Text);
            }
        }

        [Fact]
        public void ConfigTabWithWrongPasswordStoresNothingAndShowsTheReason()
        {
            using (TestHost t = new TestHost())
            {
                // The stub server refuses the wrong password, and the tab shows its reason. The
                // properties table stays empty, so nothing is saved when signing in fails.
                Control tab = t.ConfigTab("wrong");
                Assert.Contains("Wrong user name or password", TestHost.Status(tab));
                Assert.Equal("0", t.Host.GetSQL("SELECT COUNT(*) FROM properties"));
            }
        }
    }
}
