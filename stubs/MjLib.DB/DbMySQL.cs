// Stand-in for the maker's MjLib.DB library (not available): the MySQL/MariaDB Database, handing on to MySqlConnector.
using System.Data.Common;
using MySqlConnector;

namespace MjLib.DB
{
    public class DbMySQL : Database
    {
        public override DataBaseKind DataBaseKind
        {
            get { return DataBaseKind.MySQL; }
        }

        protected override string MakeConnectionString(string _sIp, string _sDbName, string _sUser, string _sPassword, string _sExtraOptions)
        {
            MySqlConnectionStringBuilder builder = new MySqlConnectionStringBuilder(_sExtraOptions.Trim(';'));
            builder.Server = _sIp;
            builder.Database = _sDbName;
            builder.UserID = _sUser;
            builder.Password = _sPassword;
            return builder.ConnectionString;
        }

        protected override DbConnection CreateConnection(string _sConnectionString)
        {
            return new MySqlConnection(_sConnectionString);
        }

        protected override DbDataAdapter CreateDataAdapter(DbCommand _cmd)
        {
            return new MySqlDataAdapter((MySqlCommand)_cmd);
        }
    }
}
