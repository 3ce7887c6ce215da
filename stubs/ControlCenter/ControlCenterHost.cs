// Stand-in for the control center's host object: IControlCenter over the MariaDB database
// labtech, reached with the connection string in LABTECH_DB.
using System;
using System.Data;
using LabTech.Interfaces;
using MySqlConnector;

namespace ControlCenter
{
    public class ControlCenterHost : IControlCenter
    {
        public static string ConnectionString
        {
            get
            {
                return Environment.GetEnvironmentVariable("LABTECH_DB")
                    ?? "Server=localhost;Database=labtech;User ID=labtech;Password=labtech";
            }
        }

        MySqlCommand Command(MySqlConnection connection, string sql, object[] values)
        {
            MySqlCommand command = new MySqlCommand(sql, connection);
            for (int i = 0; i < values.Length; i++)
                command.Parameters.AddWithValue("@p" + i, values[i]);
            return command;
        }

        public string GetSQL(string sql, params object[] values)
        {
            try
            {
                using (MySqlConnection connection = new MySqlConnection(ConnectionString))
                {
                    connection.Open();
                    object value = Command(connection, sql, values).ExecuteScalar();
                    return value == null ? "-9999" : Convert.ToString(value);
                }
            }
            catch (Exception e)
            {
                return e.Message;
            }
        }

        public int SetSQL(string sql, params object[] values)
        {
            using (MySqlConnection connection = new MySqlConnection(ConnectionString))
            {
                connection.Open();
                return Command(connection, sql, values).ExecuteNonQuery();
            }
        }

        /// <summary>The window's own reads: every row of a query.</summary>
        public DataTable Query(string sql, params object[] values)
        {
            using (MySqlConnection connection = new MySqlConnection(ConnectionString))
            {
                connection.Open();
                DataTable table = new DataTable();
                table.Load(Command(connection, sql, values).ExecuteReader());
                return table;
            }
        }

        public ContactInfo GetContact(int id)
        {
            DataTable t = Query("SELECT ContactID, ClientID, FirstName, LastName, Email FROM contacts WHERE ContactID=@p0", id);
            if (t.Rows.Count == 0)
                return null;
            DataRow r = t.Rows[0];
            return new ContactInfo
            {
                ContactID = Convert.ToInt32(r["ContactID"]),
                ClientID = Convert.ToInt32(r["ClientID"]),
                FirstName = (string)r["FirstName"],
                LastName = (string)r["LastName"],
                Email = (string)r["Email"]
            };
        }
    }
}
