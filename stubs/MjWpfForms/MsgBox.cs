// Stand-in for the maker's MjWpfForms library (not available): message boxes over WPF's MessageBox.
using System.Windows;

namespace MjWpfForms
{
    public static class MsgBox
    {
        public static MessageBoxResult ShowYesNo(Window _owner, string _sMsg)
        {
            return MessageBox.Show(_owner, _sMsg, "확인", MessageBoxButton.YesNo, MessageBoxImage.Question);
        }

        public static MessageBoxResult ShowYesNo(string _sMsg, string _sTitle)
        {
            return MessageBox.Show(_sMsg, _sTitle, MessageBoxButton.YesNo, MessageBoxImage.Question);
        }

        public static void ShowInformation(string _sMsg, string _sTitle = "알림")
        {
            MessageBox.Show(_sMsg, _sTitle, MessageBoxButton.OK, MessageBoxImage.Information);
        }

        public static void ShowExclamation(string _sMsg)
        {
            MessageBox.Show(_sMsg, "경고", MessageBoxButton.OK, MessageBoxImage.Exclamation);
        }
    }
}
