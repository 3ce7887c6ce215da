// Stand-in for the control center's plugin interfaces: only the members that the plugin
// implements or calls.
using System.Windows.Forms;

namespace LabTech.Interfaces
{
    public interface IControlCenter
    {
        /// <summary>The first column of the first row as text; "-9999" when there is no row; the
        /// error's message when the database fails. Values bind in order to @p0, @p1, ...</summary>
        string GetSQL(string sql, params object[] values);

        /// <summary>Runs a statement and returns the rows affected.</summary>
        int SetSQL(string sql, params object[] values);

        ContactInfo GetContact(int id);
    }

    public class ContactInfo
    {
        public int ContactID { get; set; }
        public int ClientID { get; set; }
        public string FirstName { get; set; }
        public string LastName { get; set; }
        public string Email { get; set; }
    }

    public interface IPlugin
    {
        string Name { get; }
        string About { get; }
        string Author { get; }
        int Version { get; }
        string Filename { get; set; }
        string hMD5 { get; set; }
        bool IsCompatible(IControlCenter Objhost);
        bool IsLicensed();
        bool IsLicensed(IControlCenter Objhost);
        bool Install(IControlCenter Objhost);
        bool Remove(IControlCenter Objhost);
    }

    public interface ITabs
    {
        string Name { get; }
        void Initialize(IControlCenter Host);
        void Decommision();
        TabPage ConfigInit();
        void ConfigClose();
        TabPage ClientInit(int ID);
        void ClientClose(int ID);
        TabPage LocationInit(int ID);
        void LocationClose(int ID);
        TabPage ComputerInit(int ID);
        void ComputerClose(int ID);
        TabPage DeviceInit(int ID);
        void DeviceClose(int ID);
        TabPage GroupInit(int ID);
        void GroupClose(int ID);
        TabPage TicketInit(int ID);
        void TicketClose(int ID);
        TabPage SearchInit();
        void SearchClose();
        TabPage AlertsInit();
        void AlertsClose();
        TabPage MonitorsInit();
        void MonitorsClose();
    }

    public interface ITabs2
    {
        string Name { get; }
        void Initialize(IControlCenter Host);
        void Decommision();
        TabPage ConfigurationsInit(int ID);
        void ConfigurationsClose(int ID);
        TabPage ContactInit(int ID);
        void ContactClose(int ID);
        TabPage HistoryInit(int ID);
        void HistoryClose(int ID);
        TabPage MainConfigInit(int ID);
        void MainConfigClose(int ID);
        TabPage ManagementInit(int ID);
        void ManagementClose(int ID);
    }
}
