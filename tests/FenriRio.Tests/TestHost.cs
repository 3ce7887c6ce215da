/*
 * Builds a test fixture. It runs an SQL script against the labtech database, starts a
 * TallanorServer on a free loopback port, and loads the plugin assembly that holds TabClass
 * through PluginLoader against a ControlCenterHost. Tests show tab pages in a window, find
 * controls by name, click buttons while pumping the message queue, and read labels or extra-field
 * values back. Test parallelization is off, so fixtures run one at a time against the same
 * connection string.
 */
using System;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Windows.Forms;
using ControlCenter;
using MySqlConnector;
using TallanorService;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace FenriRio.Tests
{
    /// <summary>
    /// A fresh labtech database, the stand-in service on a free local port, and the plugin loaded
    /// as the stand-in window loads it.
    /// </summary>
    public class TestHost : IDisposable
    {
        public const string AdminUser = "master@test.example";
        public const string AdminPassword = "master-pw";
        public readonly ControlCenterHost Host = new ControlCenterHost();
        public readonly string Url;
        public readonly PluginLoader Loaded;
        readonly TallanorServer server;
        Form window;

        public TestHost()
        {
            // The script is found from the solution root, so the path does not depend on the test
            // output folder.
            string sql = File.ReadAllText(Path.Combine(Root(), "stubs", "ControlCenter", "labtech.sql"));
            using (MySqlConnection connection = new MySqlConnection(ControlCenterHost.ConnectionString))
            {
                connection.Open();
                // The whole script runs as one command, and an error throws out of the constructor
                // before any server starts.
                new MySqlCommand(sql, connection).ExecuteNonQuery();
            }
            // Binding port 0 makes the OS choose a free port, and the listener is stopped so the
            // server can bind that same port.
            TcpListener probe = new TcpListener(IPAddress.Loopback, 0);
            probe.Start();
            int port = ((IPEndPoint)probe.LocalEndpoint).Port;
            probe.Stop();
            Url = "http://localhost:" + port + "/rest/";
            server = new TallanorServer(Url, AdminUser, AdminPassword);
            server.Start();
            Loaded = PluginLoader.Load(typeof(TabClass).Assembly.Location, Host);
        }

        static string Root()
        {
            string dir = AppDomain.CurrentDomain.BaseDirectory;
            // Walks up parent folders until one holds FenriRio.sln, and Path.Combine throws once
            // GetDirectoryName returns null at the root.
            while (!File.Exists(Path.Combine(dir, "FenriRio.sln")))
                dir = Path.GetDirectoryName(dir);
            return dir;
        }

        /// <summary>
        /// Saves the master settings through the config tab.
        /// </summary>
        public Control ConfigTab(string password)
        {
            // The URL and user are fixed while the password is passed in.
            Control tab = Show(Loaded.Tabs.ConfigInit());
            Find<TextBox>(tab, "txtServerUrl").Text = Url;
            Find<TextBox>(tab, "txtAdminUser").Text = AdminUser;
            Find<TextBox>(tab, "txtAdminPassword").Text = password;
            Click(tab, "btnSave");
            return tab;
        }

        /// <summary>
        /// Shows a tab page in a window, as the control center does, replacing the last one.
        /// </summary>
        public Control Show(TabPage page)
        {
            Assert.NotNull(page);
            // Only one window is kept, and showing a new tab disposes the last one.
            if (window != null)
                window.Dispose();
            window = new Form();
            TabControl tabs = new TabControl { Dock = DockStyle.Fill };
            tabs.TabPages.Add(page);
            window.Controls.Add(tabs);
            window.Show();
            // Pumps pending messages so load and layout handlers run before the page is returned.
            Application.DoEvents();
            return page;
        }

        public static T Find<T>(Control parent, string name) where T : Control
        {
            // Searches all descendants, and Single throws when no control or more than one control
            // has that name.
            return (T)parent.Controls.Find(name, true).Single();
        }

        public static bool Has(Control parent, string name)
        {
            return parent.Controls.Find(name, true).Length > 0;
        }

        public static string Status(Control tab)
        {
            return Find<Label>(tab, "lblStatus").Text;
        }

        public static void Click(Control parent, string name)
        {
            Find<Button>(parent, name).PerformClick();
            Application.DoEvents();
        }

        public string Link(string field, int id)
        {
            // @p0 and @p1 take the field name and the record id.
            return Host.GetSQL("SELECT d.Value FROM extrafielddata d JOIN extrafield f ON f.ID=d.ExtraFieldID WHERE f.Name=@p0 AND d.ID=@p1", field, id);
        }

        /// <summary>
        /// A client of the service signed in as the given user, or null when refused.
        /// </summary>
        public GCEAutomation.WcfClientLibGCE2 SignIn(string name, string password)
        {
            GCEAutomation.WcfClientLibGCE2 client;
            // Returns null when sign-in does not succeed.
            return Common.SignIn(Url, name, password, out client).Success ? client : null;
        }

        public void Dispose()
        {
            if (window != null)
                window.Dispose();
            Loaded.Decommision();
            server.Stop();
        }
    }
}
