/*
 * Screen that moves selected customers from one branch database to another. The agency table in
 * the main DB lists the branches with their host and database name. Choosing a source branch loads
 * its visible customers into the grid. Run checks both branches' transfer tables, then hands each
 * selected customer to CustomersTransMutilThread one at a time, waiting for each to finish before
 * starting the next. Each worker gets this screen plus the source and target rows, and its m_bSucc
 * flag is counted into the final summary.
 */
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Controls;
using MjLib;
using MjLib.DB;
using MjWpfForms;
using VALSALIN.BaseClasses;

namespace VALSALIN.RecoveryForms
{
    /// <summary>
    /// 거래처 이관: 원본 지점의 거래처를 골라 대상 지점 DB 로 옮김
    /// </summary>
    public partial class CustomersTransManageUC : MdiChildCommon
    {
        IConfigManager m_cfgForm = null;

        public CustomersTransManageUC()
        {
            InitializeComponent();

            m_cfgForm = GMod.GetUserConfig(this.GetType().Name, 1);
        }

        #region ▒▒▒▒▒ Event Handler ▒▒▒▒▒

        private void Window_Loaded(object sender, RoutedEventArgs e)
        {
            if (LoadedCommon(m_cfgForm) == false)
            {
                Close();
                return;
            }

            // 탭을 옮길 때마다 Loaded 가 발생하므로 처음 한 번만 지점 목록을 읽음
            if (cmbAgencyS.ItemsSource == null)
            {
                // A query error shows its message and leaves both combos without a source. The
                // null check below then stays true, so the next Loaded tries again.
                DataTable dtAgency = GVar.Db.GetDataTable("SELECT agency_id, agency_name, agency_dbip, agency_dbname FROM agency ORDER BY agency_id", true, false);
                if (dtAgency != null)
                {
                    cmbAgencyS.ItemsSource = dtAgency.DefaultView;
                    // The target combo gets its own DataView over the same table. Its current item
                    // and sorting are therefore independent of the source combo's DefaultView.
                    cmbAgencyE.ItemsSource = new DataView(dtAgency);
                }
            }
        }

        private void Window_Closing(object sender, DevExpress.Xpf.Docking.Base.ItemCancelEventArgs e)
        {
            ClosingCommon(m_cfgForm);
        }

        private void cmbAgencyS_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            LoadCustomers();
        }

        private void btnClose_Click(object sender, RoutedEventArgs e)
        {
            Close();
        }

        /// <summary>
        /// 이관 실행: 이관 테이블 점검 후 선택한 거래처를 한 건씩 백그라운드에서 이관
        /// </summary>
        private async void btnRun_Click(object sender, RoutedEventArgs e)
        {
            DataRow rowS = GetSelectedAgency(cmbAgencyS);
            DataRow rowE = GetSelectedAgency(cmbAgencyE);
            // These are the customers-table rows that LoadCustomers put in the grid, taken from
            // the current selection.
            List<DataRow> custRows = grdCust.SelectedItems.Cast<DataRowView>().Select(v => v.Row).ToList();

            if (rowS == null || rowE == null)
            {
                MsgBox.ShowExclamation("이관 원본 지점과 대상 지점을 선택해 주세요.");
                return;
            }
            // Ids are compared as text, so the check does not depend on the column type of
            // agency_id.
            if (rowS["agency_id"].ToString() == rowE["agency_id"].ToString())
            {
                MsgBox.ShowExclamation("이관 원본 지점과 대상 지점이 같습니다.");
                return;
            }
            if (custRows.Count == 0)
            {
                MsgBox.ShowExclamation("이관할 거래처를 선택해 주세요.");
                return;
            }

            // 대상 지점에 이관 테이블을 만들고, 원본 지점의 기존 이관자료(*_trans)도 읽을 수 있게 함
            if (!CustomersTransTableValid.TableValid(rowE) || !CustomersTransTableValid.TableValid(rowS))
            {
                // This is reached when either check fails. The target is checked first, and the
                // source is not checked at all if the target fails.
                MsgBox.ShowExclamation("지점 DB 에 연결할 수 없습니다.");
                return;
            }

            // Run stays disabled while the loop awaits, so a second click cannot start an
            // overlapping transfer.
            btnRun.IsEnabled = false;
            txtLog.Clear();

            int iSucc = 0;
            int iFail = 0;
            for (int i = 0; i < custRows.Count; i++)
            {
                // Each customer gets its own event and worker, and the pool runs the callback with
                // the index as state. Awaiting a Task that blocks on the event keeps the UI thread
                // responsive. Customers are still processed strictly one after another.
                ManualResetEvent doneEvent = new ManualResetEvent(false);
                CustomersTransMutilThread t = new CustomersTransMutilThread(doneEvent, custRows[i], rowS, rowE, this);
                ThreadPool.QueueUserWorkItem(t.ThreadPoolCallback, i);

                await Task.Run(() => doneEvent.WaitOne());

                // Each customer counts exactly once. For example, 5 selected with 1 failing gives
                // "성공 : 4건, 실패 : 1건".
                if (t.m_bSucc)
                    iSucc++;
                else
                    iFail++;
            }

            string sMsg = "거래처 이관 완료 - 성공 : " + iSucc.ToString() + "건, 실패 : " + iFail.ToString() + "건";
            OutPutMsg(sMsg, "");

            btnRun.IsEnabled = true;

            MsgBox.ShowInformation(sMsg);
            // The grid is reloaded from the source branch to show the result. LoadCustomers clears
            // the grid first, so the earlier selection is lost.
            LoadCustomers();
        }

        #endregion ▒▒▒▒▒ Event Handler ▒▒▒▒▒

        #region ▒▒▒▒▒ Public Methods ▒▒▒▒▒

        /// <summary>
        /// 진행 메세지 (오류가 있으면 오류 내용도) 표시
        /// </summary>
        public void OutPutMsg(string _sMsg, string _sErrMsg)
        {
            // An empty error adds nothing. Otherwise, for example, ("A01", "timeout") appends "A01
            // [오류 : timeout]".
            txtLog.AppendText(_sMsg + (_sErrMsg == string.Empty ? "" : " [오류 : " + _sErrMsg + "]") + "\n");
            txtLog.ScrollToEnd();
        }

        /// <summary>
        /// 진행바: _bInit 이면 0 / _iCnt 로 시작, 아니면 한 단계 진행
        /// </summary>
        public void OutProgress(bool _bInit, int _iCnt)
        {
            if (_bInit)
            {
                // Initializing sets Maximum to _iCnt and resets Value. For example, after _iCnt 4,
                // four step calls fill the bar.
                pgbTrans.Maximum = _iCnt;
                pgbTrans.Value = 0;
            }
            else
            {
                pgbTrans.Value++;
            }
        }

        #endregion ▒▒▒▒▒ Public Methods ▒▒▒▒▒

        #region ▒▒▒▒▒ Private Methods ▒▒▒▒▒

        DataRow GetSelectedAgency(ComboBox _cmb)
        {
            DataRowView view = _cmb.SelectedItem as DataRowView;
            // No selection, or an item that is not a DataRowView, gives null.
            return view == null ? null : view.Row;
        }

        /// <summary>
        /// 원본 지점의 거래처 목록 (숨김 거래처 제외). 로그인은 CustomersTransMutilThread 와 같음
        /// </summary>
        void LoadCustomers()
        {
            // The grid is cleared first, so a failed connection or query leaves it empty instead
            // of showing the previous branch's customers.
            grdCust.ItemsSource = null;

            DataRow rowS = GetSelectedAgency(cmbAgencyS);
            if (rowS == null)
                return;

            Database db = new DbMySQL();
            // The branch user is its agency_id followed by "_sg", and the password is decrypted
            // with GVar.CRYPT_KEY. In the options, default command timeout=0 means commands never
            // time out, and allow user variables lets SQL use @ variables.
            string sDB_Pass = Crypto.DecryptAES128("<ENCRYPTED_DB_PASSWORD>", GVar.CRYPT_KEY);
            if (!db.OpenDB(rowS["agency_dbip"].ToString(), rowS["agency_dbname"].ToString(), rowS["agency_id"].ToString() + "_sg",
                           sDB_Pass, ";allow user variables=true;CharSet=utf8;default command timeout=0;"))
            {
                MsgBox.ShowExclamation("[" + rowS["agency_name"].ToString() + "] 지점 DB 에 연결할 수 없습니다.");
                return;
            }

            // Only rows with hidden = 0 are read, sorted by code1. The connection is closed right
            // after the read, since the DataTable already holds the rows.
            DataTable dtCust = db.GetDataTable("SELECT code, code1, comp_name, ceo_name FROM customers WHERE hidden = 0 ORDER BY code1", true, false);
            db.CloseDB(true);

            if (dtCust != null)
                grdCust.ItemsSource = dtCust.DefaultView;
        }

        #endregion ▒▒▒▒▒ Private Methods ▒▒▒▒▒
    }
}
