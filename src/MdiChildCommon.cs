using System;
using System.Collections.Generic;
using System.Globalization;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Threading;
using DevExpress.Xpf.Docking.Base;
using MjLib;

namespace VALSALIN
{
    /// <summary>
    /// 메인 창의 탭에 열리는 화면(MDI 자식)의 공통 부모
    /// </summary>
    public class MdiChildCommon : UserControl
    {
        #region << 이벤트정의 >>
        /// <summary>
        /// 화면이 처음 표시된 뒤 한 번 발생
        /// </summary>
        public event EventHandler ContentRendered;

        /// <summary>
        /// 화면을 닫기 전 발생 (Cancel 하면 닫지 않음)
        /// </summary>
        public event EventHandler<ItemCancelEventArgs> Closing;
        #endregion

        bool m_isRendered = false;

        public MdiChildCommon()
        {
            Loaded += MdiChildCommon_Loaded;
        }

        private void MdiChildCommon_Loaded(object sender, RoutedEventArgs e)
        {
            if (m_isRendered)
                return;

            m_isRendered = true;
            // 그려진 뒤에 발생시키고, 그 사이에 닫힌 화면은 제외
            Dispatcher.BeginInvoke(DispatcherPriority.ContextIdle, new Action(() =>
            {
                if (IsLoaded && ContentRendered != null)
                    ContentRendered(this, EventArgs.Empty);
            }));
        }

        /// <summary>
        /// 화면 로드 공통: 로그인 확인, 저장된 그리드 열 너비 복원
        /// </summary>
        protected bool LoadedCommon(IConfigManager _cfg)
        {
            if (GVar.LoginUser == null)
                return false;

            foreach (DataGrid grid in GetDataGrids(this))
            {
                for (int i = 0; i < grid.Columns.Count; i++)
                {
                    double dWidth;
                    if (double.TryParse(_cfg.GetValue(GetColumnKey(grid, i), ""), NumberStyles.Float, CultureInfo.InvariantCulture, out dWidth))
                        grid.Columns[i].Width = dWidth;
                }
            }

            return true;
        }

        /// <summary>
        /// 화면 닫기 공통: 그리드 열 너비 저장
        /// </summary>
        protected void ClosingCommon(IConfigManager _cfg)
        {
            foreach (DataGrid grid in GetDataGrids(this))
            {
                for (int i = 0; i < grid.Columns.Count; i++)
                    _cfg.SetValue(GetColumnKey(grid, i), grid.Columns[i].ActualWidth.ToString(CultureInfo.InvariantCulture));
            }
        }

        /// <summary>
        /// 화면 닫기: Closing 이 취소되지 않으면 탭에서 제거
        /// </summary>
        public void Close()
        {
            ItemCancelEventArgs e = new ItemCancelEventArgs();
            if (Closing != null)
                Closing(this, e);
            if (e.Cancel)
                return;

            TabItem tab = Parent as TabItem;
            TabControl tabControl = tab == null ? null : tab.Parent as TabControl;
            if (tabControl != null)
                tabControl.Items.Remove(tab);
        }

        static string GetColumnKey(DataGrid _grid, int _iColumn)
        {
            return _grid.Name + ".Column" + _iColumn.ToString(CultureInfo.InvariantCulture) + ".Width";
        }

        static IEnumerable<DataGrid> GetDataGrids(DependencyObject _parent)
        {
            foreach (object child in LogicalTreeHelper.GetChildren(_parent))
            {
                if (child is DataGrid)
                    yield return (DataGrid)child;
                else if (child is DependencyObject)
                    foreach (DataGrid grid in GetDataGrids((DependencyObject)child))
                        yield return grid;
            }
        }
    }
}
