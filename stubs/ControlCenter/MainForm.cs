// Stand-in for the control center's window: the plugin's config tab, and the clients and
// contacts of the database, each opened in a window with the plugin's tab.
using System;
using System.Data;
using System.IO;
using System.Windows.Forms;
using LabTech.Interfaces;

namespace ControlCenter
{
    public class MainForm : Form
    {
        ControlCenterHost host;
        PluginLoader loaded;
        TreeView tvClients = new TreeView { Name = "tvClients", Dock = DockStyle.Fill };

        public MainForm(ControlCenterHost host, PluginLoader loaded)
        {
            this.host = host;
            this.loaded = loaded;
            Text = "Control Center - " + loaded.Plugin.Name + " " + loaded.Plugin.Version + " by " + loaded.Plugin.Author;
            Width = 900;
            Height = 600;
            TabControl tabs = new TabControl { Name = "tabsMain", Dock = DockStyle.Fill };
            TabPage config = loaded.Tabs == null ? null : loaded.Tabs.ConfigInit();
            if (config != null)
                tabs.TabPages.Add(config);

            TabPage clients = new TabPage("Clients");
            Button open = new Button { Name = "btnOpen", Text = "Open", Dock = DockStyle.Bottom };
            open.Click += (s, e) => OpenSelected();
            tvClients.NodeMouseDoubleClick += (s, e) => OpenSelected();
            clients.Controls.Add(tvClients);
            clients.Controls.Add(open);
            tabs.TabPages.Add(clients);
            tabs.SelectedIndexChanged += (s, e) => { if (tabs.SelectedTab == clients) LoadClients(); };
            Controls.Add(tabs);
            LoadClients();
            FormClosed += (s, e) => loaded.Decommision();
        }

        void LoadClients()
        {
            tvClients.Nodes.Clear();
            foreach (DataRow c in host.Query("SELECT ClientID, Name FROM clients ORDER BY Name").Rows)
            {
                TreeNode client = tvClients.Nodes.Add("Client: " + c["Name"]);
                client.Tag = Convert.ToInt32(c["ClientID"]);
                foreach (DataRow p in host.Query("SELECT ContactID, FirstName, LastName FROM contacts WHERE ClientID=@p0 ORDER BY LastName", client.Tag).Rows)
                {
                    TreeNode contact = client.Nodes.Add("Contact: " + p["FirstName"] + " " + p["LastName"]);
                    contact.Tag = -Convert.ToInt32(p["ContactID"]);
                }
            }
            tvClients.ExpandAll();
        }

        /// <summary>
        /// Opens the chosen client's or contact's window: client ids are kept positive in the
        /// tags, contact ids negative.
        /// </summary>
        void OpenSelected()
        {
            if (tvClients.SelectedNode == null)
                return;
            int tag = (int)tvClients.SelectedNode.Tag;
            int id = Math.Abs(tag);
            TabPage page = tag > 0 ? (loaded.Tabs == null ? null : loaded.Tabs.ClientInit(id))
                                   : (loaded.Tabs2 == null ? null : loaded.Tabs2.ContactInit(id));
            Form window = new Form { Text = tvClients.SelectedNode.Text, Width = 800, Height = 520 };
            TabControl tabs = new TabControl { Dock = DockStyle.Fill };
            if (page != null)
                tabs.TabPages.Add(page);
            window.Controls.Add(tabs);
            window.FormClosed += (s, e) =>
            {
                if (tag > 0 && loaded.Tabs != null)
                    loaded.Tabs.ClientClose(id);
                else if (tag < 0 && loaded.Tabs2 != null)
                    loaded.Tabs2.ContactClose(id);
            };
            window.Show(this);
        }

        [STAThread]
        static int Main(string[] args)
        {
            string path = args.Length > 0 ? args[0] : Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "FenriRio.dll");
            Application.EnableVisualStyles();
            ControlCenterHost host = new ControlCenterHost();
            PluginLoader loaded;
            try
            {
                loaded = PluginLoader.Load(Path.GetFullPath(path), host);
            }
            catch (Exception e)
            {
                Console.Error.WriteLine("The plugin was refused: " + e.Message);
                return 1;
            }
            Application.Run(new MainForm(host, loaded));
            return 0;
        }
    }
}
