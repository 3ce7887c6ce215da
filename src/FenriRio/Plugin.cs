/*
 * Plugs tabs into the host application through the ITabs and ITabs2 interfaces. Initialize stores
 * the host, and on the first class it also makes sure two extra-field rows exist by querying the
 * host database and inserting any row that is missing. The Init methods that build tabs pass that
 * stored host to user controls, so Initialize must run before them. Tab-building methods catch
 * every exception and return null.
 */
using System;
using System.Windows.Forms;
using System.Drawing;
using LabTech.Interfaces;
using GCEAutomation;
using user;

namespace FenriRio
{
    /// <summary>
    /// objHost is shared by every Init method. It is set in Initialize and cleared in Decommision,
    /// so a tab built after Decommision receives a null host.
    /// </summary>
    public class TabClass : ITabs
    {
        IControlCenter objHost;
        //This Method is called to Initalize all event binding associated with your tabs
        public void Initialize(IControlCenter Host)
        {
            objHost = Host;

            // Looks up the extra field by name before inserting it, so that repeated loads do not
            // add duplicate rows.
            var sqlRst = objHost.GetSQL("SELECT Name FROM extrafield WHERE NAME='Talrono_Tenant_GUID'");
            Common.Log("Talrono_Tenant_GUID checking result is " + sqlRst);

            // The field counts as missing when GetSQL returns null, "", or the literal "-9999".
            if (string.IsNullOrEmpty(sqlRst) || "-9999" == sqlRst)
            {
                // Form '3' and the fixed LtGuid are written exactly as given. The same string is
                // inserted on every run that finds the field missing.
                objHost.SetSQL(
                    "INSERT INTO `extrafield` (`Form`,`Name`,`Sort`,`NoBreak`,`FType`,`Section`,`UnEditable`,`Collapsed`,`Fill`,`LtGuid`,`IsPassword`,`IsEncrypted`,`IsHidden`,`IsRestricted`,`ViewPermissions`,`EditPermissions`) " +
                    "Values('3','Talrono_Tenant_GUID','0','0','0','','0','0','','0c22a5e5-bd38-4540-ab1c-9685bc2e126f','False','False','False','False','','');");
            }


            // The same check-then-insert runs for the contact field, with Form '13' and its own
            // fixed LtGuid.
            sqlRst = objHost.GetSQL("SELECT Name FROM extrafield WHERE NAME='TalroNo_Contact_GUID'");
            Common.Log("TalroNo_Contact_GUID checking result is " + sqlRst);

            if (string.IsNullOrEmpty(sqlRst) || "-9999" == sqlRst)
            {
                objHost.SetSQL(
                    "INSERT INTO `extrafield` (`Form`,`Name`,`Sort`,`NoBreak`,`FType`,`Section`,`UnEditable`,`Collapsed`,`Fill`,`LtGuid`,`IsPassword`,`IsEncrypted`,`IsHidden`,`IsRestricted`,`ViewPermissions`,`EditPermissions`) " +
                    "Values('13','TalroNo_Contact_GUID','0','0','0','','0','0','','3c9e670b-dd07-42a3-8524-f748e38f3a37','False','False','False','False','','');");
            }

        }
        //This Method is called when the plugin is unloaded, you may have to detach some event bindings.
        public void Decommision()
        {
            objHost = null;

        }
        //This is used to Assign a Name to the plugin
        public string Name
        {
            get
            {
                return "Tallanor TalroNo Plugin";
            }
        }

        #region Tab Events
        /// <summary>
        /// Builds the configuration tab and fills it with a MasterAdminSetting control that
        /// receives the host. Any exception from building the control yields null instead of a tab.
        /// </summary>
        public TabPage ConfigInit()
        {
            try
            {
                TabPage ret = new TabPage("Tallanor TalroNo");

                MasterAdminSetting ma = new MasterAdminSetting(objHost);
                ret.Controls.Add(ma);
                ma.Dock = DockStyle.Fill;
                ma.BringToFront();

                return ret;

            }
            catch (Exception)
            {

                return null;
            }
        }
        public void ConfigClose()
        {
        }
        /// <summary>
        /// ID is passed to TenantAdminSetting along with the host, so each client's tab is built
        /// for that client.
        /// </summary>
        public TabPage ClientInit(int ID)
        {
            try
            {
                TabPage ret = new TabPage("Tallanor TalroNo");

                TenantAdminSetting cs_tenant = new TenantAdminSetting(objHost, ID);
                ret.Controls.Add(cs_tenant);
                cs_tenant.Dock = DockStyle.Fill;
                cs_tenant.BringToFront();

                return ret;

            }
            catch (Exception)
            {

                return null;
            }
        }
        public void ClientClose(int ID)
        {
        }
        public TabPage LocationInit(int ID)
        {
            try
            {
                TabPage ret = new TabPage("Tallanor TalroNo");
                Label l = new Label();
                ret.Controls.Add(l);
                l.Dock = DockStyle.Fill;
                l.BringToFront();
                l.Text = "HELLO WORLD - Tallanor LocationInit";

                return null;

            }
            catch (Exception)
            {

                return null;
            }
        }
        public void LocationClose(int ID)
        {
        }
        public TabPage ComputerInit(int ID)
        {
            try
            {
                TabPage ret = new TabPage("Tallanor TalroNo");
                Label l = new Label();
                ret.Controls.Add(l);
                l.Dock = DockStyle.Fill;
                l.BringToFront();
                l.Text = "Hello World - Tallanor ComputerInit";

                return null;

            }
            catch (Exception)
            {

                return null;
            }
        }
        public void ComputerClose(int ID)
        {
        }
        public TabPage DeviceInit(int ID)
        {
            return null;
        }
        public void DeviceClose(int ID)
        {
        }
        public TabPage GroupInit(int ID)
        {
            return null;
        }
        public void GroupClose(int ID)
        {
        }
        public TabPage TicketInit(int ID)
        {
            return null;
        }
        public void TicketClose(int ID)
        {
        }
        public TabPage SearchInit()
        {
            return null;
        }
        public void SearchClose()
        {
        }
        public TabPage AlertsInit()
        {
            return null;
        }
        public void AlertsClose()
        {
        }
        public TabPage MonitorsInit()
        {
            return null;
        }
        public void MonitorsClose()
        {
        }
        /// <summary>
        /// Reacts to the Tag value of a tab page. A null Tag does nothing. A bool Tag is converted
        /// to a bool, and an Image Tag is added to the parent control's image list and shown as the
        /// tab's icon.
        /// </summary>
        private void OnTabLoad(object sender, EventArgs e)
        {
            try
            {
                TabPage tPage = (TabPage)sender;

                if (tPage.Tag == null)
                    return;
                // This cast throws if the parent is not a TabControl, and the outer catch then
                // discards the whole event.
                TabControl tpgParent = (TabControl)tPage.Parent;

                bool returnValue = false;
                if (tPage.Tag is bool) //BOOLEAN - Activate
                {
                    returnValue = Convert.ToBoolean(tPage.Tag);
                }
                else if (tPage.Tag is Image || tPage.Tag is Bitmap) //IMAGE to add to the Tabs
                {
                    // A TabControl without an ImageList gets a new one here, so the first image
                    // always has somewhere to go.
                    if (tpgParent.ImageList == null)
                        tpgParent.ImageList = new ImageList();
                    tpgParent.ImageList.Images.Add((Image)tPage.Tag);
                    // The new image is the last entry. For example, if the list held 2 images,
                    // Count becomes 3 and the tab uses index 2.
                    tPage.ImageIndex = tpgParent.ImageList.Images.Count - 1;
                }
            }
            catch (Exception)
            {
            }
        }
        #endregion
    }

    /// <summary>
    /// Holds its own host reference, set separately in Initialize, and builds only the contact tab.
    /// </summary>
    public class TabClass2 : ITabs2
    {
        IControlCenter objHost;

        public void Initialize(IControlCenter Host)
        {
            objHost = Host;
        }
        public void ConfigurationsClose(int ID)
        {
        }
        public TabPage ConfigurationsInit(int ID)
        {
            return null;
        }
        public void ContactClose(int ID)
        {
        }
        /// <summary>
        /// Fetches the contact for ID through the host and hands it to TeamUserSetting. If
        /// GetContact or the control throws, null is returned instead of a tab.
        /// </summary>
        public TabPage ContactInit(int ID)
        {
            try
            {
                TabPage ret = new TabPage("TalroNo Contact");
                ContactInfo info = objHost.GetContact(ID);
                TeamUserSetting teamUS = new TeamUserSetting(objHost, info);
                ret.Controls.Add(teamUS);
                teamUS.Dock = DockStyle.Fill;
                teamUS.BringToFront();

                return ret;

            }
            catch (Exception)
            {

                return null;
            }
        }
        public void Decommision()
        {
        }
        public void HistoryClose(int ID)
        {
        }
        public TabPage HistoryInit(int ID)
        {
            return null;
        }
        public void MainConfigClose(int ID)
        {
        }
        public TabPage MainConfigInit(int ID)
        {
            return null;
        }
        public void ManagementClose(int ID)
        {
        }
        public TabPage ManagementInit(int ID)
        {
            return null;
        }
        public string Name
        {
            get
            {
                return "Tallanor TalroNo Plugin";
            }
        }
    }
}
