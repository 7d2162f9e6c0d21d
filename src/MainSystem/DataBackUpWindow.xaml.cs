/*
 * Dialog that dumps the whole program database into a chosen folder through GMod.BackupDatabase
 * and remembers that folder in the per-user config. The folder is saved only after a successful
 * backup. Setting DialogResult to true closes the dialog and tells the opener the backup
 * succeeded.
 */
using System;
using System.ComponentModel;
using System.IO;
using System.Windows;
using Microsoft.Win32;
using MjLib;
using MjWpfForms;

namespace VALSALIN.MainSystem
{
    /// <summary>
    /// 하드백업: 프로그램 DB 전체를 선택한 폴더에 저장
    /// </summary>
    public partial class DataBackUpWindow : Window
    {
        IConfigManager m_cfgForm;

        public DataBackUpWindow()
        {
            InitializeComponent();

            m_cfgForm = GMod.GetUserConfig(this.GetType().Name, 1);
        }

        private void Window_Loaded(object sender, RoutedEventArgs e)
        {
            if (!GMod.WindowLoadedCommon(this, m_cfgForm))
            {
                Close();
                return;
            }

            txtFolder.Text = m_cfgForm.GetValue("BackupFolder", "");
        }

        private void Window_Closing(object sender, CancelEventArgs e)
        {
            GMod.WindowClosingCommon(this, m_cfgForm);
        }

        private void btnFolder_Click(object sender, RoutedEventArgs e)
        {
            OpenFolderDialog dlg = new OpenFolderDialog { Title = "백업 폴더 선택" };
            // Only an existing folder is used as the dialog's starting point, so a stale saved
            // path is ignored.
            if (Directory.Exists(txtFolder.Text))
                dlg.InitialDirectory = txtFolder.Text;

            if (dlg.ShowDialog(this) == true)
                txtFolder.Text = dlg.FolderName;
        }

        private void btnBackup_Click(object sender, RoutedEventArgs e)
        {
            string sFolder = txtFolder.Text.Trim();
            if (sFolder == string.Empty)
            {
                MsgBox.ShowExclamation("백업할 폴더를 선택해 주세요.");
                return;
            }

            string sFile;
            try
            {
                // On failure the error is logged and shown, the dialog stays open, and the folder
                // is not saved.
                sFile = GMod.BackupDatabase(sFolder);
            }
            catch (Exception ex)
            {
                GMod.ExceptionCommon(ex, true, "백업 중 오류가 발생하였습니다.");
                return;
            }

            m_cfgForm.SetValue("BackupFolder", sFolder);
            MsgBox.ShowInformation("백업이 완료되었습니다.\n\n" + sFile);
            this.DialogResult = true;
        }
    }
}
