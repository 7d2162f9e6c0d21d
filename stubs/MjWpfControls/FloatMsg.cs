// Stand-in for the maker's MjWpfControls library (not available): a short message that floats over a window
// and goes away by itself.
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using System.Windows.Threading;

namespace MjWpfControls
{
    public static class FloatMsg
    {
        /// <summary>
        /// _iMilliseconds 동안 메세지 표시. _bModal 이면 닫힐 때까지 대기
        /// </summary>
        public static void Show(string _sMsg, Window _owner, bool _bModal, int _iMilliseconds)
        {
            Window wnd = new Window
            {
                Content = new Border
                {
                    Background = Brushes.LightYellow,
                    BorderBrush = Brushes.Gray,
                    BorderThickness = new Thickness(1),
                    Padding = new Thickness(20, 10, 20, 10),
                    Child = new TextBlock { Text = _sMsg, FontSize = 14 }
                },
                Owner = _owner,
                WindowStyle = WindowStyle.None,
                ResizeMode = ResizeMode.NoResize,
                SizeToContent = SizeToContent.WidthAndHeight,
                ShowInTaskbar = false,
                Topmost = _owner == null,
                WindowStartupLocation = _owner == null ? WindowStartupLocation.CenterScreen : WindowStartupLocation.CenterOwner
            };

            DispatcherTimer timer = new DispatcherTimer { Interval = TimeSpan.FromMilliseconds(_iMilliseconds) };
            timer.Tick += (s, e) => { timer.Stop(); wnd.Close(); };
            timer.Start();

            if (_bModal)
                wnd.ShowDialog();
            else
                wnd.Show();
        }
    }
}
