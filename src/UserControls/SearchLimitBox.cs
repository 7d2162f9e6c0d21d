/*
 * A check box and a count box that screens use to cap the number of search results. Setting loads
 * both values from config keys prefixed with the control's Name. GetIntValue returns the count,
 * whatever the check box state.
 */
using System.Windows;
using System.Windows.Controls;
using MjLib;

namespace VALSALIN.UserControls
{
    /// <summary>
    /// 검색 건수 제한 (체크하면 입력한 건수까지만 검색)
    /// </summary>
    public class SearchLimitBox : UserControl
    {
        private const int DEFAULT_COUNT = 1000;

        private readonly CheckBox m_chkLimit = new CheckBox { Content = "검색 제한", VerticalAlignment = VerticalAlignment.Center };
        private readonly TextBox m_txtCount = new TextBox { Width = 60, Margin = new Thickness(5, 0, 0, 0) };

        public SearchLimitBox()
        {
            StackPanel pnl = new StackPanel { Orientation = Orientation.Horizontal };
            pnl.Children.Add(m_chkLimit);
            pnl.Children.Add(m_txtCount);
            Content = pnl;
        }

        public bool IsChecked
        {
            get { return m_chkLimit.IsChecked == true; }
        }

        /// <summary>
        /// 저장된 제한 여부와 건수 읽기 (키: 컨트롤 Name)
        /// </summary>
        public void Setting(IConfigManager _cfg)
        {
            // A missing setting leaves the box checked. Only the exact text "True" counts as
            // checked.
            m_chkLimit.IsChecked = _cfg.GetValue(Name + "_IsChecked", bool.TrueString) == bool.TrueString;
            m_txtCount.Text = _cfg.GetValue(Name + "_Count", DEFAULT_COUNT.ToString());
        }

        /// <summary>
        /// 제한 건수 (잘못된 값이면 기본값)
        /// </summary>
        public int GetIntValue()
        {
            int iCount;
            // Empty, non-numeric, zero or negative text gives 1000. For example, "50" gives 50 and
            // "-5" gives 1000.
            return int.TryParse(m_txtCount.Text, out iCount) && iCount > 0 ? iCount : DEFAULT_COUNT;
        }
    }
}
