/*
 * Gives each test a throwaway MariaDB database: the constructor creates it and loads
 * db/schema.sql, Open returns the program's own Database class on it, and Dispose drops it.
 * Statements run over short-lived MySqlConnector connections, either in this database or with none
 * selected for server-wide commands. Parallel runs are switched off for the assembly, so tests
 * sharing GVar.Db and server logins run one at a time.
 */
using System;
using System.IO;
using MjLib.DB;
using MySqlConnector;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace VALSALIN.Tests
{
    /// <summary>
    /// A database of its own on the MariaDB at 127.0.0.1, built from db/schema.sql and dropped afterwards.
    /// The login comes from VALSALIN_TEST_USER / VALSALIN_TEST_PASSWORD (default valsalin / valsalin).
    /// </summary>
    public sealed class TestDb : IDisposable
    {
        public const string Server = "127.0.0.1";
        public static readonly string User = Environment.GetEnvironmentVariable("VALSALIN_TEST_USER") ?? "valsalin";
        public static readonly string Password = Environment.GetEnvironmentVariable("VALSALIN_TEST_PASSWORD") ?? "valsalin";

        /// <summary>
        /// Twelve hex characters of a new GUID give each instance a fresh name, such as
        /// valsalin_test_3f2a9c0b7d14.
        /// </summary>
        public string Name { get; } = "valsalin_test_" + Guid.NewGuid().ToString("N").Substring(0, 12);

        public TestDb()
        {
            Admin("CREATE DATABASE `" + Name + "` CHARACTER SET utf8");
            // The whole schema file is sent as one multi-statement command.
            Execute(File.ReadAllText(FindSchema()));
        }

        /// <summary>
        /// The program's own database class, opened on this database.
        /// </summary>
        public Database Open()
        {
            Database db = new DbMySQL();
            Assert.True(db.OpenDB(Server, Name, User, Password, ";CharSet=utf8;"));
            return db;
        }

        public void Execute(string _sql)
        {
            Run(Name, _sql);
        }

        public static void Admin(string _sql)
        {
            // An empty database name connects without selecting one, for CREATE/DROP DATABASE and
            // user commands.
            Run("", _sql);
        }

        public void Dispose()
        {
            Admin("DROP DATABASE IF EXISTS `" + Name + "`");
        }

        static void Run(string _sDatabase, string _sql)
        {
            MySqlConnectionStringBuilder builder = new MySqlConnectionStringBuilder
            {
                Server = Server, Database = _sDatabase, UserID = User, Password = Password, AllowUserVariables = true
            };
            using (MySqlConnection conn = new MySqlConnection(builder.ConnectionString))
            using (MySqlCommand cmd = new MySqlCommand(_sql, conn))
            {
                conn.Open();
                cmd.ExecuteNonQuery();
            }
        }

        static string FindSchema()
        {
            // Walks up from the test binaries' folder until db/schema.sql turns up, so any build
            // output depth works.
            for (DirectoryInfo dir = new DirectoryInfo(AppContext.BaseDirectory); dir != null; dir = dir.Parent)
            {
                string sPath = Path.Combine(dir.FullName, "db", "schema.sql");
                if (File.Exists(sPath))
                    return sPath;
            }
            throw new FileNotFoundException("db/schema.sql");
        }
    }
}
