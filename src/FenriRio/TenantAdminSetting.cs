/*
 * Manages the service tenant linked to one client. The constructor reads the client's name and
 * signs in with the saved master settings; on failure it shows only the reason. Each call to
 * ShowTenant rebuilds the body from the client's tenant link: a form to create a tenant with its
 * admin and plans when none is linked, otherwise the tenant's details, plan editors, action
 * buttons and a list of its users. Each action goes through the shared client, then Report redraws
 * and shows the outcome. Create writes the client's link, and delete clears it together with the
 * links of the client's contacts.
 */
using System;
using System.Windows.Forms;
using LabTech.Interfaces;
using GCEAutomation;

namespace FenriRio
{
    /// <summary>
    /// Client tab: the client's tenant on the service. Not linked, it creates one and links it to
    /// the client; linked, it shows the tenant and manages it.
    /// </summary>
    public class TenantAdminSetting : UserControl
    {
        IControlCenter objHost;
        int clientId;
        string clientName;
        WcfClientLibGCE2 client;
        Guid tenantId;
        Panel body = new Panel { Dock = DockStyle.Fill };
        Label lblStatus = new Label { Name = "lblStatus", Dock = DockStyle.Bottom, Height = 40 };
        TextBox txtFirstName, txtLastName, txtEmail, txtPassword;
        NumericUpDown numUserPlan, numStorageGB;

        public TenantAdminSetting(IControlCenter host, int clientId)
        {
            objHost = host;
            this.clientId = clientId;
            // Shown in the header, and sent as the first argument of CreateTenant in OnCreate.
            clientName = host.GetSQL("SELECT Name FROM clients WHERE ClientID=@p0", clientId);
            Controls.Add(body);
            Controls.Add(new Label { Name = "lblClient", Text = "Client: " + clientName, Dock = DockStyle.Top, Height = 24 });
            Controls.Add(lblStatus);

            user.Result login = Common.SignIn(host, out client);
            if (!login.Success)
            {
                lblStatus.Text = Common.Failure("Signing in with the saved settings failed", login);
                return;
            }
            ShowTenant();
        }

        void ShowTenant()
        {
            body.Controls.Clear();
            TableLayoutPanel layout = Common.NewLayout();
            numUserPlan = new NumericUpDown { Name = "numUserPlan", Maximum = 100000 };
            numStorageGB = new NumericUpDown { Name = "numStorageGB", Maximum = 1000000 };
            // Re-read on each redraw, so the view follows the link written by OnCreate or cleared
            // by OnDelete.
            tenantId = Common.GetLink(objHost, Common.TenantField, clientId);
            if (tenantId == Guid.Empty)
            {
                lblStatus.Text = "No tenant is linked to this client.";
                txtFirstName = Common.AddRow(layout, "Admin first name", new TextBox { Name = "txtFirstName" });
                txtLastName = Common.AddRow(layout, "Admin last name", new TextBox { Name = "txtLastName" });
                txtEmail = Common.AddRow(layout, "Admin email", new TextBox { Name = "txtEmail" });
                txtPassword = Common.AddRow(layout, "Admin password", new TextBox { Name = "txtPassword", PasswordChar = '*' });
                Common.AddRow(layout, "User plan", numUserPlan);
                Common.AddRow(layout, "Storage plan (GB)", numStorageGB);
                // Row 6 lies under the six input rows.
                layout.Controls.Add(Common.NewButton("btnCreate", "Create", OnCreate), 1, 6);
                body.Controls.Add(layout);
                return;
            }

            user.EnumTenantsResult found = client.GetTenant(tenantId);
            // A successful reply with no tenant is also treated as a failure, so Tenants[0] below
            // always exists.
            if (!found.Success || found.Tenants == null || found.Tenants.Count == 0)
            {
                lblStatus.Text = Common.Failure("Reading the tenant " + tenantId + " failed", found);
                return;
            }
            user.GladTeam t = found.Tenants[0];
            int plan;
            // UserPlan arrives as text; if it does not parse, TryParse leaves plan at 0 and the
            // box shows 0.
            int.TryParse(t.UserPlan, out plan);
            Common.AddRow(layout, "Tenant", new Label { Name = "lblTenant", Text = tenantId.ToString(), AutoSize = true });
            Common.AddRow(layout, "Admin", new Label { Name = "lblAdmin", Text = t.FirstName + " " + t.LastName, AutoSize = true });
            Common.AddRow(layout, "Admin email", new Label { Name = "lblEmail", Text = t.Email, AutoSize = true });
            Common.AddRow(layout, "Enabled", new Label { Name = "lblEnabled", Text = t.IsActivated ? "Yes" : "No", AutoSize = true });
            // Capped at Maximum because NumericUpDown.Value throws when set above it, so a plan of
            // 250000 shows 100000.
            Common.AddRow(layout, "User plan", numUserPlan).Value = Math.Min(plan, numUserPlan.Maximum);
            // Quota in bytes becomes whole gigabytes, with the remainder dropped: 3,221,225,472
            // bytes shows 3.
            Common.AddRow(layout, "Storage plan (GB)", numStorageGB).Value = Math.Min(t.Quota / Common.GB, numStorageGB.Maximum);
            FlowLayoutPanel buttons = new FlowLayoutPanel { AutoSize = true };
            buttons.Controls.Add(Common.NewButton("btnApply", "Apply", OnApply));
            buttons.Controls.Add(Common.NewButton(t.IsActivated ? "btnDisable" : "btnEnable", t.IsActivated ? "Disable" : "Enable", OnEnableOrDisable));
            buttons.Controls.Add(Common.NewButton("btnDelete", "Delete", OnDelete));
            layout.Controls.Add(buttons, 1, 6);

            ListView lvUsers = new ListView { Name = "lvUsers", Dock = DockStyle.Fill, View = View.Details, FullRowSelect = true };
            lvUsers.Columns.Add("User", 200);
            lvUsers.Columns.Add("Email", 220);
            lvUsers.Columns.Add("Enabled", 80);
            lvUsers.Columns.Add("Quota (GB)", 90);
            // A failed listing leaves the list empty but still shows the tenant; the failure's
            // reason goes to the status label below.
            user.EnumUserResult users = client.EnumTenantUser(tenantId.ToString());
            if (users.Success && users.UserList != null)
            {
                foreach (user.SingleUser u in users.UserList)
                {
                    lvUsers.Items.Add(new ListViewItem(new string[] { u.FirstName + " " + u.LastName, u.Email, u.IsActivated ? "Yes" : "No", (u.Quota / Common.GB).ToString() }));
                }
            }
            // The fill-docked list is added before the top-docked layout, so the layout takes the
            // top and the list fills the space left below it.
            body.Controls.Add(lvUsers);
            body.Controls.Add(layout);
            lblStatus.Text = users.Success ? "" : Common.Failure("Listing the tenant's users failed", users);
        }

        /// <summary>
        /// Shows the tenant again, then what the call did.
        /// </summary>
        void Report(user.Result r, string failure, string done)
        {
            // The redraw comes first because ShowTenant sets lblStatus, and the outcome must
            // overwrite it.
            ShowTenant();
            lblStatus.Text = r.Success ? done : Common.Failure(failure, r);
        }

        void OnCreate(object sender, EventArgs e)
        {
            // Both plans go as whole numbers, with the storage box in gigabytes.
            user.GuidResult r = client.CreateTenant(clientName, txtFirstName.Text, txtLastName.Text, txtEmail.Text, txtPassword.Text,
                (int)numUserPlan.Value, (int)numStorageGB.Value, "", null);
            if (r.Success)
            {
                // The link is stored before Report, so the redraw shows the new tenant instead of
                // the create form.
                Common.SetLink(objHost, Common.TenantField, clientId, r.Guid);
                Common.Log("Tenant " + r.Guid + " created for client " + clientId);
                Report(r, null, "Tenant created.");
            }
            else
            {
                // The form is not redrawn on failure, so the typed admin details stay for another
                // try.
                lblStatus.Text = Common.Failure("Creating the tenant failed", r);
            }
        }

        void OnApply(object sender, EventArgs e)
        {
            // The storage plan is set only when the user plan succeeded. If the storage call then
            // fails, the new user plan stays and Report shows the storage call's reason.
            user.Result r = client.SetTenantUserPlan(tenantId, (int)numUserPlan.Value);
            if (r.Success)
                r = client.SetTenantStoragePlanGB(tenantId, (int)numStorageGB.Value);
            Report(r, "Changing the plans failed", "Plans changed.");
        }

        void OnEnableOrDisable(object sender, EventArgs e)
        {
            bool enable = ((Button)sender).Name == "btnEnable";
            user.Result r = enable ? client.EnableTenant(tenantId) : client.DisableTenant(tenantId);
            Report(r, enable ? "Enabling the tenant failed" : "Disabling the tenant failed", enable ? "Tenant enabled." : "Tenant disabled.");
        }

        void OnDelete(object sender, EventArgs e)
        {
            user.Result r = client.DeleteTenant(tenantId);
            if (r.Success)
            {
                // Links are cleared only after the service confirms the delete.
                Common.SetLink(objHost, Common.TenantField, clientId, Guid.Empty);
                // Also blanks the user link of every contact of this client, whose users were
                // created in this tenant. GetLink reads the empty value as Guid.Empty, so a later
                // tenant starts with no links to users that are gone.
                objHost.SetSQL("UPDATE extrafielddata d JOIN extrafield f ON f.ID=d.ExtraFieldID JOIN contacts c ON c.ContactID=d.ID " +
                    "SET d.Value=@p2 WHERE f.Name=@p0 AND c.ClientID=@p1", Common.ContactField, clientId, "");
                Common.Log("Tenant " + tenantId + " of client " + clientId + " deleted");
            }
            Report(r, "Deleting the tenant failed", "Tenant deleted.");
        }
    }
}
