// Stand-in for the maker's MjLib library (not available): control helpers that the screens call.
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;

namespace MjLib
{
    public static class ControlsUtil
    {
        /// <summary>
        /// 버튼 클릭과 같이 Click 이벤트를 발생 (사용 불가한 버튼은 무시)
        /// </summary>
        public static void PerformClick(Button _btn)
        {
            if (_btn == null || !_btn.IsEnabled)
                return;

            _btn.RaiseEvent(new RoutedEventArgs(ButtonBase.ClickEvent, _btn));
        }
    }
}
