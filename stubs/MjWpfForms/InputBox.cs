// Stand-in for the maker's MjWpfForms library (not available): a one-line input dialog.
using System.Windows;
using System.Windows.Controls;

namespace MjWpfForms
{
    public static class InputBox
    {
        /// <summary>
        /// 입력한 문자열. 취소하면 ""
        /// </summary>
        public static string Show(Window _owner, string _sPrompt, string _sTitle, string _sDefault)
        {
            TextBox txtInput = new TextBox { Text = _sDefault, Margin = new Thickness(0, 5, 0, 5) };
            Button btnOk = new Button { Content = "확인", Width = 80, IsDefault = true, Margin = new Thickness(0, 0, 5, 0) };
            Button btnCancel = new Button { Content = "취소", Width = 80, IsCancel = true };

            StackPanel pnlButtons = new StackPanel { Orientation = Orientation.Horizontal, HorizontalAlignment = HorizontalAlignment.Right };
            pnlButtons.Children.Add(btnOk);
            pnlButtons.Children.Add(btnCancel);

            StackPanel pnlMain = new StackPanel { Margin = new Thickness(10) };
            pnlMain.Children.Add(new TextBlock { Text = _sPrompt });
            pnlMain.Children.Add(txtInput);
            pnlMain.Children.Add(pnlButtons);

            Window dlg = new Window
            {
                Title = _sTitle,
                Content = pnlMain,
                Owner = _owner,
                SizeToContent = SizeToContent.WidthAndHeight,
                ResizeMode = ResizeMode.NoResize,
                WindowStartupLocation = _owner == null ? WindowStartupLocation.CenterScreen : WindowStartupLocation.CenterOwner
            };
            btnOk.Click += (s, e) => dlg.DialogResult = true;
            dlg.Loaded += (s, e) => { txtInput.Focus(); txtInput.SelectAll(); };

            return dlg.ShowDialog() == true ? txtInput.Text : string.Empty;
        }
    }
}
