/*
 * Loads options from a database where only IsBoxUse and AddonProductSet are set, and checks that
 * those become true while unset ones keep their false defaults.
 */
using Xunit;

namespace VALSALIN.Tests
{
    public class GVarTests
    {
        [Fact]
        public void LoadOptions_ReadsTheOptionsTable_AndKeepsTheDefaultsForMissingOnes()
        {
            using (TestDb head = new TestDb())
            {
                head.Execute("INSERT INTO options (optname, optvalue) VALUES ('IsBoxUse', 'True'), ('AddonProductSet', 'True')");
                GVar.Db = head.Open();

                GVar.LoadOptions();

                Assert.True(GVar.IsBoxUse);
                Assert.False(GVar.IsBowlUse);
                Assert.True(GVar.ConfigDB.AddonProductSet);
                Assert.False(GVar.ConfigDB.AddonBoxManage2);
                // This option has no row in the table, so the default passed in comes back.
                Assert.Equal("False", GVar.ConfigDB.GetValue("거래처별지정상품만검색", "False", false));
                GVar.Db.CloseDB(true);
            }
        }
    }
}
