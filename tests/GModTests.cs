/*
 * Runs GMod.BackupDatabase on a fresh program database holding one agency row, then checks the
 * dump's folder, file name prefix and contents.
 */
using System;
using System.IO;
using Xunit;

namespace VALSALIN.Tests
{
    public class GModTests
    {
        [Fact]
        public void BackupDatabase_WritesAFullDumpOfTheProgramDatabaseIntoTheFolder()
        {
            string sFolder = Path.Combine(Path.GetTempPath(), "valsalin_backup_" + Guid.NewGuid().ToString("N"));
            using (TestDb head = new TestDb())
            {
                head.Execute("INSERT INTO agency (agency_id, agency_name) VALUES (3, '부산지점')");
                GVar.Db = head.Open();

                // The folder does not exist beforehand, so reading the file below also shows the
                // call created it.
                string sFile = GMod.BackupDatabase(Path.Combine(sFolder, "new"));

                Assert.Equal(Path.Combine(sFolder, "new"), Path.GetDirectoryName(sFile));
                Assert.StartsWith(head.Name + "_", Path.GetFileName(sFile));
                string sDump = File.ReadAllText(sFile);
                Assert.Contains("CREATE TABLE IF NOT EXISTS `customers`", sDump);
                Assert.Contains("부산지점", sDump);
                GVar.Db.CloseDB(true);
            }
            Directory.Delete(sFolder, true);
        }
    }
}
