/*
 * Runs the plugin's contact tab end to end against the stub file-sharing server and checks three
 * things: what the tab shows, what the server holds, and what the contact's link field reads.
 * CreateUser is the shared setup. It saves the master settings, creates client 1's tenant through
 * TenantTests.CreateTenant, then creates contact 1's user, in that order, because a contact's user
 * can only be made inside its client's tenant. Failures are checked through the status text, where
 * the plugin puts its own words for the failed action before the server's reason. Each test builds
 * and disposes its own TestHost.
 */
using System;
using System.Windows.Forms;
using Xunit;

namespace FenriRio.Tests
{
    public class ContactTests
    {
        /// <summary>
        /// Saves the master settings, creates client 1's tenant, then its contact's user through
        /// the contact tab.
        /// </summary>
        static Control CreateUser(TestHost t)
        {
            t.ConfigTab(TestHost.AdminPassword);
            // The tenant's admin gets an email other than the contact's because the stub server's
            // NewUser refuses any email already held by any user, tenant admins included, compared
            // without regard to case.
            TenantTests.CreateTenant(t, 1, "admin@contoso.example");
            // Only a password and a quota are entered. The email the user later signs in with is
            // not typed here.
            Control tab = t.Show(t.Loaded.Tabs2.ContactInit(1));
            TestHost.Find<TextBox>(tab, "txtPassword").Text = "first-pw";
            TestHost.Find<NumericUpDown>(tab, "numQuotaGB").Value = 3;
            TestHost.Click(tab, "btnCreate");
            return tab;
        }

        [Fact]
        public void ContactTabCreatesLinksManagesAndDeletesTheUser()
        {
            using (TestHost t = new TestHost())
            {
                Control tab = CreateUser(t);
                Assert.Equal("User created.", TestHost.Status(tab));
                // The new user's GUID is stored in the contact's TalroNo_Contact_GUID field, and
                // the tab's user label shows the same value.
                Guid userId = Guid.Parse(t.Link("TalroNo_Contact_GUID", 1));
                Assert.Equal(userId.ToString(), TestHost.Find<Label>(tab, "lblUser").Text);
                // SignIn gives null when the server refuses, so this also proves the stub holds
                // the user as activated with this password.
                Assert.NotNull(t.SignIn("ana@contoso.example", "first-pw"));
                // The master admin lists the tenant's users and picks this one out by GUID.
                user.SingleUser listed = t.SignIn(TestHost.AdminUser, TestHost.AdminPassword)
                    .EnumTenantUser(t.Link("Talrono_Tenant_GUID", 1)).UserList.Find(x => x.UserGuid == userId);
                // The stub stamps Created with the current UTC time. The five-minute window on
                // each side checks that the date comes through the JSON reply and the plugin's
                // parsing as a UTC time.
                Assert.InRange(listed.Created, DateTime.UtcNow.AddMinutes(-5), DateTime.UtcNow.AddMinutes(5));

                // Reopened, the tab shows the linked user.
                tab = t.Show(t.Loaded.Tabs2.ContactInit(1));
                // A quota of 3 was sent. The stub stores it as 3 × 1024³ bytes, and the rebuilt
                // tab shows it as 3 again.
                Assert.Equal("ana@contoso.example", TestHost.Find<Label>(tab, "lblEmail").Text);
                Assert.Equal(3, TestHost.Find<NumericUpDown>(tab, "numQuotaGB").Value);

                TestHost.Find<NumericUpDown>(tab, "numQuotaGB").Value = 12;
                // Apply sends 12 GB. The box still shows 12 once the status reports success.
                TestHost.Click(tab, "btnApply");
                Assert.Equal("Quota changed.", TestHost.Status(tab));
                Assert.Equal(12, TestHost.Find<NumericUpDown>(tab, "numQuotaGB").Value);

                // The stub's login refuses users who are not activated, so signing in fails while
                // the user is disabled.
                TestHost.Click(tab, "btnDisable");
                Assert.Equal("No", TestHost.Find<Label>(tab, "lblEnabled").Text);
                Assert.Null(t.SignIn("ana@contoso.example", "first-pw"));
                TestHost.Click(tab, "btnEnable");
                Assert.Equal("Yes", TestHost.Find<Label>(tab, "lblEnabled").Text);

                TestHost.Find<TextBox>(tab, "txtPassword").Text = "second-pw";
                // The stub finds the user for a reset by exact email match and replaces the stored
                // password, so after this only the second password works.
                TestHost.Click(tab, "btnReset");
                Assert.Equal("Password reset.", TestHost.Status(tab));
                Assert.Null(t.SignIn("ana@contoso.example", "first-pw"));
                Assert.NotNull(t.SignIn("ana@contoso.example", "second-pw"));

                // Deleting removes the user on the server and leaves the link empty. The test
                // tells this apart from the -9999 of a link that was never written.
                TestHost.Click(tab, "btnDelete");
                Assert.Equal("User deleted.", TestHost.Status(tab));
                Assert.Equal("", t.Link("TalroNo_Contact_GUID", 1));
                Assert.Null(t.SignIn("ana@contoso.example", "second-pw"));
            }
        }

        [Fact]
        public void DeletingTheTenantUnlinksTheClientsContacts()
        {
            using (TestHost t = new TestHost())
            {
                CreateUser(t);
                // Deleting the tenant from the client tab also removes its users in the stub, and
                // the test expects the contact's link to be cleared with it.
                TestHost.Click(t.Show(t.Loaded.Tabs.ClientInit(1)), "btnDelete");
                Assert.Equal("", t.Link("TalroNo_Contact_GUID", 1));
                // After a new tenant is made for the same client, the contact tab offers Create
                // again instead of showing the deleted user.
                TenantTests.CreateTenant(t, 1, "owner@contoso.example");
                Assert.True(TestHost.Has(t.Show(t.Loaded.Tabs2.ContactInit(1)), "btnCreate"));
            }
        }

        [Fact]
        public void ContactOfClientWithoutTenantGetsNoCreate()
        {
            using (TestHost t = new TestHost())
            {
                t.ConfigTab(TestHost.AdminPassword);
                // No tenant was created for contact 2's client. The settings are saved, so signing
                // in works, and the tab stops at the missing tenant without a Create button.
                Control tab = t.Show(t.Loaded.Tabs2.ContactInit(2));
                Assert.StartsWith("The contact's client has no tenant", TestHost.Status(tab));
                Assert.False(TestHost.Has(tab, "btnCreate"));
            }
        }

        [Fact]
        public void EmptyNewPasswordIsRefused()
        {
            using (TestHost t = new TestHost())
            {
                Control tab = CreateUser(t);
                // Reset is clicked with no new password typed. The expected reason, Password is
                // empty, is not the stub server's wording, and the old password still signs in
                // afterwards.
                TestHost.Click(tab, "btnReset");
                Assert.Equal("Resetting the password failed : Password is empty", TestHost.Status(tab));
                Assert.NotNull(t.SignIn("ana@contoso.example", "first-pw"));
            }
        }

        [Fact]
        public void UserInUnknownTenantIsRefusedAndNothingIsLinked()
        {
            using (TestHost t = new TestHost())
            {
                t.ConfigTab(TestHost.AdminPassword);
                // Client 1's tenant link is set to a fresh GUID the server has never stored.
                Common.SetLink(t.Host, Common.TenantField, 1, Guid.NewGuid());
                Control tab = t.Show(t.Loaded.Tabs2.ContactInit(1));
                TestHost.Find<TextBox>(tab, "txtPassword").Text = "first-pw";
                TestHost.Click(tab, "btnCreate");
                // The stub's jsoncreateuser looks up the tenant by DomainId and throws Unknown
                // tenant, and its handler returns that message as the reason. The contact's link
                // reads -9999, the value the host's GetSQL gives when no row is found.
                Assert.StartsWith("Creating the user failed : Unknown tenant", TestHost.Status(tab));
                Assert.Equal("-9999", t.Link("TalroNo_Contact_GUID", 1));
            }
        }
    }
}
