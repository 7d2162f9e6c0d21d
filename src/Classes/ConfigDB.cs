/*
 * Reads the add-on switches from the options table once, at construction, through the given
 * Database. An existing instance never sees later changes to the table.
 */
using System.Data;
using MjLib.DB;

namespace VALSALIN
{
    /// <summary>
    /// options 테이블(optname, optvalue)의 설정
    /// </summary>
    public class ConfigDB
    {
        private readonly Database m_db;

        /// <summary>
        /// 세트상품 사용
        /// </summary>
        public bool AddonProductSet { get; private set; }

        /// <summary>
        /// 박스상품 관리 사용
        /// </summary>
        public bool AddonBoxManage2 { get; private set; }

        public ConfigDB(Database _db)
        {
            m_db = _db;
            // A missing row gives "False". A stored value other than True or False (in any case)
            // makes bool.Parse throw inside the constructor.
            AddonProductSet = bool.Parse(GetValue("AddonProductSet", bool.FalseString, true));
            AddonBoxManage2 = bool.Parse(GetValue("AddonBoxManage2", bool.FalseString, true));
        }

        /// <summary>
        /// 설정값. 없으면 _sDefault
        /// </summary>
        public string GetValue(string _sName, string _sDefault, bool _bShowError)
        {
            // The name is bound as parameter @p0. A query error returns null and, like a missing
            // row, falls back to the default.
            DataTable table = m_db.GetDataTable("SELECT optvalue FROM options WHERE optname = @p0", _bShowError, false, _sName);
            if (table == null || table.Rows.Count == 0)
                return _sDefault;

            return table.Rows[0]["optvalue"].ToString();
        }
    }
}
