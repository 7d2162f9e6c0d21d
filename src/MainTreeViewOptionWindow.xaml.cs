/*
 * Lets the user choose which main-menu tree items to hide, and saves the choice as a
 * comma-separated list of item names under the "TreeViewMenu_HiddenItems" config key. On load, the
 * main tree is deep-copied into trvMenu and every item is made visible. The saved names are then
 * marked as hidden. In this window a hidden item is shown by a red Label in its header with Tag
 * "D", not by Visibility. Any mark change made after loading sets trvMenu.Tag to "Y". IsChanged
 * reads that flag for the save and close prompts, and SaveSettings clears it.
 */
using MjLib;
using MjWpfControls;
using MjWpfForms;
using System.ComponentModel;
using System.IO;
using System.Linq;
using System.Text;
using System.Windows;
using System.Windows.Input;
using System.Windows.Markup;
using System.Windows.Media;
using System.Xml;
using VALSALIN.BaseClasses;
using VALSALIN.Modules;
using VALSALIN.Properties;
using GroupBox = System.Windows.Controls.GroupBox;
using TextBox = System.Windows.Controls.TextBox;
using System.Windows.Controls;

namespace VALSALIN
{
    public partial class MainTreeViewOptionWindow : Window
    {
        #region [s] Custom

        /// <summary>
        /// Kept alongside m_cfgForm. The shown code never reads it after construction.
        /// </summary>
        OptionWindowHelper m_helper;
        IConfigManager m_cfgForm;
        /// <summary>
        /// The tree of the main window. It is only read from, through a serialized copy, so edits
        /// here never touch it.
        /// </summary>
        TreeView m_mainTreeView;

        public MainTreeViewOptionWindow(IConfigManager _cfgForm, TreeView _trView)
        {
            InitializeComponent();

            m_helper = new OptionWindowHelper(_cfgForm);
            m_cfgForm = _cfgForm;
            m_mainTreeView = _trView;
        }

        #endregion [e] Custom

        #region ▒▒▒▒▒ Event Handler ▒▒▒▒▒

        /// <summary>
        /// 창이 로드될 때 발생
        /// </summary>
        private void Window_Loaded(object sender, RoutedEventArgs e)
        {
            // If the shared load step fails, the window closes before any controls are built.
            if (!GMod.WindowLoadedCommon(this, m_cfgForm))
            {
                Close();
                return;
            }

            InitControls();
            // Set only after LoadSettings, so the hidden marks restored from config do not set the
            // change flag.
            m_isFinishedLoading = true;
        }

        /// <summary>
        /// 창이 닫힐 때 발생
        /// </summary>
        private void Window_Closing(object sender, CancelEventArgs e)
        {
            // A successful save sets DialogResult to true, which skips the prompt. Otherwise the
            // window asks only when there are changes, and a No answer keeps it open.
            if ((this.DialogResult != true) && this.IsChanged()
                && (MsgBox.ShowYesNo(this, Properties.Resources.MSG_NOT_SAVED_CLOSE) == MessageBoxResult.No))
            {
                e.Cancel = true;
                return;
            }

            GMod.WindowClosingCommon(this, m_cfgForm);
        }

        /// <summary>
        /// Window의 KeyDown
        /// </summary>
        private void Window_PreviewKeyDown(object sender, KeyEventArgs e)
        {
            // Uses the preview (tunnelling) event so these keys act before the focused control
            // handles them. Each shortcut fires only when no modifier is held.
            switch (e.Key)
            {
                case Key.F2:
                    if (e.KeyboardDevice.Modifiers == ModifierKeys.None)
                    {
                        ControlsUtil.PerformClick(this.btnSave);
                        e.Handled = true;
                    }
                    break;

                case Key.F4:
                    if (e.KeyboardDevice.Modifiers == ModifierKeys.None)
                    {
                        ControlsUtil.PerformClick(this.btnHideMenu);
                        e.Handled = true;
                    }
                    break;

                case Key.F5:
                    if (e.KeyboardDevice.Modifiers == ModifierKeys.None)
                    {
                        ControlsUtil.PerformClick(this.btnUseMenu);
                        e.Handled = true;
                    }
                    break;
            }
        }


        /// <summary>
        /// 저장버튼 클릭시
        /// </summary>
        private void btnSave_Click(object sender, RoutedEventArgs e)
        {
            // Without a change flag, nothing is written to config.
            if (!IsChanged())
            {
                MsgBox.ShowInformation("수정된 내용이 없습니다.");
                return;
            }

            if (!SaveSettings())
                return;

            FloatMsg.Show(Properties.Resources.MSG_SAVE_SUCC, this.Owner, false, 1000);
            // Setting DialogResult to true also lets Window_Closing pass without the
            // unsaved-changes prompt.
            this.DialogResult = true;
        }

        #endregion ▒▒▒▒▒ Event Handler ▒▒▒▒▒

        #region ▒▒▒▒▒ Private Methods ▒▒▒▒▒

        /// <summary>
        /// Control 초기화
        /// </summary>
        /// <returns></returns>
        bool m_isFinishedLoading = false;
        /// <summary>
        /// Order matters: the copied tree must exist before LoadSettings can look up saved names in
        /// it. Always returns true.
        /// </summary>
        private bool InitControls()
        {
            // Main트리뷰 초기화
            LoadTreeView();

            // 설정 Load
            LoadSettings();

            return true;
        }

        #region Control 초기화 보조
        void LoadTreeView()
        {
            // TreeView를 XAML로 복사한 후 로드 
            // 원본에 영향을 미치지 않기 위해
            CopyTreeView(this.m_mainTreeView, this.trvMenu);

            // 현재 숨겨진 항목 Visible 표시
            ShowAllHiddenTreeViewItem(this.trvMenu.Items);
        }

        /// <summary>
        /// Every top-level item except the one tagged "mnuRemote" is copied. If a copy fails, the
        /// items added so far remain and the rest are skipped.
        /// </summary>
        void CopyTreeView(TreeView _tv1, TreeView _tv2)
        {
            foreach (TreeViewItem tvitem in _tv1.Items)
            {
                if (tvitem.Tag.ToString() == "mnuRemote") continue; // 원격지원은 제외
                TreeViewItem copiedTvItem = CreateTreeViewItemWithChildren(tvitem);
                if (null == copiedTvItem)
                {
                    MsgBox.ShowExclamation("트리뷰 복사중 오류발생!");
                    return;
                }
                _tv2.Items.Add(copiedTvItem);
            }
        }

        /// <summary>
        /// A round trip through XamlWriter and XamlReader builds a new item with all its children,
        /// so the option tree shares no objects with the main tree. Item names come across too,
        /// which LoadSettings and GetTreeViewHiddenSettings depend on.
        /// </summary>
        TreeViewItem CreateTreeViewItemWithChildren(TreeViewItem _tvtem)
        {
            string xaml = XamlWriter.Save(_tvtem);
            StringReader stringReader = new StringReader(xaml);
            XmlReader xmlReader = XmlReader.Create(stringReader);
            TreeViewItem newTvItem = (TreeViewItem)XamlReader.Load(xmlReader);
            return newTvItem;
        }

        /// <summary>
        /// Items the main tree has collapsed would otherwise stay invisible here and could not be
        /// selected or un-hidden.
        /// </summary>
        void ShowAllHiddenTreeViewItem(ItemCollection _items)
        {
            foreach (TreeViewItem item in _items)
            {
                if (item.Visibility != Visibility.Visible)
                {
                    item.Visibility = Visibility.Visible;
                }

                if (item.HasItems)
                {
                    ShowAllHiddenTreeViewItem(item.Items);
                }
            }
        }

        /// <summary>
        /// Works only when the header is a StackPanel holding a Label; other items are silently
        /// left unmarked. If the item is already in the requested state, nothing changes and the
        /// change flag is not set.
        /// </summary>
        void SetTreeViewItemHidden(TreeViewItem _item, bool _isHidden)
        {
            Label _lbl = GetLabelInTreeViewItem(_item);
            if (_lbl == null) return;

            // 현재 값 구하기
            bool isRemovedItem = IsRemovedItem(_lbl);
            if (_isHidden == isRemovedItem)
                return;

            // 설정하기
            if (_isHidden)
            {
                _lbl.Foreground = Brushes.Red;
                _lbl.Tag = "D";
            }
            else
            {
                // ClearValue, not an explicit brush, so the label goes back to its styled or
                // inherited foreground.
                _lbl.ClearValue(Label.ForegroundProperty);
                _lbl.Tag = null;
            }

            // Before loading finishes, marks come from saved config and do not count as edits.
            if (m_isFinishedLoading) trvMenu.Tag = "Y";
        }
        Label GetLabelInTreeViewItem(TreeViewItem _item)
        {
            var stkPanel = _item.Header as StackPanel;
            if (stkPanel == null) return null;
            // Only the first Label in the header carries the hidden mark.
            var lbl = stkPanel.Children.OfType<Label>().FirstOrDefault();
            return lbl;
        }

        /// <summary>
        /// 선택한 메뉴숨기기 버튼 클릭
        /// </summary>
        private void btnHideMenu_Click(object sender, RoutedEventArgs e)
        {
            var selectedItem = this.trvMenu.SelectedItem as TreeViewItem;
            if (selectedItem == null)
            {
                MsgBox.ShowInformation("먼저 숨길 메뉴를 선택해 주세요.", "메뉴 숨김");
                return;
            }

            // (1) 선택 항목 숨김
            SetTreeViewItemHidden(selectedItem, true);

            // (2) 선택 항목의 하위 항목도 다 숨김
            if (selectedItem.HasItems)
            {
                SetAllTreeViewItemsHidden(selectedItem.Items, true);
            }

            // (3) 선택한 하위메뉴의 모든 형제항목들의 숨김상태가 숨김일 경우 상위메뉴도 숨김
            var item = selectedItem;
            // Walks up through the ancestors. Example: parent A has children B and C, and C is
            // already hidden. Hiding B leaves no visible sibling, so A is hidden, and the check
            // repeats with A's siblings under A's parent.
            while (item.Parent is TreeViewItem)
            {
                var parentItem = (TreeViewItem)item.Parent;
                bool isPartAny = false;
                foreach (var childItem in parentItem.Items)
                {
                    var childMenuItem = childItem as TreeViewItem;
                    if (childMenuItem == null) continue;
                    if (childMenuItem == item) continue;    // 자기 자신은 제낌

                    // An item without a Label is never reported as removed, so it counts as
                    // visible and stops the climb.
                    if (!IsRemovedItem(childMenuItem))
                    {
                        isPartAny = true;
                        break;
                    }
                }

                // 전체 숨김 상태가 아니면 끝
                if (isPartAny)
                    break;

                SetTreeViewItemHidden(parentItem, true);
                item = parentItem;

            }
        }

        /// <summary>
        /// 선택한 메뉴사용하기 버튼 클릭
        /// </summary>
        private void btnUseMenu_Click(object sender, RoutedEventArgs e)
        {
            var selectedItem = this.trvMenu.SelectedItem as TreeViewItem;
            if (selectedItem == null)
            {
                MsgBox.ShowInformation("먼저 사용 할 메뉴를 선택해 주세요.", "메뉴 사용");
                return;
            }

            // (1) 선택 항목 표시
            SetTreeViewItemHidden(selectedItem, false);

            // (2) 선택 항목의 하위 항목도 다 표시
            if (selectedItem.HasItems)
            {
                SetAllTreeViewItemsHidden(selectedItem.Items, false);
            }

            // (3) 상위 항목도 다 표시
            TreeViewItem item = selectedItem;
            // Every ancestor is un-hidden, so a shown item never sits under a hidden parent.
            while (item.Parent is TreeViewItem)
            {
                item = (TreeViewItem)item.Parent;
                SetTreeViewItemHidden(item, false);
            }
        }

        /// <summary>
        /// 전체 숨기기 버튼 클릭
        /// </summary>
        private void btnHideAllMenu_Click(object sender, RoutedEventArgs e)
        {
            if (MsgBox.ShowYesNo("정말 전체 메뉴를 숨길까요?", "전체 숨김") == MessageBoxResult.No)
            {
                return;
            }

            // 전체 숨김 상태로 바꿔줌
            SetAllTreeViewItemsHidden(this.trvMenu.Items, true);

        }

        /// <summary>
        /// 전체 사용하기 버튼 클릭
        /// </summary>
        private void btnUseAllMenu_Click(object sender, RoutedEventArgs e)
        {
            if (MsgBox.ShowYesNo("정말 전체 메뉴를 사용까요?", "전체 사용") == MessageBoxResult.No)
            {
                return;
            }

            SetAllTreeViewItemsHidden(this.trvMenu.Items, false);

        }

        #region 메뉴숨김 관련
        /// <summary>
        /// 모든(하위포함) TreeViewItem을 숨김모드나 보기모드로 설정
        /// </summary>
        void SetAllTreeViewItemsHidden(ItemCollection _parentItems, bool _isHidden)
        {
            // Every entry must be a TreeViewItem, or the cast fails.
            foreach (var arg in _parentItems)
            {
                var item = (TreeViewItem)arg;

                SetTreeViewItemHidden(item, _isHidden);
                if (item.HasItems)
                {
                    // 재귀호출
                    SetAllTreeViewItemsHidden(item.Items, _isHidden);
                }

            }
        }

        /// <summary>
        /// 모든(하위포함) 숨겨진 TreeViewItem의 컨트롤이름을 가져오기
        /// </summary>
        void GetTreeViewHiddenSettings(ItemCollection _parentItems, StringBuilder _sb)
        {
            // Items whose Visibility is not Visible are skipped together with their whole subtree.
            // Children of a marked item are still visited, so hiding parent mnuA with child mnuA1
            // gives "mnuA,mnuA1".
            foreach (TreeViewItem item in _parentItems)
            {
                if (item.Visibility == Visibility.Visible)
                {
                    if (IsRemovedItem(item))
                    {
                        // The comma goes only between names, never before the first one.
                        if (_sb.Length > 0)
                            _sb.Append(",");
                        _sb.Append(item.Name);
                    }

                    if (item.HasItems)
                    {
                        GetTreeViewHiddenSettings(item.Items, _sb);
                    }
                }

            }
        }

        bool IsRemovedItem(TreeViewItem _item)
        {
            Label lbl = GetLabelInTreeViewItem(_item);
            if (lbl == null)
                return false;

            // Same test as the Label overload below. An item without a header Label counts as not
            // removed.
            return lbl.Tag != null && lbl.Tag.ToString() == "D";
        }

        bool IsRemovedItem(Label _lbl)
        {
            if (_lbl == null)
                return false;

            return _lbl.Tag != null && _lbl.Tag.ToString() == "D";
        }
        #endregion 메뉴숨김 관련
        #endregion Control 초기화 보조

        /// <summary>
        /// 설정 Load
        /// </summary>
        void LoadSettings()
        {
            // 저장된 숨김 메뉴 표시 (m_isFinishedLoading 이 false 라 변경으로 치지 않음)
            string hiddenItems = m_cfgForm.GetValue("TreeViewMenu_HiddenItems", "");
            // An empty or missing setting gives no names. Saved names that no longer match an item
            // in trvMenu are ignored.
            foreach (string name in hiddenItems.Split(',', System.StringSplitOptions.RemoveEmptyEntries))
            {
                // FindLogicalNode matches by Name, the same value GetTreeViewHiddenSettings
                // writes.
                TreeViewItem item = LogicalTreeHelper.FindLogicalNode(this.trvMenu, name) as TreeViewItem;
                if (item != null)
                    SetTreeViewItemHidden(item, true);
            }
        }

        /// <summary>
        /// 현재값이 저장되었던 값과 비교해서 변경여부 반환
        /// return true if IsChanged
        /// </summary>
        private bool IsChanged()
        {
            // Only the dirty flag is checked, so hiding and then re-showing the same item still
            // counts as a change.
            if (trvMenu.Tag != null && trvMenu.Tag.ToString() == "Y")
            {
                return true;
            }

            return false;
        }

        /// <summary>
        /// Validation
        /// </summary>
        private bool IsValid()
        {
            // There are no checks, so saving is never blocked here.
            return true;
        }

        /// <summary>
        /// 설정 저장
        /// </summary>
        private bool SaveSettings()
        {
            if (!IsValid())
            {
                return false;
            }

            StringBuilder sb = new StringBuilder();
            // Every marked item is collected in tree order, parents before their children.
            GetTreeViewHiddenSettings(this.trvMenu.Items, sb);
            string hiddenItems = sb.ToString();
            m_cfgForm.SetValue("TreeViewMenu_HiddenItems", hiddenItems);

            // Clearing the flag means a later close does not prompt, and a second save reports no
            // changes.
            trvMenu.Tag = null;

            return true;
        }

        #endregion ▒▒▒▒▒ Private Methods ▒▒▒▒▒
    }
}
