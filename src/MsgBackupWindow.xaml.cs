/*
 * Asks how to end the session with backup in mind. Each clickable Border records a RetunBackupType
 * choice in m_SelectedButton for the caller to read after the window closes. The hard-backup
 * choice instead raises CloseAllWindows, hides this window and runs DataBackUpWindow modally,
 * showing itself again if that dialog is not confirmed. On load the layout is rearranged: column 1
 * and row 3 are collapsed, and the exit and cancel panels move to columns 3 and 2.
 */
namespace VALSALIN
{
    using VALSALIN.MainSystem;
    using System;
    using System.Windows;
    using System.Windows.Input;
    using System.Windows.Media.Imaging;

    using System.Windows.Controls;

    /// <summary>
    /// MsgBackupWindow.xaml에 대한 상호 작용 논리
    /// </summary>
    public partial class MsgBackupWindow : Window
    {
        #region << 델리게이트정의 >>
        public delegate void CLOSEALLWINDOWS();
        #endregion

        #region << 이벤트정의 >>
        /// <summary>
        /// Raised only on the hard-backup path, before the backup window opens.
        /// </summary>
        public event CLOSEALLWINDOWS CloseAllWindows;
        #endregion

        /// <summary>
        /// Stays CANCEL unless a button sets it, and closing with Escape or Return does not change
        /// it.
        /// </summary>
        public RetunBackupType m_SelectedButton = RetunBackupType.CANCEL;
        public MsgBackupWindow()
        {
            InitializeComponent();
            btnExit.Focus();

        }

        private void btn_Click(object sender, MouseButtonEventArgs e)
        {
            // The choice comes from the clicked Border's Name, so the names in the cases must
            // match the XAML. An unknown name just closes the window.
            string sBtn = (sender as Border).Name;
            switch (sBtn)
            {
                case "btnCancel":
                    m_SelectedButton = RetunBackupType.CANCEL;
                    break;
                case "btnServerBackup":
                    m_SelectedButton = RetunBackupType.SERVERBACKUP;
                    break;
                case "btnHardBackup":
                    m_SelectedButton = RetunBackupType.HARDBACKUP;
                    CloseAllWindows();
                    DataBackUpWindow d = new DataBackUpWindow() { Owner = this };
                    Hide();
                    d.ShowDialog();

                    // When the backup window is not confirmed, this window is shown modally again
                    // so another choice can be made.
                    if (d.DialogResult != true) ShowDialog();


                    // Returns without Close, because the window was hidden and possibly re-shown
                    // above.
                    return;
                case "btnExit":
                    m_SelectedButton = RetunBackupType.EXIT;
                    break;
            }
            this.Close();
        }

        private void Window_KeyDown(object sender, KeyEventArgs e)
        {
            // Both keys close the window and keep the current m_SelectedButton.
            if (e.Key == Key.Escape || e.Key == Key.Return)
                this.Close();
        }

        private void Window_Loaded(object sender, RoutedEventArgs e)
        {
            // Column 1 gets zero width, so its contents take no space and the other three columns
            // share the width equally.
            this.gridCol1.Width = new GridLength(0);
            this.gridCol2.Width = new GridLength(1, GridUnitType.Star);
            this.gridCol3.Width = new GridLength(1, GridUnitType.Star);
            this.gridCol4.Width = new GridLength(1, GridUnitType.Star);
            this.txtHard.Text = "백업";
            this.txtExit.HorizontalAlignment = HorizontalAlignment.Center;
            this.txtCancel.HorizontalAlignment = HorizontalAlignment.Center;

            this.txtExit.Margin = new Thickness(0, 0, 0, 0);
            this.txtCancel.Margin = new Thickness(0, 0, 0, 0);

            this.txtHard.FontSize = 16;
            this.txtExit.FontSize = 16;
            this.txtCancel.FontSize = 16;

            this.imgMain.Source = new BitmapImage(new Uri(@"/Images/종료_close.png", UriKind.Relative));
            this.imgMain.Margin = new Thickness(0, 0, 0, -60);

            this.txtHard.HorizontalAlignment = HorizontalAlignment.Center;

            Grid.SetColumn(this.pnlExit, 3);
            Grid.SetColumn(this.pnlCancel, 2);

            this.imgHard.Margin = new Thickness(25, 0, 0, 0);
            this.imgExit.Margin = new Thickness(25, 0, 0, 0);
            this.imgCancel.Margin = new Thickness(25, 0, 0, 0);

            this.txtExit.Margin = new Thickness(0, 0, 20, 0);
            this.txtCancel.Margin = new Thickness(0, 0, 20, 0);
            this.txtHard.Margin = new Thickness(0, 0, 20, 0);

            // Row 3 is collapsed and row 1 fixed at 175, and the window height of 270 matches this
            // shortened layout.
            this.gridRow1.Height = new GridLength(175);
            this.gridRow2.Height = new GridLength(1, GridUnitType.Star);
            this.gridRow3.Height = new GridLength(0);
            this.Height = 270;

        }
    }
}
