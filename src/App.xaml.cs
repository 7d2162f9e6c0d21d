/*
 * Starts the program: reads settings.xml next to the executable, opens the shared connection in
 * GVar.Db, loads the options, sets GVar.LoginUser from the login element, then shows the main
 * window. The order matters because MainWindow's constructor builds its per-user config path from
 * GVar.LoginUser.UserID.
 */
using System;
using System.IO;
using System.Windows;
using System.Xml.Linq;
using MjLib.DB;
using MjWpfForms;

namespace VALSALIN
{
    public partial class App : Application
    {
        /// <summary>
        /// 프로그램 시작: settings.xml 의 DB 연결, 옵션 읽기, 로그인 사용자, 메인 창
        /// </summary>
        private void Application_Startup(object sender, StartupEventArgs e)
        {
            // XElement.Load throws if settings.xml is missing or malformed. A missing db or login
            // element gives null and fails at the attribute reads, and a missing or non-numeric
            // office attribute makes the int conversion throw.
            XElement settings = XElement.Load(Path.Combine(AppContext.BaseDirectory, "settings.xml"));
            XElement db = settings.Element("db");
            XElement login = settings.Element("login");

            GVar.Db = new DbMySQL();
            if (!GVar.Db.OpenDB((string)db.Attribute("server"), (string)db.Attribute("name"), (string)db.Attribute("user"),
                                (string)db.Attribute("password"), ";CharSet=utf8;"))
            {
                MsgBox.ShowExclamation("데이터베이스에 연결할 수 없습니다.\n\nsettings.xml 의 DB 설정을 확인해 주세요.");
                Shutdown();
                return;
            }

            GVar.LoadOptions();

            // 로그인 화면 대신: settings.xml 의 사용자와 사업장코드로 로그인 (sign-in stand-in)
            GVar.LoginUser = new LoginUserInfo
            {
                UserID = (string)login.Attribute("user"),
                OfficeCode = (int)login.Attribute("office")
            };

            MainWindow = new MainWindow();
            MainWindow.Show();
        }
    }
}
