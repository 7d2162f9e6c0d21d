/*
 * Shared helpers for windows and screens: per-user XML config files, restoring and saving window
 * size, a full database backup through MySqlBackup, and exception logging. The size helpers work
 * as a pair: WindowLoadedCommon reads the "TypeName.Width" and "TypeName.Height" keys that
 * WindowClosingCommon writes. Both use the invariant culture, so the saved numbers read back the
 * same under any regional setting.
 */
using System;
using System.Globalization;
using System.IO;
using System.Windows;
using MjLib;
using MjWpfForms;
using MySqlConnector;

namespace VALSALIN
{
    /// <summary>
    /// 프로그램 공통 함수
    /// </summary>
    public static class GMod
    {
        /// <summary>
        /// 로그인 사용자의 설정 (Config\사용자\id_번호.xml)
        /// </summary>
        public static IConfigManager GetUserConfig(string _sID, int _iConfigNo)
        {
            // GVar.LoginUser must be set first. For example, id "MainWindow" and number 1 for user
            // id U01 give Config\U01\MainWindow_1.xml under the program folder.
            string sPath = Path.Combine(AppContext.BaseDirectory, "Config", GVar.LoginUser.UserID,
                                        _sID + "_" + _iConfigNo.ToString(CultureInfo.InvariantCulture) + ".xml");
            return new ConfigManager(_sID, sPath);
        }

        /// <summary>
        /// 창 로드 공통: 로그인 확인, 저장된 창 크기 복원
        /// </summary>
        public static bool WindowLoadedCommon(Window _wnd, IConfigManager _cfg)
        {
            // With no logged-in user this returns false without touching the size.
            // DataBackUpWindow closes itself on false.
            if (GVar.LoginUser == null)
                return false;

            string sName = _wnd.GetType().Name;
            double dWidth, dHeight;

            // The size is applied only when both values parse. An empty or missing key leaves the
            // size set in XAML.
            if (double.TryParse(_cfg.GetValue(sName + ".Width", ""), NumberStyles.Float, CultureInfo.InvariantCulture, out dWidth)
                && double.TryParse(_cfg.GetValue(sName + ".Height", ""), NumberStyles.Float, CultureInfo.InvariantCulture, out dHeight))
            {
                _wnd.Width = dWidth;
                _wnd.Height = dHeight;
            }

            return true;
        }

        /// <summary>
        /// 창 닫기 공통: 창 크기 저장
        /// </summary>
        public static void WindowClosingCommon(Window _wnd, IConfigManager _cfg)
        {
            // Maximized or minimized windows are skipped, so the saved size is always a
            // normal-state size.
            if (_wnd.WindowState != WindowState.Normal)
                return;

            string sName = _wnd.GetType().Name;
            _cfg.SetValue(sName + ".Width", _wnd.ActualWidth.ToString(CultureInfo.InvariantCulture));
            _cfg.SetValue(sName + ".Height", _wnd.ActualHeight.ToString(CultureInfo.InvariantCulture));
        }

        /// <summary>
        /// 프로그램 DB 전체를 _sFolder 의 파일(DB명_일시.sql)로 백업하고 파일 경로를 반환
        /// </summary>
        public static string BackupDatabase(string _sFolder)
        {
            Directory.CreateDirectory(_sFolder);

            // A separate connection is opened from GVar.Db's connection string, so the export does
            // not run on the shared connection. The file name uses the database of that
            // connection.
            using (MySqlConnection conn = new MySqlConnection(GVar.Db.ConnectionString))
            using (MySqlCommand cmd = conn.CreateCommand())
            using (MySqlBackup mb = new MySqlBackup(cmd))
            {
                conn.Open();
                string sFile = Path.Combine(_sFolder, conn.Database + "_" + DateTime.Now.ToString("yyyyMMddHHmmss") + ".sql");
                mb.ExportToFile(sFile);
                return sFile;
            }
        }

        /// <summary>
        /// 예외 공통 처리: 로그 파일(Log\yyyyMMdd.log)에 기록하고 _bShowMsg 이면 메세지 표시
        /// </summary>
        public static void ExceptionCommon(Exception _ex, bool _bShowMsg, string _sMsg)
        {
            string sLogDir = Path.Combine(AppContext.BaseDirectory, "Log");
            Directory.CreateDirectory(sLogDir);
            // One log file per day, opened for appending. Each entry holds the time, the message
            // and the exception's full text, including the stack trace.
            File.AppendAllText(Path.Combine(sLogDir, DateTime.Today.ToString("yyyyMMdd") + ".log"),
                               DateTime.Now.ToString("HH:mm:ss") + " " + _sMsg + Environment.NewLine + _ex + Environment.NewLine);

            // An empty _sMsg shows only the exception message.
            if (_bShowMsg)
                MsgBox.ShowExclamation((_sMsg == string.Empty ? "" : _sMsg + "\n\n") + _ex.Message);
        }
    }
}
