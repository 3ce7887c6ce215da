/*
 * Lets an operator enter the service address, master admin name and password, with each box
 * pre-filled from the properties table. Save first signs in with the typed values through
 * Common.SignIn. Only when that succeeds are the three values written to properties and logged.
 * The same signed-in client then lists the tenants into the list view, and the status label gives
 * the service's reason for any failure.
 */
using System;
using System.Windows.Forms;
using LabTech.Interfaces;
using GCEAutomation;

namespace FenriRio
{
    /// <summary>
    /// Config tab: the service's address and its master admin. The settings are stored only after
    /// they sign in, and then the service's tenants are listed.
    /// </summary>
    public class MasterAdminSetting : UserControl
    {
        IControlCenter objHost;
        TextBox txtServerUrl = new TextBox { Name = "txtServerUrl" };
        TextBox txtAdminUser = new TextBox { Name = "txtAdminUser" };
        TextBox txtAdminPassword = new TextBox { Name = "txtAdminPassword", PasswordChar = '*' };
        Label lblStatus = new Label { Name = "lblStatus", Dock = DockStyle.Bottom, Height = 40 };
        ListView lvTenants = new ListView { Name = "lvTenants", Dock = DockStyle.Fill, View = View.Details, FullRowSelect = true };

        public MasterAdminSetting(IControlCenter host)
        {
            objHost = host;
            lvTenants.Columns.Add("Admin", 200);
            lvTenants.Columns.Add("Email", 220);
            lvTenants.Columns.Add("Enabled", 80);
            Controls.Add(lvTenants);

            TableLayoutPanel layout = Common.NewLayout();
            // Each box starts with the saved property, or empty when GetProperty finds none, so
            // the tab reopens with the last values that signed in.
            Common.AddRow(layout, "Service address", txtServerUrl).Text = Common.GetProperty(host, "Talrono_Server_URL");
            Common.AddRow(layout, "Master admin", txtAdminUser).Text = Common.GetProperty(host, "Talrono_Admin_User");
            Common.AddRow(layout, "Password", txtAdminPassword).Text = Common.GetProperty(host, "Talrono_Admin_Password");
            // Column 1, row 3 puts the button under the three input boxes, with no caption beside
            // it.
            layout.Controls.Add(Common.NewButton("btnSave", "Save", OnSave), 1, 3);
            Controls.Add(layout);
            Controls.Add(lblStatus);
        }

        void OnSave(object sender, EventArgs e)
        {
            WcfClientLibGCE2 client;
            // Signs in with the typed values, not the saved ones, so a wrong address or password
            // is caught before anything is stored.
            user.Result login = Common.SignIn(txtServerUrl.Text, txtAdminUser.Text, txtAdminPassword.Text, out client);
            if (!login.Success)
            {
                lblStatus.Text = Common.Failure("Sign-in failed, nothing saved", login);
                return;
            }
            SaveProperty("Talrono_Server_URL", txtServerUrl.Text);
            SaveProperty("Talrono_Admin_User", txtAdminUser.Text);
            SaveProperty("Talrono_Admin_Password", txtAdminPassword.Text);
            Common.Log("Master admin settings saved for " + txtServerUrl.Text);

            // Cleared before listing, so a failed listing leaves no tenants from an earlier save.
            lvTenants.Items.Clear();
            user.EnumTenantsResult tenants = client.EnumTenants();
            if (!tenants.Success)
            {
                lblStatus.Text = Common.Failure("Settings saved; listing the tenants failed", tenants);
                return;
            }
            // A null tenant list counts as none.
            foreach (user.GladTeam t in tenants.Tenants ?? new System.Collections.Generic.List<user.GladTeam>())
            {
                lvTenants.Items.Add(new ListViewItem(new string[] { t.FirstName + " " + t.LastName, t.Email, t.IsActivated ? "Yes" : "No" }));
            }
            lblStatus.Text = "Settings saved. " + lvTenants.Items.Count + " tenant(s).";
        }

        void SaveProperty(string name, string value)
        {
            // A MariaDB upsert: given a unique key on Name, it overwrites the existing row instead
            // of adding a second one.
            objHost.SetSQL("INSERT INTO properties (Name, Value) VALUES (@p0, @p1) ON DUPLICATE KEY UPDATE Value=@p1", name, value);
        }
    }
}
