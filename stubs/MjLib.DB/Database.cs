// Stand-in for the maker's MjLib.DB library (not available): the database access the program's code calls,
// written over MySqlConnector.
using System;
using System.Data;
using System.Data.Common;
using System.Globalization;
using System.Text;

namespace MjLib.DB
{
    public enum DataBaseKind
    {
        MySQL
    }

    public abstract class Database
    {
        protected DbConnection m_conn;

        public abstract DataBaseKind DataBaseKind { get; }

        /// <summary>
        /// OpenDB 에 쓰인 연결 문자열
        /// </summary>
        public string ConnectionString { get; protected set; }

        #region 연결

        /// <summary>
        /// DB 연결. 실패하면 false (메세지는 호출하는 쪽에서 표시)
        /// </summary>
        public bool OpenDB(string _sIp, string _sDbName, string _sUser, string _sPassword, string _sExtraOptions)
        {
            CloseDB(true);

            try
            {
                ConnectionString = MakeConnectionString(_sIp, _sDbName, _sUser, _sPassword, _sExtraOptions);
                m_conn = CreateConnection(ConnectionString);
                m_conn.Open();
                return true;
            }
            catch (Exception)
            {
                m_conn = null;
                return false;
            }
        }

        public void CloseDB(bool _bDispose)
        {
            if (m_conn == null)
                return;

            m_conn.Close();
            if (_bDispose)
            {
                m_conn.Dispose();
                m_conn = null;
            }
        }

        protected abstract string MakeConnectionString(string _sIp, string _sDbName, string _sUser, string _sPassword, string _sExtraOptions);

        protected abstract DbConnection CreateConnection(string _sConnectionString);

        protected abstract DbDataAdapter CreateDataAdapter(DbCommand _cmd);

        #endregion

        #region 조회, 실행

        /// <summary>
        /// 조회 결과. 오류시 null. _args 는 @p0, @p1 ... 의 값
        /// </summary>
        public DataTable GetDataTable(string _sql, bool _bShowError, bool _bWithKey, params object[] _args)
        {
            try
            {
                using (DbCommand cmd = CreateCommand(_sql, _args))
                using (DbDataAdapter adapter = CreateDataAdapter(cmd))
                {
                    if (_bWithKey)
                        adapter.MissingSchemaAction = MissingSchemaAction.AddWithKey;

                    DataTable table = new DataTable();
                    adapter.Fill(table);
                    return table;
                }
            }
            catch (Exception ex)
            {
                if (_bShowError) ShowError(ex, _sql);
                return null;
            }
        }

        /// <summary>
        /// 실행 후 적용된 행수. 오류시 -1 (오류 메세지 표시)
        /// </summary>
        public int ExecuteNonQuery(string _sql)
        {
            return Execute(_sql, true);
        }

        /// <summary>
        /// 실행 후 적용된 행수. 오류시 -1 (메세지 없음)
        /// </summary>
        public int ExecuteNonQuerySilent(string _sql)
        {
            return Execute(_sql, false);
        }

        private int Execute(string _sql, bool _bShowError)
        {
            try
            {
                using (DbCommand cmd = CreateCommand(_sql, null))
                {
                    return cmd.ExecuteNonQuery();
                }
            }
            catch (Exception ex)
            {
                if (_bShowError) ShowError(ex, _sql);
                return -1;
            }
        }

        /// <summary>
        /// 첫 행 첫 열의 값. 값이 없거나 오류시 ""
        /// </summary>
        public string ExecuteScalar(string _sql, bool _bShowError)
        {
            try
            {
                using (DbCommand cmd = CreateCommand(_sql, null))
                {
                    object value = cmd.ExecuteScalar();
                    return (value == null || value == DBNull.Value) ? string.Empty : Convert.ToString(value, CultureInfo.InvariantCulture);
                }
            }
            catch (Exception ex)
            {
                if (_bShowError) ShowError(ex, _sql);
                return string.Empty;
            }
        }

        public string GetMaxData(string _sTable, string _sColumn, string _sWhere, bool _bShowError)
        {
            string sql = "SELECT MAX(" + _sColumn + ") FROM " + _sTable;
            if (!string.IsNullOrEmpty(_sWhere))
                sql += " WHERE " + _sWhere;

            return ExecuteScalar(sql, _bShowError);
        }

        /// <summary>
        /// _sPrefix 로 시작하는 코드 중 가장 큰 번호 + 1 을 _iWidth 자리로 (예: "000124")
        /// </summary>
        public string GetNextCodeNum(string _sTable, string _sColumn, int _iWidth, string _sPrefix)
        {
            string sql = "SELECT IFNULL(MAX(CAST(SUBSTRING(" + _sColumn + ", @p0) AS UNSIGNED)), 0) FROM " + _sTable
                       + " WHERE " + _sColumn + " LIKE @p1 AND SUBSTRING(" + _sColumn + ", @p0) REGEXP '^[0-9]+$'";

            DataTable table = GetDataTable(sql, true, false, _sPrefix.Length + 1, _sPrefix + "%");
            long next = (table == null ? 0 : Convert.ToInt64(table.Rows[0][0])) + 1;

            return _sPrefix + next.ToString(CultureInfo.InvariantCulture).PadLeft(_iWidth, '0');
        }

        public long GetLastInsertID()
        {
            return Convert.ToInt64(ExecuteScalar("SELECT LAST_INSERT_ID()", true));
        }

        public bool IsExistTable(string _sTable)
        {
            DataTable table = GetDataTable("SELECT COUNT(*) FROM information_schema.tables WHERE table_schema = DATABASE() AND table_name = @p0", true, false, _sTable);
            return table != null && Convert.ToInt32(table.Rows[0][0]) > 0;
        }

        public string MakeSqlLimit(string _sql, int _iCount)
        {
            return _sql + " LIMIT " + _iCount.ToString(CultureInfo.InvariantCulture);
        }

        public void CreateTablePrimaryKey(DataTable _table, string _sColumn)
        {
            if (_table == null)
                return;

            _table.PrimaryKey = new DataColumn[] { _table.Columns[_sColumn] };
        }

        private DbCommand CreateCommand(string _sql, object[] _args)
        {
            DbCommand cmd = m_conn.CreateCommand();
            cmd.CommandText = _sql;
            for (int i = 0; _args != null && i < _args.Length; i++)
            {
                DbParameter param = cmd.CreateParameter();
                param.ParameterName = "@p" + i.ToString(CultureInfo.InvariantCulture);
                param.Value = _args[i] ?? DBNull.Value;
                cmd.Parameters.Add(param);
            }
            return cmd;
        }

        #endregion

        #region INSERT 값 목록 만들기

        /// <summary>
        /// 숫자(또는 SQL 식) 그대로 추가
        /// </summary>
        public void InsertAppendN(StringBuilder _sb, object _value)
        {
            AppendValue(_sb, _value, v => v is bool b ? (b ? "1" : "0") : Convert.ToString(v, CultureInfo.InvariantCulture));
        }

        /// <summary>
        /// 문자열을 따옴표로 묶어 추가
        /// </summary>
        public void InsertAppendA(StringBuilder _sb, object _value)
        {
            AppendValue(_sb, _value, v => "'" + Convert.ToString(v, CultureInfo.InvariantCulture).Replace("\\", "\\\\").Replace("'", "''") + "'");
        }

        /// <summary>
        /// 날짜를 'yyyy-MM-dd' 로 추가
        /// </summary>
        public void InsertAppendD(StringBuilder _sb, object _value)
        {
            AppendValue(_sb, _value, v => "'" + Convert.ToDateTime(v, CultureInfo.InvariantCulture).ToString("yyyy-MM-dd", CultureInfo.InvariantCulture) + "'");
        }

        private static void AppendValue(StringBuilder _sb, object _value, Func<object, string> _format)
        {
            if (_sb.Length > 0)
                _sb.Append(", ");

            _sb.Append(_value == null || _value == DBNull.Value ? "NULL" : _format(_value));
        }

        #endregion

        /// <summary>
        /// 오류 메세지 표시 (WPF 는 이 메소드에서만 사용)
        /// </summary>
        protected virtual void ShowError(Exception _ex, string _sql)
        {
            System.Windows.MessageBox.Show(_ex.Message + "\n\n" + _sql, "DB 오류", System.Windows.MessageBoxButton.OK, System.Windows.MessageBoxImage.Error);
        }
    }
}
