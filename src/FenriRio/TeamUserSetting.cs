/*
 * Manages the service user linked to one contact, inside the tenant linked to the contact's
 * client. The constructor reads the client's tenant link and signs in with the saved master
 * settings; if either step fails, it stops with a status message and shows no form. Each call to
 * ShowUser rebuilds the body from the contact's link: a create form when no user is linked,
 * otherwise the user's details and action buttons. Every action calls the service through the
 * shared client, then Report redraws and shows the outcome; create and delete also write or clear
 * the contact's link.
 */
using System;
using System.Windows.Forms;
using LabTech.Interfaces;
using GCEAutomation;

namespace FenriRio
{
    /// <summary>
    /// Contact tab: the contact's user in its client's tenant. Not linked, it creates one and links
    /// it to the contact; linked, it shows the user and manages it.
    /// </summary>
    public class TeamUserSetting : UserControl
    {
        IControlCenter objHost;
        ContactInfo contact;
        WcfClientLibGCE2 client;
        Guid tenantId;
        /// <summary>
        /// Re-read from the contact's link on each ShowUser, so it follows creates and deletes.
        /// </summary>
        Guid userId;
        /// <summary>
        /// Kept from the listing because ResetUserPassword takes the email, not userId.
        /// </summary>
        string userEmail;
        Panel body = new Panel { Dock = DockStyle.Fill };
        Label lblStatus = new Label { Name = "lblStatus", Dock = DockStyle.Bottom, Height = 40 };
        TextBox txtPassword;
        NumericUpDown numQuotaGB;

        public TeamUserSetting(IControlCenter host, ContactInfo contact)
        {
            objHost = host;
            this.contact = contact;
            Controls.Add(body);
            Controls.Add(new Label { Name = "lblContact", Text = "Contact: " + contact.FirstName + " " + contact.LastName + " <" + contact.Email + ">", Dock = DockStyle.Top, Height = 24 });
            Controls.Add(lblStatus);

            tenantId = Common.GetLink(host, Common.TenantField, contact.ClientID);
            // Checked before signing in, because without a tenant there is nowhere to create a
            // user; client stays null and no form is drawn.
            if (tenantId == Guid.Empty)
            {
                lblStatus.Text = "The contact's client has no tenant on the service: create it in the client's tab first.";
                return;
            }
            user.Result login = Common.SignIn(host, out client);
            if (!login.Success)
            {
                lblStatus.Text = Common.Failure("Signing in with the saved settings failed", login);
                return;
            }
            ShowUser();
        }

        void ShowUser()
        {
            // Cleared and rebuilt on every call, with a fresh quota box, so no controls from the
            // previous view remain.
            body.Controls.Clear();
            TableLayoutPanel layout = Common.NewLayout();
            numQuotaGB = new NumericUpDown { Name = "numQuotaGB", Maximum = 1000000 };
            userId = Common.GetLink(objHost, Common.ContactField, contact.ContactID);
            if (userId == Guid.Empty)
            {
                lblStatus.Text = "No user is linked to this contact.";
                txtPassword = Common.AddRow(layout, "Password", new TextBox { Name = "txtPassword", PasswordChar = '*' });
                Common.AddRow(layout, "Quota (GB)", numQuotaGB);
                layout.Controls.Add(Common.NewButton("btnCreate", "Create", OnCreate), 1, 2);
                body.Controls.Add(layout);
                return;
            }

            user.EnumUserResult users = client.EnumTenantUser(tenantId.ToString());
            // The user is found by Guid among the tenant's users; a null list gives null, the same
            // as no match.
            user.SingleUser u = users.UserList == null ? null : users.UserList.Find(x => x.UserGuid == userId);
            if (u == null)
            {
                // A successful listing without the user means the stored link points to nobody in
                // this tenant; otherwise the service's reason is shown. No buttons are added in
                // either case.
                lblStatus.Text = users.Success ? "The linked user " + userId + " is not in the client's tenant." : Common.Failure("Listing the tenant's users failed", users);
                return;
            }
            userEmail = u.Email;
            Common.AddRow(layout, "User", new Label { Name = "lblUser", Text = userId.ToString(), AutoSize = true });
            Common.AddRow(layout, "Email", new Label { Name = "lblEmail", Text = u.Email, AutoSize = true });
            Common.AddRow(layout, "Enabled", new Label { Name = "lblEnabled", Text = u.IsActivated ? "Yes" : "No", AutoSize = true });
            // Quota arrives in bytes and is shown in whole gigabytes, with the remainder dropped:
            // 5,905,580,032 bytes (5.5 GB) shows 5. The value is capped at Maximum because
            // NumericUpDown.Value throws when set above it.
            Common.AddRow(layout, "Quota (GB)", numQuotaGB).Value = Math.Min(u.Quota / Common.GB, numQuotaGB.Maximum);
            txtPassword = Common.AddRow(layout, "New password", new TextBox { Name = "txtPassword", PasswordChar = '*' });
            FlowLayoutPanel buttons = new FlowLayoutPanel { AutoSize = true };
            buttons.Controls.Add(Common.NewButton("btnApply", "Apply", OnApply));
            buttons.Controls.Add(Common.NewButton("btnReset", "Reset password", OnReset));
            // The button's name records the current state, and OnEnableOrDisable reads it to
            // choose the call.
            buttons.Controls.Add(Common.NewButton(u.IsActivated ? "btnDisable" : "btnEnable", u.IsActivated ? "Disable" : "Enable", OnEnableOrDisable));
            buttons.Controls.Add(Common.NewButton("btnDelete", "Delete", OnDelete));
            // Row 5 is the first free row after the five caption rows.
            layout.Controls.Add(buttons, 1, 5);
            body.Controls.Add(layout);
            lblStatus.Text = "";
        }

        /// <summary>
        /// Shows the user again, then what the call did.
        /// </summary>
        void Report(user.Result r, string failure, string done)
        {
            // The redraw comes first because ShowUser overwrites lblStatus; the outcome is written
            // after it.
            ShowUser();
            lblStatus.Text = r.Success ? done : Common.Failure(failure, r);
        }

        void OnCreate(object sender, EventArgs e)
        {
            // The quota goes over as whole gigabytes from the box, and the contact's names and
            // email become the user's.
            user.GuidResult r = client.CreateNativeUser(tenantId, contact.FirstName, contact.LastName, contact.Email, txtPassword.Text,
                true, (long)numQuotaGB.Value, false, false, false);
            if (r.Success)
            {
                // The link is stored before Report, so ShowUser finds it and shows the new user
                // instead of the create form.
                Common.SetLink(objHost, Common.ContactField, contact.ContactID, r.Guid);
                Common.Log("User " + r.Guid + " created for contact " + contact.ContactID);
                Report(r, null, "User created.");
            }
            else
            {
                // On failure the form is not redrawn, so the typed password and quota stay for
                // another try.
                lblStatus.Text = Common.Failure("Creating the user failed", r);
            }
        }

        void OnApply(object sender, EventArgs e)
        {
            Report(client.SetUserStoragePlanGB(userId, (long)numQuotaGB.Value), "Changing the quota failed", "Quota changed.");
        }

        void OnReset(object sender, EventArgs e)
        {
            // The email comes from the last ShowUser, and the password box is sent as it stands.
            Report(client.ResetUserPassword(userEmail, txtPassword.Text), "Resetting the password failed", "Password reset.");
        }

        void OnEnableOrDisable(object sender, EventArgs e)
        {
            // Whether to enable or disable follows the clicked button's name, which ShowUser set.
            bool enable = ((Button)sender).Name == "btnEnable";
            user.Result r = enable ? client.EnableUser(userId) : client.DisableUser(userId);
            Report(r, enable ? "Enabling the user failed" : "Disabling the user failed", enable ? "User enabled." : "User disabled.");
        }

        void OnDelete(object sender, EventArgs e)
        {
            user.Result r = client.DeleteUser(userId, false);
            if (r.Success)
            {
                // The link is cleared only after the service confirms the delete, so Report then
                // shows the create form; on failure the link and the user stay.
                Common.SetLink(objHost, Common.ContactField, contact.ContactID, Guid.Empty);
                Common.Log("User " + userId + " of contact " + contact.ContactID + " deleted");
            }
            Report(r, "Deleting the user failed", "User deleted.");
        }
    }
}
