// Stand-in for SQL Server Management Objects (SMO), whose NuGet package needs a native Windows
// library and a real SQL Server. Only what FormCfg calls: a ServerConnection and a Server whose
// Databases are read through SqlConnection with "SELECT name FROM sys.databases".
using System.Collections.Generic;
using System.Data.SqlClient;

namespace Microsoft.SqlServer.Management.Common
{
    public class ServerConnection
    {
        public string ServerInstance { get; set; }
        public bool LoginSecure { get; set; }
        public string Login { get; set; }
        public string Password { get; set; }
        public int ConnectTimeout { get; set; }
    }
}

namespace Microsoft.SqlServer.Management.Smo
{
    using Microsoft.SqlServer.Management.Common;

    public class Database
    {
        public string Name { get; set; }
    }

    public class Server
    {
        readonly ServerConnection connection;

        public Server(ServerConnection connection)
        {
            this.connection = connection;
        }

        /// <summary>The server's databases; a failed connection throws.</summary>
        public List<Database> Databases
        {
            get
            {
                SqlConnectionStringBuilder cs = new SqlConnectionStringBuilder();
                cs.DataSource = connection.ServerInstance;
                cs.IntegratedSecurity = connection.LoginSecure;
                if (!connection.LoginSecure)
                {
                    cs.UserID = connection.Login;
                    cs.Password = connection.Password;
                }
                cs.ConnectTimeout = connection.ConnectTimeout;
                List<Database> list = new List<Database>();
                using (SqlConnection conn = new SqlConnection(cs.ConnectionString))
                using (SqlCommand cmd = new SqlCommand("SELECT name FROM sys.databases", conn))
                {
                    conn.Open();
                    using (SqlDataReader r = cmd.ExecuteReader())
                        while (r.Read())
                            list.Add(new Database { Name = r.GetString(0) });
                }
                return list;
            }
        }
    }
}
