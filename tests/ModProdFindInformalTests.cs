/*
 * Builds the informal product search SQL for office 1 and office 2 against a single product. It
 * checks the row count, name, stock quantity and tax name.
 */
using System.Data;
using VALSALIN.BaseClasses;
using Xunit;

namespace VALSALIN.Tests
{
    public class ModProdFindInformalTests
    {
        [Fact]
        public void GetSqlSelect_ReturnsTheOfficesProductWithStockAndTaxName_AndNothingForAnotherOffice()
        {
            using (TestDb head = new TestDb())
            {
                // Stock is 7 under scode 1 and 99 under scode 2. The expected jqty of 7, not 106,
                // means the query takes only the scode 1 row.
                head.Execute(@"INSERT INTO product_category (code, code2, lv) VALUES (10, '01', 2);
                               INSERT INTO code_dictionary (cate_code, code, name) VALUES (4, 1, '과세');
                               INSERT INTO product_maker (code, name) VALUES (3, '제조사');
                               INSERT INTO product_m (code, code1, name, prod_cate_code, tax_yn, maker_code) VALUES (2, '000002', '사과', 10, 1, 3);
                               INSERT INTO product_d (pcode, ocode, saleprice) VALUES (2, 1, 1500);
                               INSERT INTO stock_current (pcode, ocode, scode, qty) VALUES (2, 1, 1, 7), (2, 1, 2, 99);");
                GVar.Db = head.Open();

                ProductInformalFindWindow.Params parms = new ProductInformalFindWindow.Params("");
                DataTable table = GVar.Db.GetDataTable(ModProdFindInformal.GetSqlSelect(parms, 1), true, false);

                Assert.Single(table.Rows);
                Assert.Equal("사과", table.Rows[0]["name"]);
                Assert.Equal(7.0, table.Rows[0]["jqty"]);
                // The tax name comes from code_dictionary category 4, matched on the product's
                // tax_yn of 1.
                Assert.Equal("과세", table.Rows[0]["tax_name"]);

                // The product_d and stock rows exist only for ocode 1, so asking for office 2
                // yields no rows.
                Assert.Empty(GVar.Db.GetDataTable(ModProdFindInformal.GetSqlSelect(parms, 2), true, false).Rows);
                GVar.Db.CloseDB(true);
            }
        }
    }
}
