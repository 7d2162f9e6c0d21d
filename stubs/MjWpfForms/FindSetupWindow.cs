// Stand-in for the maker's MjWpfForms library (not available): the search-field setup that builds a WHERE
// condition from the fields chosen for a text search. Only the members the program calls.
using System.Collections.Generic;
using System.Linq;
using MjLib;
using MjLib.DB;

namespace MjWpfForms
{
    public class FindSetupWindow
    {
        public enum OperatorType
        {
            Text,
            TextContain
        }

        private class FindField
        {
            public string Column;
            public OperatorType Operator;
            public bool Selected;
        }

        private readonly IConfigManager m_cfg;
        private readonly List<FindField> m_fields = new List<FindField>();

        public FindSetupWindow(DataBaseKind _dbKind, IConfigManager _cfg)
        {
            m_cfg = _cfg;
        }

        /// <summary>
        /// 검색 항목 추가
        /// </summary>
        public void AddA(string _sColumn, string _sCaption, OperatorType _operator, bool _bSelected)
        {
            m_fields.Add(new FindField { Column = _sColumn, Operator = _operator, Selected = _bSelected });
        }

        /// <summary>
        /// 저장된 검색 항목 선택 상태 읽기
        /// </summary>
        public void LoadRecentSetting()
        {
            foreach (FindField field in m_fields)
            {
                field.Selected = m_cfg.GetValue(field.Column, field.Selected.ToString()) == bool.TrueString;
            }
        }

        public int SelCount()
        {
            return m_fields.Count(f => f.Selected);
        }

        /// <summary>
        /// 선택된 항목들의 검색 조건 (OR). _bSplitWords 이면 공백으로 나눈 단어마다 조건을 만들어
        /// _bAllWords 이면 AND, 아니면 OR 로 묶음
        /// </summary>
        public string GetSQL(string _sFindText, bool _bSplitWords, bool _bAllWords)
        {
            IEnumerable<string> words = _bSplitWords
                ? _sFindText.Split(new[] { ' ' }, System.StringSplitOptions.RemoveEmptyEntries)
                : new[] { _sFindText };

            return string.Join(_bAllWords ? " AND " : " OR ", words.Select(w => "(" + GetWordSQL(w) + ")"));
        }

        private string GetWordSQL(string _sWord)
        {
            string sText = _sWord.Replace("\\", "\\\\").Replace("'", "''");
            string sLike = sText.Replace("%", "\\%").Replace("_", "\\_");

            return string.Join(" OR ", m_fields.Where(f => f.Selected).Select(f => f.Operator == OperatorType.Text
                ? f.Column + " = '" + sText + "'"
                : f.Column + " LIKE '%" + sLike + "%'"));
        }
    }
}
