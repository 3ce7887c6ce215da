using System;
using System.IO;
using System.Windows.Forms;
using LabTech.Interfaces;
using GCEAutomation;

namespace FenriRio
{
    /// <summary>
    /// The log, and the helpers the config, client and contact tabs share.
    /// </summary>
    public static class Common
    {
        public const string TenantField = "Talrono_Tenant_GUID";
        public const string ContactField = "TalroNo_Contact_GUID";
        public const long GB = 1024L * 1024 * 1024;

        /// <summary>
        /// Appends one entry to FenriRio.log in the temp folder.
        /// </summary>
        public static void Log(string message)
        {
            using (StreamWriter w = File.AppendText(Path.Combine(Path.GetTempPath(), "FenriRio.log")))
            {
                WcfClientLibGCE2.Log(message, w);
            }
        }

        /// <summary>
        /// A value of table properties, or "" when it is not there.
        /// </summary>
        public static string GetProperty(IControlCenter host, string name)
        {
            string value = host.GetSQL("SELECT Value FROM properties WHERE Name=@p0", name);
            return "-9999" == value ? "" : value;
        }

        /// <summary>
        /// The Guid an extra field links to the client or contact id, or Guid.Empty when none.
        /// </summary>
        public static Guid GetLink(IControlCenter host, string field, int id)
        {
            Guid link;
            string value = host.GetSQL("SELECT d.Value FROM extrafielddata d JOIN extrafield f ON f.ID=d.ExtraFieldID WHERE f.Name=@p0 AND d.ID=@p1", field, id);
            return Guid.TryParse(value, out link) ? link : Guid.Empty;
        }

        /// <summary>
        /// Stores the Guid in the extra field of the client or contact id; Guid.Empty clears it.
        /// </summary>
        public static void SetLink(IControlCenter host, string field, int id, Guid link)
        {
            string value = link == Guid.Empty ? "" : link.ToString();
            host.SetSQL("INSERT INTO extrafielddata (ID, ExtraFieldID, Value) SELECT @p1, ID, @p2 FROM extrafield WHERE Name=@p0 " +
                "ON DUPLICATE KEY UPDATE Value=@p2", field, id, value);
        }

        /// <summary>
        /// Signs in to the service; on success client carries the session's token.
        /// </summary>
        public static user.Result SignIn(string url, string adminUser, string password, out WcfClientLibGCE2 client)
        {
            client = new WcfClientLibGCE2();
            try
            {
                client.WcfEndPoint = url;
                user.LoginResult r = client.JsonLogin(adminUser, password);
                client.x_glad_token = r.Cookie;
                return r;
            }
            catch (Exception e)
            {
                return new user.Result { Reason = e.Message };
            }
        }

        /// <summary>
        /// Signs in with the master settings saved by the config tab.
        /// </summary>
        public static user.Result SignIn(IControlCenter host, out WcfClientLibGCE2 client)
        {
            return SignIn(GetProperty(host, "Talrono_Server_URL"), GetProperty(host, "Talrono_Admin_User"),
                GetProperty(host, "Talrono_Admin_Password"), out client);
        }

        /// <summary>
        /// The prompt joined with the service's reason, for a tab's status label.
        /// </summary>
        public static string Failure(string prompt, user.Result r)
        {
            user.Result shown = new user.Result();
            shown.CopyReason(r, prompt);
            return shown.Reason;
        }

        /// <summary>
        /// Adds a caption and its input as one row of a two-column layout.
        /// </summary>
        public static T AddRow<T>(TableLayoutPanel layout, string caption, T input) where T : Control
        {
            layout.Controls.Add(new Label { Text = caption, AutoSize = true, Anchor = AnchorStyles.Left });
            input.Width = 260;
            layout.Controls.Add(input);
            return input;
        }

        /// <summary>
        /// A two-column layout at the top of a tab.
        /// </summary>
        public static TableLayoutPanel NewLayout()
        {
            return new TableLayoutPanel { Dock = DockStyle.Top, AutoSize = true, ColumnCount = 2, Padding = new Padding(8) };
        }

        public static Button NewButton(string name, string text, EventHandler click)
        {
            Button b = new Button { Name = name, Text = text, AutoSize = true };
            b.Click += click;
            return b;
        }
    }
}
