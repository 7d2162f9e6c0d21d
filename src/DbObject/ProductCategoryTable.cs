using System.Data;

namespace VALSALIN.DbObject
{
    /// <summary>
    /// 상품분류 테이블
    /// </summary>
    public static class ProductCategoryTable
    {
        /// <summary>
        /// 사업장별 지정 상품소분류가 등록되어 있는지
        /// </summary>
        public static bool GetOfficeXProudctCateogry(int _iOcode)
        {
            DataTable table = GVar.Db.GetDataTable("SELECT ocode FROM office_x_product_category WHERE ocode = @p0 LIMIT 1", true, false, _iOcode);
            return table != null && table.Rows.Count > 0;
        }
    }
}
