/*
 * Hosts a web board page inside an MDI child panel, pointing an embedded browser at an address
 * built from the logged-in user's office code and today's date. The page loads when the panel
 * first renders, and again whenever Refresh is clicked or F5 is pressed. The per-form config
 * fetched in the constructor is shared by the common load and closing handlers, and the panel
 * closes itself if the common load fails.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using MjLib;
using VALSALIN.Modules;
using System.ComponentModel;
using FluentFTP;


namespace VALSALIN
{
    [DesignTimeVisible(false)]
    public partial class BoardManageUC : MdiChildCommon
    {
        IConfigManager m_cfgForm = null;
        string m_sUrl;

        public BoardManageUC()
        {
            InitializeComponent();

            // The config is fetched here, before Loaded fires, because both Window_Loaded and
            // Window_Closing pass it to the shared handlers.
            m_cfgForm = GMod.GetUserConfig(this.GetType().Name, 1);
        }

        private void Window_Loaded(object sender, RoutedEventArgs e)
        {
            if (LoadedCommon(m_cfgForm) == false)
            {
                // A failed common load closes the panel at once, and the return skips anything
                // after it.
                Close();
                return;
            }
        }

        private void Window_Closing(object sender, DevExpress.Xpf.Docking.Base.ItemCancelEventArgs e)
        {
            ClosingCommon(m_cfgForm);
        }

        private void Window_PreviewKeyDown(object sender, KeyEventArgs e)
        {

            switch (e.Key)
            {
                case Key.Escape:
                    // Only an unmodified key is handled, so combinations such as Shift+Escape pass
                    // through.
                    if (e.KeyboardDevice.Modifiers == ModifierKeys.None)
                    {
                        ControlsUtil.PerformClick(btnClose);
                        e.Handled = true;
                    }
                    break;
                case Key.F5:
                    if (e.KeyboardDevice.Modifiers == ModifierKeys.None)
                    {
                        ControlsUtil.PerformClick(btnRefresh);
                        e.Handled = true;
                    }
                    break;
            }

        }
        private void btnClose_Click(object sender, RoutedEventArgs e)
        {
            Close();
        }


        private void btnRefresh_Click(object sender, RoutedEventArgs e)
        {
            Refresh();
        }

        /// <summary>
        /// 새로고침
        /// </summary>
        private void Refresh()
        {
            // SetUri must run first because m_sUrl stays null until it is set, and new Uri(null)
            // throws.
            SetUri();
            webOpen.Navigate(new Uri(m_sUrl));
        }

        private void SetUri()
        {
            string sDay = string.Empty;
            // The "dd" format always gives two digits, so on the 7th the key gets "07" and changes
            // each day.
            sDay = DateTime.Today.ToString("dd");

            // An office code of exactly 1 picks the admin key, and any other value picks the user
            // key.
            if (GVar.LoginUser.OfficeCode == 1)
            {
                m_sUrl = "http://board.example/site/?sk_admin_login_" + sDay + "=Y";
            }
            else
            {
                m_sUrl = "http://board.example/site/?sk_user_login_" + sDay + "=Y";
            }
        }

        private void Window_ContentRendered(object sender, EventArgs e)
        {
            // The first navigation waits until the content has rendered.
            Refresh();
        }
    }
}
