/*
 * Checks that CustomersTransTableValid.TableValid, given a one-row agency table pointing at a
 * branch database, creates the nine trans tables there and returns true again on a second run. It
 * also checks that it returns false when that database does not exist.
 */
using System.Data;
using VALSALIN.BaseClasses;
using Xunit;

namespace VALSALIN.Tests
{
    public class CustomersTransTableValidTests
    {
        /// <summary>
        /// Used both in the row handed to TableValid and in the branch login name, so the two must
        /// stay equal.
        /// </summary>
        const int AGENCY_ID = 9001;

        static readonly string[] TransTables =
        {
            "customer_begin_balance_trans", "sale_m_trans", "sale_d_trans", "sale_d_set_trans", "receive_trans",
            "buy_m_trans", "buy_d_trans", "buy_d_set_trans", "payment_trans"
        };

        /// <summary>
        /// Only the database name varies between cases, because the server column is always the
        /// test server.
        /// </summary>
        static DataRow AgencyRow(string _sDbName)
        {
            DataTable table = new DataTable();
            table.Columns.Add("agency_id", typeof(int));
            table.Columns.Add("agency_name");
            table.Columns.Add("agency_dbip");
            table.Columns.Add("agency_dbname");
            return table.Rows.Add(AGENCY_ID, "지점", TestDb.Server, _sDbName);
        }

        [Fact]
        public void TableValid_CreatesTheNineTransTablesInTheBranchDatabase_AndRunsAgain()
        {
            using (TestDb branch = new TestDb())
            {
                // The branch login is <agency_id>_sg, with the password the program hands to the connection.
                TestDb.Admin("CREATE USER IF NOT EXISTS '" + AGENCY_ID + "_sg'@'%' IDENTIFIED BY '<ENCRYPTED_DB_PASSWORD>'");
                // Gives that login rights on this test database only.
                TestDb.Admin("GRANT ALL PRIVILEGES ON `" + branch.Name + "`.* TO '" + AGENCY_ID + "_sg'@'%'");

                Assert.True(CustomersTransTableValid.TableValid(AgencyRow(branch.Name)));

                var db = branch.Open();
                foreach (string table in TransTables)
                    Assert.True(db.IsExistTable(table), table);
                db.CloseDB(true);

                // The tables already exist now, so this shows a repeated call still succeeds.
                Assert.True(CustomersTransTableValid.TableValid(AgencyRow(branch.Name)));
            }
        }

        [Fact]
        public void TableValid_ReturnsFalseWhenTheBranchDatabaseCannotBeOpened()
        {
            // No database of this name is ever created, so opening it fails.
            Assert.False(CustomersTransTableValid.TableValid(AgencyRow("valsalin_no_such_db")));
        }
    }
}
