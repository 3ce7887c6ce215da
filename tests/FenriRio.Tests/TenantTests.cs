/*
 * Runs the plugin's client tab against the stub file-sharing server. It covers creating a tenant
 * for a client, reading it back, changing its plans, disabling, enabling and deleting it. It also
 * covers the failures on a repeated admin email, a link to an unknown tenant, and missing
 * settings. CreateTenant is public because ContactTests uses it to give a contact's client its
 * tenant. Checks go both through the tab's controls and status text and straight to the server as
 * the master admin through SignIn.
 */
using System;
using System.Windows.Forms;
using Xunit;

namespace FenriRio.Tests
{
    public class TenantTests
    {
        /// <summary>
        /// Fills the client tab's create form and clicks Create.
        /// </summary>
        public static Control CreateTenant(TestHost t, int clientId, string email)
        {
            Control tab = t.Show(t.Loaded.Tabs.ClientInit(clientId));
            TestHost.Find<TextBox>(tab, "txtFirstName").Text = "Ana";
            TestHost.Find<TextBox>(tab, "txtLastName").Text = "Lima";
            TestHost.Find<TextBox>(tab, "txtEmail").Text = email;
            TestHost.Find<TextBox>(tab, "txtPassword").Text = "admin-pw";
            // A user plan of 5 and 20 GB of storage. The stub keeps the plan as the text "5" and
            // the quota as 20 × 1024³ bytes.
            TestHost.Find<NumericUpDown>(tab, "numUserPlan").Value = 5;
            TestHost.Find<NumericUpDown>(tab, "numStorageGB").Value = 20;
            TestHost.Click(tab, "btnCreate");
            return tab;
        }

        [Fact]
        public void ClientTabCreatesLinksManagesAndDeletesTheTenant()
        {
            using (TestHost t = new TestHost())
            {
                t.ConfigTab(TestHost.AdminPassword);
                Control tab = CreateTenant(t, 1, "ana@contoso.example");
                Assert.Equal("Tenant created.", TestHost.Status(tab));
                // The new tenant's GUID is stored in the client's Talrono_Tenant_GUID field.
                Guid tenant = Guid.Parse(t.Link("Talrono_Tenant_GUID", 1));
                user.GladTeam team = t.SignIn(TestHost.AdminUser, TestHost.AdminPassword).GetTenant(tenant).Tenants[0];
                Assert.Equal("ana@contoso.example", team.Email);
                Assert.Equal("5", team.UserPlan);
                Assert.Equal(20 * Common.GB, team.Quota);
                // The organisation name is not among the typed fields, yet the test expects
                // Contoso Dental. It reads this from the raw JSON reply under the service's field
                // name Orgnization. The stub ignores the XML root's name and takes its child
                // elements as arguments.
                Assert.Contains("\"Orgnization\":\"Contoso Dental\"", t.SignIn(TestHost.AdminUser, TestHost.AdminPassword)
                    .HttpPostString(t.Url + "usermgmt.svc/gettenant", "<GetTenant><TenantId>" + tenant + "</TenantId></GetTenant>"));

                // Reopened, the tab shows the linked tenant and its admin user.
                tab = t.Show(t.Loaded.Tabs.ClientInit(1));
                Assert.Equal("ana@contoso.example", TestHost.Find<Label>(tab, "lblEmail").Text);
                Assert.Equal("Yes", TestHost.Find<Label>(tab, "lblEnabled").Text);
                // At this point the tenant's only user is the admin created with it, listed with
                // its email in the second column.
                Assert.Equal("ana@contoso.example", TestHost.Find<ListView>(tab, "lvUsers").Items[0].SubItems[1].Text);

                TestHost.Find<NumericUpDown>(tab, "numUserPlan").Value = 8;
                TestHost.Find<NumericUpDown>(tab, "numStorageGB").Value = 50;
                // Apply sends both plans, and the boxes keep 8 and 50 after the success status.
                TestHost.Click(tab, "btnApply");
                Assert.Equal("Plans changed.", TestHost.Status(tab));
                Assert.Equal(8, TestHost.Find<NumericUpDown>(tab, "numUserPlan").Value);
                Assert.Equal(50, TestHost.Find<NumericUpDown>(tab, "numStorageGB").Value);

                TestHost.Click(tab, "btnDisable");
                Assert.Equal("No", TestHost.Find<Label>(tab, "lblEnabled").Text);
                TestHost.Click(tab, "btnEnable");
                Assert.Equal("Yes", TestHost.Find<Label>(tab, "lblEnabled").Text);

                // In the stub, deleting removes the tenant and all its users. The link is left
                // empty, the tab offers Create again, and the master admin sees no tenants.
                TestHost.Click(tab, "btnDelete");
                Assert.Equal("Tenant deleted.", TestHost.Status(tab));
                Assert.Equal("", t.Link("Talrono_Tenant_GUID", 1));
                Assert.True(TestHost.Has(tab, "btnCreate"));
                Assert.Empty(t.SignIn(TestHost.AdminUser, TestHost.AdminPassword).EnumTenants().Tenants);
            }
        }

        [Fact]
        public void RepeatedAdminEmailIsRefusedAndNothingIsLinked()
        {
            using (TestHost t = new TestHost())
            {
                t.ConfigTab(TestHost.AdminPassword);
                CreateTenant(t, 1, "same@example.test");
                // The second client reuses the first tenant's admin email. The stub checks the
                // email in NewUser before it adds any tenant, so nothing is created and client 2's
                // link reads -9999, the value the host's GetSQL gives when no row is found.
                Control tab = CreateTenant(t, 2, "same@example.test");
                Assert.Equal("Creating the tenant failed : The email same@example.test is already used", TestHost.Status(tab));
                Assert.Equal("-9999", t.Link("Talrono_Tenant_GUID", 2));
            }
        }

        [Fact]
        public void UnknownLinkedTenantShowsTheReason()
        {
            using (TestHost t = new TestHost())
            {
                t.ConfigTab(TestHost.AdminPassword);
                Guid gone = Guid.NewGuid();
                // Client 1 is linked to a GUID the server doesn't know. The tab shows Unknown
                // tenant with that GUID and offers no Delete.
                Common.SetLink(t.Host, Common.TenantField, 1, gone);
                Control tab = t.Show(t.Loaded.Tabs.ClientInit(1));
                Assert.Contains("Unknown tenant " + gone, TestHost.Status(tab));
                Assert.False(TestHost.Has(tab, "btnDelete"));
            }
        }

        [Fact]
        public void ClientTabWithoutSavedSettingsShowsWhySignInFailed()
        {
            using (TestHost t = new TestHost())
            {
                // ConfigTab is not called, so no settings are saved. The tab reports the failed
                // sign-in and offers no Create.
                Control tab = t.Show(t.Loaded.Tabs.ClientInit(1));
                Assert.StartsWith("Signing in with the saved settings failed : ", TestHost.Status(tab));
                Assert.False(TestHost.Has(tab, "btnCreate"));
            }
        }
    }
}
