/*
 * Main shell: a menu tree on the left opens screens as tabs, and closing the window goes through a
 * backup/exit dialog. Hidden menu items are stored in the user config as a comma-separated list of
 * item names. That list is reapplied on load and again whenever the menu setting dialog returns
 * true. Each screen type opens at most once; double-clicking it again selects its existing tab.
 */
using System.ComponentModel;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using MjLib;
using VALSALIN.MainSystem;
using VALSALIN.RecoveryForms;

namespace VALSALIN
{
    /// <summary>
    /// 메인 창: 왼쪽 메뉴, 오른쪽 탭에 화면(MDI 자식)
    /// </summary>
    public partial class MainWindow : Window
    {
        IConfigManager m_cfgForm;

        public MainWindow()
        {
            InitializeComponent();

            m_cfgForm = GMod.GetUserConfig(this.GetType().Name, 1);
        }

        #region ▒▒▒▒▒ Event Handler ▒▒▒▒▒

        private void Window_Loaded(object sender, RoutedEventArgs e)
        {
            // The login check result is ignored here; only the window size is restored.
            GMod.WindowLoadedCommon(this, m_cfgForm);
            ApplyHiddenMenu();
        }

        /// <summary>
        /// 종료 창에서 종료나 하드백업을 마친 경우만 닫음
        /// </summary>
        private void Window_Closing(object sender, CancelEventArgs e)
        {
            MsgBackupWindow wnd = new MsgBackupWindow() { Owner = this };
            // The handler is subscribed before ShowDialog so that the dialog can close the open
            // screens while it is running.
            wnd.CloseAllWindows += CloseAllMdiChildren;
            wnd.ShowDialog();

            // Any other button cancels the close. The window size is saved only when the window
            // really closes.
            if (wnd.m_SelectedButton != RetunBackupType.EXIT && wnd.m_SelectedButton != RetunBackupType.HARDBACKUP)
            {
                e.Cancel = true;
                return;
            }

            GMod.WindowClosingCommon(this, m_cfgForm);
        }

        private void trvMenu_MouseDoubleClick(object sender, MouseButtonEventArgs e)
        {
            TreeViewItem item = trvMenu.SelectedItem as TreeViewItem;
            if (item == null)
                return;

            // Each case matches the Name of the TreeViewItem. An item with no case here does
            // nothing on double-click.
            switch (item.Name)
            {
                case "mnuBoard":
                    OpenMdiChild<BoardManageUC>(item);
                    break;
                case "mnuCustomersTrans":
                    OpenMdiChild<CustomersTransManageUC>(item);
                    break;
                case "mnuMenuSetting":
                    // ApplyHiddenMenu rereads the config only when this dialog returns true.
                    MainTreeViewOptionWindow wnd = new MainTreeViewOptionWindow(m_cfgForm, trvMenu) { Owner = this };
                    if (wnd.ShowDialog() == true)
                        ApplyHiddenMenu();
                    break;
            }
        }

        #endregion ▒▒▒▒▒ Event Handler ▒▒▒▒▒

        #region ▒▒▒▒▒ Private Methods ▒▒▒▒▒

        /// <summary>
        /// 화면을 탭으로 열기. 이미 열린 화면은 그 탭을 앞으로
        /// </summary>
        void OpenMdiChild<T>(TreeViewItem _item) where T : MdiChildCommon, new()
        {
            // The lookup is by content type, which keeps each screen type to at most one tab.
            TabItem tab = tabMdi.Items.OfType<TabItem>().FirstOrDefault(t => t.Content is T);
            if (tab == null)
            {
                // The tab title is the first Label inside the menu item's StackPanel header. A
                // header of another type, or one without a Label, throws.
                Label lbl = ((StackPanel)_item.Header).Children.OfType<Label>().First();
                tab = new TabItem { Header = lbl.Content, Content = new T() };
                tabMdi.Items.Add(tab);
            }

            tabMdi.SelectedItem = tab;
        }

        /// <summary>
        /// 열린 화면 모두 닫기 (종료 창의 하드백업)
        /// </summary>
        void CloseAllMdiChildren()
        {
            // ToList takes a copy first, so the loop does not run over the live Items collection
            // while screens close. Every tab's Content is assumed to be an MdiChildCommon.
            foreach (TabItem tab in tabMdi.Items.OfType<TabItem>().ToList())
            {
                ((MdiChildCommon)tab.Content).Close();
            }
        }

        /// <summary>
        /// 메뉴 설정(TreeViewMenu_HiddenItems)에 저장된 메뉴는 숨기고 나머지는 표시
        /// </summary>
        void ApplyHiddenMenu()
        {
            // An empty setting splits into one empty string, which matches no named item, so every
            // item shows. Names must match exactly, because spaces are not trimmed.
            string[] hiddenItems = m_cfgForm.GetValue("TreeViewMenu_HiddenItems", "").Split(',');
            SetMenuVisibility(trvMenu.Items, hiddenItems);
        }

        void SetMenuVisibility(ItemCollection _items, string[] _hiddenItems)
        {
            // Recurses into each item's children. Every entry in the tree is cast to TreeViewItem.
            foreach (TreeViewItem item in _items)
            {
                item.Visibility = _hiddenItems.Contains(item.Name) ? Visibility.Collapsed : Visibility.Visible;
                SetMenuVisibility(item.Items, _hiddenItems);
            }
        }

        #endregion ▒▒▒▒▒ Private Methods ▒▒▒▒▒
    }
}
