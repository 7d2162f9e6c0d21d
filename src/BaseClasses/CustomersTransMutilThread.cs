/*
 * Moves one customer from a source agency's MySQL database to a target agency's database on a
 * thread-pool thread. It copies the customer row, its begin balances and its sales, receipt,
 * purchase and payment history. ThreadPoolCallback runs TransMain, stores the result in the
 * success flag and signals the caller's ManualResetEvent. TransMain opens both connections, runs
 * TransCust and closes them again. TransCust chains the step methods, each reading from the source
 * connection and writing to the target connection; they share the new customer's code and code1
 * and one transfer number for the run. Messages and progress reach the owning control through its
 * dispatcher.
 */
using MjLib;
using MjLib.DB;
using VALSALIN.Classes;
using VALSALIN.RecoveryForms;
using System;
using System.Data;
using System.Linq;
using System.Text;
using System.Threading;
using System.Windows;

namespace VALSALIN.BaseClasses
{
    /// <summary>
    /// One instance handles one customer. It holds the source customer row and the two agency rows,
    /// opens its own pair of connections, and reports back through m_bSucc and the done event. The
    /// result flag and both connection fields are per-run state, so each queued customer gets its
    /// own instance.
    /// </summary>
    public class CustomersTransMutilThread
    {
        /// <summary>
        /// The owning screen. RunPutMsg and RunProgress cast it to CustomersTransManageUC, so any
        /// other MdiChildCommon makes each post throw, which those methods catch and show in a
        /// message box.
        /// </summary>
        private MdiChildCommon _MainChild;

        /// <summary>
        /// Result of the TransMain run. Only ThreadPoolCallback writes it, just before the done
        /// event is set, so read m_bSucc only after waiting on that event.
        /// </summary>
        private bool _bSucc;
        public bool m_bSucc { get { return _bSucc; } }

        /// <summary>
        /// Supplied by the caller and set after TransMain returns, whether it succeeded or not, so
        /// a thread released by it finds m_bSucc already written.
        /// </summary>
        private ManualResetEvent _doneEvent;

        /// <summary>
        /// Source agency row; DB_Open_S reads agency_dbip, agency_id and agency_dbname from it.
        /// </summary>
        private DataRow m_nRow_Agency_S;
        /// <summary>
        /// Target agency row, read the same way by DB_Open_E.
        /// </summary>
        private DataRow m_nRow_Agency_E;
        /// <summary>
        /// Customer row from the caller. Only two columns are read: code, to fetch the full source
        /// customer and filter every source query, and comp_name, for messages.
        /// </summary>
        private DataRow m_nRow_Cust;

        /// <summary>
        /// Source connection, created by DB_Open_S. It is used for reads, plus the one update in
        /// CustSucc that hides the old customer.
        /// </summary>
        private Database m_db_S = null;
        /// <summary>
        /// Target connection, created by DB_Open_E. All inserts, all clean-up deletes and the final
        /// unhide go through it.
        /// </summary>
        private Database m_db_E = null;

        /// <summary>
        /// Only stores its arguments. No connection is opened until ThreadPoolCallback runs on the
        /// pool thread.
        /// </summary>
        public CustomersTransMutilThread(ManualResetEvent doneEvent, DataRow _nRow_Cust, DataRow _nRow_Agency_S, DataRow _nRow_Agency_E, MdiChildCommon MainChild)
        {
            this.m_nRow_Cust = _nRow_Cust;
            this.m_nRow_Agency_S = _nRow_Agency_S;
            this.m_nRow_Agency_E = _nRow_Agency_E;
            _MainChild = MainChild;
            _doneEvent = doneEvent;
        }

        /// <summary>
        /// Opens the source connection from the source agency row. The host comes from agency_dbip,
        /// the schema from agency_dbname, and the user name is agency_id plus the suffix _sg, so
        /// agency_id A01 logs in as A01_sg. Returns false when OpenDB fails, leaving m_db_S
        /// assigned but not open; TransMain then returns without calling DB_Close_S.
        /// </summary>
        private bool DB_Open_S()
        {
            string sDB_Pass = string.Empty;

            string sIp = this.m_nRow_Agency_S["agency_dbip"].ToString();
            string sDB_ID = this.m_nRow_Agency_S["agency_id"].ToString() + "_sg";
            string sDB_Name = this.m_nRow_Agency_S["agency_dbname"].ToString();

            // A new DbMySQL on each call, so connections are not shared between instances or their
            // threads.
            this.m_db_S = new DbMySQL();

            // The login password is kept as ciphertext and decrypted with the shared GVar key just
            // before OpenDB is called.
            sDB_Pass = "<ENCRYPTED_DB_PASSWORD>";
            sDB_Pass = Crypto.DecryptAES128(sDB_Pass, GVar.CRYPT_KEY);

            // The extra options enable MySQL user variables, select utf8 as the character set, and
            // set the default command timeout to 0. MySQL connection strings read a timeout of 0
            // as no limit, so long history copies are not cut off by a command timeout.
            if (!m_db_S.OpenDB(sIp, sDB_Name, sDB_ID, sDB_Pass, ";allow user variables=true;CharSet=utf8;default command timeout=0;"))
                return false;

            return true;
        }

        /// <summary>
        /// Closes the source connection. TransMain calls it on every path after the source opened.
        /// </summary>
        private void DB_Close_S()
        {
            m_db_S.CloseDB(true);
        }

        /// <summary>
        /// Mirror of DB_Open_S for the target agency row. The same _sg user suffix and option
        /// string apply, so a change to the login rule has to be made in both methods.
        /// </summary>
        private bool DB_Open_E()
        {
            string sDB_Pass = string.Empty;

            string sIp = this.m_nRow_Agency_E["agency_dbip"].ToString();
            string sDB_ID = this.m_nRow_Agency_E["agency_id"].ToString() + "_sg";
            string sDB_Name = this.m_nRow_Agency_E["agency_dbname"].ToString();

            this.m_db_E = new DbMySQL();

            sDB_Pass = "<ENCRYPTED_DB_PASSWORD>";
            sDB_Pass = Crypto.DecryptAES128(sDB_Pass, GVar.CRYPT_KEY);

            if (!m_db_E.OpenDB(sIp, sDB_Name, sDB_ID, sDB_Pass, ";allow user variables=true;CharSet=utf8;default command timeout=0;"))
                return false;

            return true;
        }

        /// <summary>
        /// Closes the target connection. TransMain calls it on every path after the target opened.
        /// </summary>
        private void DB_Close_E()
        {
            m_db_E.CloseDB(true);
        }

        /// <summary>
        /// Thread-pool entry point with the WaitCallback shape. threadContext must be a boxed int;
        /// any other object makes the cast throw before TransMain is reached.
        /// </summary>
        public void ThreadPoolCallback(Object threadContext)
        {
            int threadIndex = (int)threadContext;

            // The result is stored before Set, so a thread released by the event reads the final
            // value.
            this._bSucc = this.TransMain();

            _doneEvent.Set();
        }

        /// <summary>
        /// Runs one transfer with both connections held open for its whole length, and closes both
        /// whatever TransCust returns. A failure to open the source returns false at once, and no
        /// message is posted from this class.
        /// </summary>
        private bool TransMain()
        {
            // Progress is reset with the count 21 before any connection opens, so the bar restarts
            // even when opening fails. TransCust then advances it once per finished step.
            RunProgress(true,21);

            if (!DB_Open_S())
                return false;

            // The target is opened second, so on its failure only the source is open and only the
            // source is closed.
            if (!DB_Open_E())
            {
                DB_Close_S();
                return false;
            }

            // Every failure path inside TransCust has already posted its own message and removed
            // whatever target rows that path cleans up. This method closes both connections and
            // passes the false back.
            if (!TransCust())
            {
                DB_Close_S();
                DB_Close_E();
                return false;
            }

            DB_Close_S();
            DB_Close_E();

            return true;
        }

        /// <summary>
        /// Steps run in a fixed order: create the target customer, compute the closing balances
        /// from source data, write opening balances, create the accounting-partner row, copy the
        /// earlier *_trans history, archive the live sales, receipts, purchases and payments under
        /// a new transfer number, and finally swap visibility. The clean-up on failure grows with
        /// the step: before the opening balance only customers is removed, from it
        /// customer_begin_balance is removed as well, and from the history copy onward
        /// Del_CustTotal also removes account_cust.
        /// </summary>
        private bool TransCust()
        {
            string sSql = string.Empty;

            // After InsertCustomersTable, sCode holds the new target customers.code (the generated
            // id) and sCode1 the new code1. Every later step writes sCode as ccode, and the
            // clean-up methods delete by these two values.
            string sCode = string.Empty;
            string sCode1 = string.Empty;
            // 회계 필수 컬럼
            double dArrear = 0;
            // dArrear receives the buy-side closing balance and dRecvbl the sale-side one from
            // CurrentBalanceRepair. A side whose begin-balance lookup finds no row stays 0.
            double dRecvbl = 0;


            // Set by InsertCustBegin_Table to this run's transfer number and passed to every later
            // Insert step, so all rows archived in one run share it.
            int iTransNum = -1;

            DataTable dtTable = null;

            // Reads the full source customer row by code. A null table or an empty one ends the
            // run here, before anything exists in the target, so there is nothing to delete.
            sSql = this.GetSQL(EnumType.Customers, this.m_nRow_Cust["code"].ToString());
            dtTable = m_db_S.GetDataTable(sSql, true, false);
            if (dtTable == null)
            {
                this.RunPutMsg("거래처명 : [" + this.m_nRow_Cust["comp_name"]?.ToString() + "] 정보를 가져오지 못했습니다.", "거래처 정보 조회 실패");
                return false;
            }
            // An empty result is reported with the same message as a null one.
            if (dtTable.Rows.Count == 0)
            {
                this.RunPutMsg("거래처명 : [" + this.m_nRow_Cust["comp_name"]?.ToString() + "] 정보를 가져오지 못했습니다.", "거래처 정보 조회 실패");
                return false;
            }

            sSql = this.GetSQL(EnumType.Customers);
            m_db_E.GetDataTable(sSql, true, false);

            // Creates the hidden target customer and returns its codes. If the insert affects no
            // row nothing was written, so only a message is posted.
            if (!this.InsertCustomersTable(dtTable.Rows[0], out sCode, out sCode1))
            {
                this.RunPutMsg("거래처명 : [" + this.m_nRow_Cust["comp_name"]?.ToString() + "] 기초데이터 생성시 오류가 발생하였습니다.", "거래처 기초 데이터 이관 시 실패");
                return false;
            }

            this.RunPutMsg("거래처명 : [" + this.m_nRow_Cust["comp_name"]?.ToString() + "] 등록완료", "");
            this.RunProgress(false);

            this.RunPutMsg("거래처명 : [" + this.m_nRow_Cust["comp_name"]?.ToString() + "] 최종잔액 계산시작", "");
            // CurrentBalanceRepair only reads the source, so when it fails the only target row to
            // remove is the customer just created.
            if (!this.CurrentBalanceRepair(dtTable.Rows[0], out dArrear, out dRecvbl))
            {
                this.Del_Customers(sCode, sCode1);
                this.RunPutMsg("거래처명 : [" + this.m_nRow_Cust["comp_name"]?.ToString() + "] 최종잔액계산시 오류가 발생하였습니다.", "거래처 이관 시 최종잔액 계산 실패");
                return false;
            }
            this.RunPutMsg("거래처명 : [" + this.m_nRow_Cust["comp_name"]?.ToString() + "] 최종잔액 계산완료 - " +
                            " (최종미불금) : " + dArrear.ToString() +
                            " (최종미수금) : " + dRecvbl.ToString(), "");
            this.RunProgress(false);


            // Begin-balance insertion can fail after some month rows were written.
            // Del_Customer_begin_balance removes every row with this ccode, so any partial months
            // go as well.
            if (!this.InsertCustomerBeginBalanceTable(dArrear, dRecvbl, sCode))
            {
                this.Del_Customer_begin_balance(sCode, sCode1);
                this.Del_Customers(sCode, sCode1);
                this.RunPutMsg("거래처명 : [" + this.m_nRow_Cust["comp_name"]?.ToString() + "] 기초데이터 생성시 오류가 발생하였습니다.", "거래처 기초잔액 생성 실패");
                return false;
            }
            this.RunPutMsg("거래처명 : [" + this.m_nRow_Cust["comp_name"]?.ToString() + "] 기초잔액 등록완료", "");
            this.RunProgress(false);

            // When the account_cust insert fails, the begin-balance rows and the customer are
            // removed. Del_CustTotal is not needed yet, because the only account_cust insert for
            // this run has just failed.
            if (!this.InsertAccountCustomerTable(dtTable.Rows[0], sCode, sCode1))
            {
                this.Del_Customer_begin_balance(sCode,sCode1);
                this.Del_Customers(sCode, sCode1);
                this.RunPutMsg("거래처명 : [" + this.m_nRow_Cust["comp_name"]?.ToString() + "] 회계거래처 등록시 오류가 발생하였습니다.", "회계거래처 생성 실패");
                return false;
            }
            this.RunPutMsg("거래처명 : [" + this.m_nRow_Cust["comp_name"]?.ToString() + "] 회계거래처 등록완료", "");
            this.RunProgress(false);

            // The history copy steps start here. Each Copy method copies the source's existing
            // _trans rows for the old code into the target under the new code, keeping their
            // original transnum. They must run before InsertCustBegin_Table, because its new
            // transnum is computed from the copied customer_begin_balance_trans rows.
            if (!this.CopyCustBegin_Table(dtTable.Rows[0], sCode, sCode1))
            {
                this.Del_CustTotal(sCode, sCode1);
                this.RunPutMsg("거래처명 : [" + this.m_nRow_Cust["comp_name"]?.ToString() + "] 이관자료[거래처기초잔액] 점검시 오류가 발생하였습니다.", "기존[이관자료] 복사 중 오류로 인한 실패");
                return false;
            }
            this.RunPutMsg("거래처명 : [" + this.m_nRow_Cust["comp_name"]?.ToString() + "] 이관자료[거래처기초잔액] 점검 완료", "");
            this.RunProgress(false);

            // Sale master history. CopySale_D_Table and CopySale_D_Set_Table follow with the
            // matching detail and set rows.
            if (!this.CopySale_M_Table(dtTable.Rows[0], sCode, sCode1))
            {
                this.Del_CustTotal(sCode, sCode1);
                this.RunPutMsg("거래처명 : [" + this.m_nRow_Cust["comp_name"]?.ToString() + "] 이관자료(매출MAST) 점검시 오류가 발생하였습니다.", "기존[이관자료] 복사 중 오류로 인한 실패");
                return false;
            }
            this.RunPutMsg("거래처명 : [" + this.m_nRow_Cust["comp_name"]?.ToString() + "] 이관자료(매출MAST) 점검 완료", "");
            this.RunProgress(false);

            if (!this.CopySale_D_Table(dtTable.Rows[0], sCode, sCode1))
            {
                this.Del_CustTotal(sCode, sCode1);
                this.RunPutMsg("거래처명 : [" + this.m_nRow_Cust["comp_name"]?.ToString() + "] 이관자료(매출DET) 점검시 오류가 발생하였습니다.", "기존[이관자료] 복사 중 오류로 인한 실패");
                return false;
            }
            this.RunPutMsg("거래처명 : [" + this.m_nRow_Cust["comp_name"]?.ToString() + "] 이관자료(매출DET) 점검 완료", "");
            this.RunProgress(false);

            if (!this.CopySale_D_Set_Table(dtTable.Rows[0], sCode, sCode1))
            {
                this.Del_CustTotal(sCode, sCode1);
                this.RunPutMsg("거래처명 : [" + this.m_nRow_Cust["comp_name"]?.ToString() + "] 이관자료(매출세트내역) 점검시 오류가 발생하였습니다.", "기존[이관자료] 복사 중 오류로 인한 실패");
                return false;
            }
            this.RunPutMsg("거래처명 : [" + this.m_nRow_Cust["comp_name"]?.ToString() + "] 이관자료(매출세트내역) 점검 완료", "");
            this.RunProgress(false);

            // Receipt history sits between the sale and purchase groups. Each copy step reads the
            // source on its own, so their order among themselves only decides which message
            // appears on failure.
            if (!this.CopyReceive_Table(dtTable.Rows[0], sCode, sCode1))
            {
                this.Del_CustTotal(sCode, sCode1);
                this.RunPutMsg("거래처명 : [" + this.m_nRow_Cust["comp_name"]?.ToString() + "] 이관자료(입금내역) 점검시 오류가 발생하였습니다.", "기존[이관자료] 복사 중 오류로 인한 실패");
                return false;
            }
            this.RunPutMsg("거래처명 : [" + this.m_nRow_Cust["comp_name"]?.ToString() + "] 이관자료(입금내역) 점검 완료", "");
            this.RunProgress(false);

            if (!this.CopyBuy_M_Table(dtTable.Rows[0], sCode, sCode1))
            {
                this.Del_CustTotal(sCode, sCode1);
                this.RunPutMsg("거래처명 : [" + this.m_nRow_Cust["comp_name"]?.ToString() + "] 이관자료(매입MAST)  점검시 오류가 발생하였습니다.", "기존[이관자료] 복사 중 오류로 인한 실패");
                return false;
            }
            this.RunPutMsg("거래처명 : [" + this.m_nRow_Cust["comp_name"]?.ToString() + "] 이관자료(매입MAST)  점검 완료", "");
            this.RunProgress(false);

            if (!this.CopyBuy_D_Table(dtTable.Rows[0], sCode, sCode1))
            {
                this.Del_CustTotal(sCode, sCode1);
                this.RunPutMsg("거래처명 : [" + this.m_nRow_Cust["comp_name"]?.ToString() + "] 이관자료(매입DET)  점검시 오류가 발생하였습니다.", "기존[이관자료] 복사 중 오류로 인한 실패");
                return false;
            }
            this.RunPutMsg("거래처명 : [" + this.m_nRow_Cust["comp_name"]?.ToString() + "] 이관자료(매입DET)  점검 완료", "");
            this.RunProgress(false);

            if (!this.CopyBuy_D_Set_Table(dtTable.Rows[0], sCode, sCode1))
            {
                this.Del_CustTotal(sCode, sCode1);
                this.RunPutMsg("거래처명 : [" + this.m_nRow_Cust["comp_name"]?.ToString() + "] 이관자료(매입세트내역) 점검시 오류가 발생하였습니다.", "기존[이관자료] 복사 중 오류로 인한 실패");
                return false;
            }
            this.RunPutMsg("거래처명 : [" + this.m_nRow_Cust["comp_name"]?.ToString() + "] 이관자료(매입세트내역) 점검 완료", "");
            this.RunProgress(false);

            if (!this.CopyPayment_Table(dtTable.Rows[0], sCode, sCode1))
            {
                this.Del_CustTotal(sCode, sCode1);
                this.RunPutMsg("거래처명 : [" + this.m_nRow_Cust["comp_name"]?.ToString() + "] 이관자료(출금내역) 점검시 오류가 발생하였습니다.", "기존[이관자료] 복사 중 오류로 인한 실패");
                return false;
            }
            this.RunPutMsg("거래처명 : [" + this.m_nRow_Cust["comp_name"]?.ToString() + "] 이관자료(출금내역) 점검 완료", "");
            this.RunProgress(false);

            // Allocates the transfer number for this run and archives the source's live
            // customer_begin_balance rows under it. iTransNum is only valid after this returns
            // true.
            if (!this.InsertCustBegin_Table(dtTable.Rows[0], sCode, sCode1, out iTransNum))
            {
                this.Del_CustTotal(sCode, sCode1);
                this.RunPutMsg("거래처명 : [" + this.m_nRow_Cust["comp_name"]?.ToString() + "] 기초잔액 점검시 오류가 발생하였습니다.", "[이관전용자료] 기초잔액 등록시 실패");
                return false;
            }
            this.RunPutMsg("거래처명 : [" + this.m_nRow_Cust["comp_name"]?.ToString() + "] 기초잔액 점검 완료", "");
            this.RunProgress(false);

            // From here each Insert method copies the source's live rows for the old code into the
            // matching _trans table in the target, all under iTransNum. The tables are sale_m,
            // sale_d, sale_d_set, receive, buy_m, buy_d, buy_d_set and payment.
            if (!this.InsertSale_M_Table(dtTable.Rows[0], sCode, sCode1, iTransNum))
            {
                this.Del_CustTotal(sCode, sCode1);
                this.RunPutMsg("거래처명 : [" + this.m_nRow_Cust["comp_name"]?.ToString() + "] 매출자료(MAST) 점검시 오류가 발생하였습니다.", "[이관전용자료] 매출메인자료 등록시 실패");
                return false;
            }
            this.RunPutMsg("거래처명 : [" + this.m_nRow_Cust["comp_name"]?.ToString() + "] 매출자료(MAST) 점검 완료", "");
            this.RunProgress(false);

            if (!this.InsertSale_D_Table(dtTable.Rows[0], sCode, sCode1, iTransNum))
            {
                this.Del_CustTotal(sCode, sCode1);
                this.RunPutMsg("거래처명 : [" + this.m_nRow_Cust["comp_name"]?.ToString() + "] 매출자료(DET) 점검시 오류가 발생하였습니다.", "[이관전용자료] 매출상세자료 등록시 실패");
                return false;
            }
            this.RunPutMsg("거래처명 : [" + this.m_nRow_Cust["comp_name"]?.ToString() + "] 매출자료(DET) 점검 완료", "");
            this.RunProgress(false);

            if (!this.InsertSale_D_Set_Table(dtTable.Rows[0], sCode, sCode1, iTransNum))
            {
                this.Del_CustTotal(sCode, sCode1);
                this.RunPutMsg("거래처명 : [" + this.m_nRow_Cust["comp_name"]?.ToString() + "] 매출자료(세트내역) 점검시 오류가 발생하였습니다.", "[이관전용자료] 매출세트상품자료 등록시 실패");
                return false;
            }
            this.RunPutMsg("거래처명 : [" + this.m_nRow_Cust["comp_name"]?.ToString() + "] 매출자료(세트내역) 점검 완료", "");
            this.RunProgress(false);

            if (!this.InsertReceive_Table(dtTable.Rows[0], sCode, sCode1, iTransNum))
            {
                this.Del_CustTotal(sCode, sCode1);
                this.RunPutMsg("거래처명 : [" + this.m_nRow_Cust["comp_name"]?.ToString() + "] 입금자료 점검시 오류가 발생하였습니다.", "[이관전용자료] 입금자료 등록시 실패");
                return false;
            }
            this.RunPutMsg("거래처명 : [" + this.m_nRow_Cust["comp_name"]?.ToString() + "] 입금자료 점검 완료", "");
            this.RunProgress(false);

            if (!this.InsertBuy_M_Table(dtTable.Rows[0], sCode, sCode1, iTransNum))
            {
                this.Del_CustTotal(sCode, sCode1);
                this.RunPutMsg("거래처명 : [" + this.m_nRow_Cust["comp_name"]?.ToString() + "] 매입자료(MAST) 점검시 오류가 발생하였습니다.", "[이관전용자료] 매입메인자료 등록시 실패");
                return false;
            }
            this.RunPutMsg("거래처명 : [" + this.m_nRow_Cust["comp_name"]?.ToString() + "] 매입자료(MAST) 점검 완료", "");
            this.RunProgress(false);

            if (!this.InsertBuy_D_Table(dtTable.Rows[0], sCode, sCode1, iTransNum))
            {
                this.Del_CustTotal(sCode, sCode1);
                this.RunPutMsg("거래처명 : [" + this.m_nRow_Cust["comp_name"]?.ToString() + "] 매입자료(DET) 점검시 오류가 발생하였습니다.", "[이관전용자료] 매입상세자료 등록시 실패");
                return false;
            }
            this.RunPutMsg("거래처명 : [" + this.m_nRow_Cust["comp_name"]?.ToString() + "] 매입자료(DET) 점검 완료", "");
            this.RunProgress(false);

            if (!this.InsertBuy_D_Set_Table(dtTable.Rows[0], sCode, sCode1, iTransNum))
            {
                this.Del_CustTotal(sCode, sCode1);
                this.RunPutMsg("거래처명 : [" + this.m_nRow_Cust["comp_name"]?.ToString() + "] 매입자료(세트내역) 점검시 오류가 발생하였습니다.", "[이관전용자료] 매입세트상품자료 등록시 실패");
                return false;
            }
            this.RunPutMsg("거래처명 : [" + this.m_nRow_Cust["comp_name"]?.ToString() + "] 매입자료(세트내역) 점검 완료", "");
            this.RunProgress(false);

            // Last data step; a failure here still runs the full Del_CustTotal clean-up.
            if (!this.InsertPayment_Table(dtTable.Rows[0], sCode, sCode1, iTransNum))
            {
                this.Del_CustTotal(sCode, sCode1);
                this.RunPutMsg("거래처명 : [" + this.m_nRow_Cust["comp_name"]?.ToString() + "] 출금자료 점검시 오류가 발생하였습니다.", "[이관전용자료] 출금자료 등록시 실패");
                return false;
            }
            this.RunPutMsg("거래처명 : [" + this.m_nRow_Cust["comp_name"]?.ToString() + "] 출금자료 점검 완료", "");
            this.RunProgress(false);

            // Reached only after every step succeeded. It hides the customer in the source and
            // unhides the new one in the target. CustSucc reports nothing back, so true is
            // returned however its two updates went.
            this.CustSucc(dtTable.Rows[0], sCode, sCode1);

            return true;
        }

        /// <summary>
        /// Builds one INSERT of 69 columns for the target customers table from the source row. Each
        /// InsertAppend call adds one value in column order, so the column text and the call
        /// sequence must be edited together. Returns false, with both codes left empty, when the
        /// insert affects no row.
        /// </summary>
        private bool InsertCustomersTable(DataRow _dtRow, out string _sCode, out string _sCode1)
        {
            string sSql_Ins = String.Empty;
            string sCODE = string.Empty;
            string sCODE1 = string.Empty;
            _sCode = string.Empty;
            _sCode1 = string.Empty;

            // Asks the target for its next code1 value. It becomes the new customer's code1 and is
            // handed back through _sCode1 only after the insert succeeds.
            sCODE = m_db_E.GetNextCodeNum("customers", "code1", 6, "");
            string strSql_Cols = string.Empty;
            StringBuilder sbSql_Vals = new StringBuilder();

            strSql_Cols = "INSERT INTO customers (";
            strSql_Cols += "cust_cate_code, cust_cate2_code, cust_cate3_code, biztype, code1, code2, ocode, charge_code, charge_code2, ";
            strSql_Cols += "comp_name, comp_alias, ceo_name, comp_sn, sub_comp_sn, opendate, ";
            strSql_Cols += "zipcode, addr_m, addr_d, biz_status, biz_item, telno, telno2, telno3, telno4, hpno, faxno, email, ";
            strSql_Cols += "hidden, remarks, `memo`, ";
            strSql_Cols += "tax_charge_name, tax_charge_hpno, tax_charge_email, tax_charge_name2, tax_charge_hpno2, tax_charge_email2, ";
            strSql_Cols += "tradestop_yn, custshare, vattype, buy_price_no, buy_dcrate, ";
            strSql_Cols += "sale_price_no, sale_dcrate, limit_amt, limit_amt_off_yn, settlement_day, print_recvbl, ";
            strSql_Cols += "cur_arrear, cur_recvbl, cur_pt, ";
            strSql_Cols += "pt_index, pt_cash, pt_card, ";
            strSql_Cols += "login_id, login_passwd, ";
            strSql_Cols += "data_created, data_creator, data_updater, ";
            strSql_Cols += "user_define1, user_define2, user_define3, user_define4, user_define5, user_define6, user_define7, user_define8, bankbook_code_sale, bankbook_code_buy, cust_bankbook";
            strSql_Cols += ") VALUES (";

            // The three category codes, ocode and the two charge codes are set to fixed values,
            // not copied from the source row.
            m_db_E.InsertAppendN(sbSql_Vals, 0);    // cust_cate_code
            m_db_E.InsertAppendN(sbSql_Vals, 0);    // cust_cate2_code
            m_db_E.InsertAppendN(sbSql_Vals, 0);    // cust_cate3_code
            m_db_E.InsertAppendN(sbSql_Vals, _dtRow["biztype"]);
            // code1 takes the new value from GetNextCodeNum, not the source's code1.
            m_db_E.InsertAppendA(sbSql_Vals, sCODE);
            m_db_E.InsertAppendA(sbSql_Vals, sCODE1);
            m_db_E.InsertAppendN(sbSql_Vals, 1);    // ocode
            m_db_E.InsertAppendN(sbSql_Vals, 0);    // charge_code
            m_db_E.InsertAppendN(sbSql_Vals, 0);    // charge_code2
            m_db_E.InsertAppendA(sbSql_Vals, _dtRow["comp_name"]);
            m_db_E.InsertAppendA(sbSql_Vals, _dtRow["comp_alias"]);
            m_db_E.InsertAppendA(sbSql_Vals, _dtRow["ceo_name"]);
            m_db_E.InsertAppendA(sbSql_Vals, _dtRow["comp_sn"]);
            m_db_E.InsertAppendA(sbSql_Vals, _dtRow["sub_comp_sn"]);
            // opendate is the only value that goes through the date helper InsertAppendD.
            m_db_E.InsertAppendD(sbSql_Vals, _dtRow["opendate"]);
            m_db_E.InsertAppendA(sbSql_Vals, _dtRow["zipcode"]);
            m_db_E.InsertAppendA(sbSql_Vals, _dtRow["addr_m"]);
            m_db_E.InsertAppendA(sbSql_Vals, _dtRow["addr_d"]);
            m_db_E.InsertAppendA(sbSql_Vals, _dtRow["biz_status"]);
            m_db_E.InsertAppendA(sbSql_Vals, _dtRow["biz_item"]);
            m_db_E.InsertAppendA(sbSql_Vals, _dtRow["telno"]);
            m_db_E.InsertAppendA(sbSql_Vals, _dtRow["telno2"]);
            m_db_E.InsertAppendA(sbSql_Vals, _dtRow["telno3"]);
            m_db_E.InsertAppendA(sbSql_Vals, _dtRow["telno4"]);
            m_db_E.InsertAppendA(sbSql_Vals, _dtRow["hpno"]);
            m_db_E.InsertAppendA(sbSql_Vals, _dtRow["faxno"]);
            m_db_E.InsertAppendA(sbSql_Vals, _dtRow["email"]);
            // The new customer starts hidden. CustSucc sets hidden to 0 only after every later
            // step has succeeded, so a run that stops early does not leave it visible.
            m_db_E.InsertAppendN(sbSql_Vals, 1);    //hidden
            m_db_E.InsertAppendA(sbSql_Vals, _dtRow["remarks"]);
            m_db_E.InsertAppendA(sbSql_Vals, _dtRow["memo"]);
            m_db_E.InsertAppendA(sbSql_Vals, _dtRow["tax_charge_name"]);
            m_db_E.InsertAppendA(sbSql_Vals, _dtRow["tax_charge_hpno"]);
            m_db_E.InsertAppendA(sbSql_Vals, _dtRow["tax_charge_email"]);
            m_db_E.InsertAppendA(sbSql_Vals, _dtRow["tax_charge_name2"]);
            m_db_E.InsertAppendA(sbSql_Vals, _dtRow["tax_charge_hpno2"]);
            m_db_E.InsertAppendA(sbSql_Vals, _dtRow["tax_charge_email2"]);
            // Trade, pricing, discount, limit and settlement settings are carried over from the
            // source row as numbers.
            m_db_E.InsertAppendN(sbSql_Vals, _dtRow["tradestop_yn"]);
            m_db_E.InsertAppendN(sbSql_Vals, _dtRow["custshare"]);
            m_db_E.InsertAppendN(sbSql_Vals, _dtRow["vattype"]);
            m_db_E.InsertAppendN(sbSql_Vals, _dtRow["buy_price_no"]);
            m_db_E.InsertAppendN(sbSql_Vals, _dtRow["buy_dcrate"]);
            m_db_E.InsertAppendN(sbSql_Vals, _dtRow["sale_price_no"]);
            m_db_E.InsertAppendN(sbSql_Vals, _dtRow["sale_dcrate"]);
            m_db_E.InsertAppendN(sbSql_Vals, _dtRow["limit_amt"]);
            m_db_E.InsertAppendN(sbSql_Vals, _dtRow["limit_amt_off_yn"]);
            m_db_E.InsertAppendN(sbSql_Vals, _dtRow["settlement_day"]);
            m_db_E.InsertAppendN(sbSql_Vals, _dtRow["print_recvbl"]);
            // Current balances and points start at 0; the computed closing balances go into
            // customer_begin_balance instead.
            m_db_E.InsertAppendN(sbSql_Vals, 0);    // cur_arrear
            m_db_E.InsertAppendN(sbSql_Vals, 0);    // cur_recvbl
            m_db_E.InsertAppendN(sbSql_Vals, 0);    // cur_pt
            m_db_E.InsertAppendN(sbSql_Vals, _dtRow["pt_index"]);
            m_db_E.InsertAppendN(sbSql_Vals, _dtRow["pt_cash"]);
            m_db_E.InsertAppendN(sbSql_Vals, _dtRow["pt_card"]);
            m_db_E.InsertAppendA(sbSql_Vals, sCODE1);
            m_db_E.InsertAppendN(sbSql_Vals, "NULL");
            // NOW() is passed as text, so the target server's clock fills data_created.
            m_db_E.InsertAppendN(sbSql_Vals, "NOW()");  //data_created
            m_db_E.InsertAppendN(sbSql_Vals, 0);    //data_creator
            m_db_E.InsertAppendN(sbSql_Vals, 0);    //data_updater
            m_db_E.InsertAppendA(sbSql_Vals, _dtRow["user_define1"]);
            m_db_E.InsertAppendA(sbSql_Vals, _dtRow["user_define2"]);
            m_db_E.InsertAppendA(sbSql_Vals, _dtRow["user_define3"]);
            m_db_E.InsertAppendA(sbSql_Vals, _dtRow["user_define4"]);
            m_db_E.InsertAppendA(sbSql_Vals, _dtRow["user_define5"]);
            m_db_E.InsertAppendA(sbSql_Vals, _dtRow["user_define6"]);
            m_db_E.InsertAppendA(sbSql_Vals, _dtRow["user_define7"]);
            m_db_E.InsertAppendA(sbSql_Vals, _dtRow["user_define8"]);
            m_db_E.InsertAppendN(sbSql_Vals, "NULL");
            m_db_E.InsertAppendN(sbSql_Vals, "NULL");
            m_db_E.InsertAppendA(sbSql_Vals, _dtRow["cust_bankbook"]);
            sbSql_Vals.Append(")");

            sSql_Ins = strSql_Cols + sbSql_Vals.ToString();

            // A result of 0 or less counts as failure. The later batch inserts use the silent call
            // and treat only a negative result as failure.
            if (m_db_E.ExecuteNonQuery(sSql_Ins) <= 0)
                return false;

            // The generated id is read on the same connection right after the insert. For example,
            // if the target assigns id 812, every ccode written later in this run is 812.
            _sCode = m_db_E.GetLastInsertID().ToString();
            _sCode1 = sCODE;
            return true;
        }

        /// <summary>
        /// Writes the closing balances as begin balances for the new customer in the target. It
        /// copies them to every month already present in the target's customer_begin_balance, so
        /// the customer has a row wherever other customers do. With an empty table or a null result
        /// it writes a single row with yyyymm 0. begin_pt is always 0.
        /// </summary>
        private bool InsertCustomerBeginBalanceTable(double _dArrear, double _dRecvbl, string _sCode)
        {
            string sSql_Ins = String.Empty;

            StringBuilder sbSql_Vals = new StringBuilder();

            DataTable dtTable = null;

            sSql_Ins = "";
            // DISTINCT runs over all customers. With months 202301 and 202401 in the target, two
            // rows are inserted, both carrying the same arrear and receivable.
            sSql_Ins += "SELECT DISTINCT YYYYMM AS yyyymm FROM customer_begin_balance";

            dtTable = m_db_E.GetDataTable(sSql_Ins, true, false);

            if (dtTable != null && dtTable.Rows.Count > 0)
            {
                foreach (DataRow nRow in dtTable.Rows)
                {
                    // The builder is reused for each month and must be cleared, or each INSERT
                    // would also carry the previous months' values.
                    sbSql_Vals.Clear();

                    sSql_Ins = "";
                    sSql_Ins = "INSERT INTO customer_begin_balance (yyyymm, ccode, begin_arrear, begin_recvbl, begin_pt, data_created, data_creator, data_updater) VALUES (";
                    m_db_E.InsertAppendN(sbSql_Vals, nRow["yyyymm"]);
                    m_db_E.InsertAppendN(sbSql_Vals, _sCode);
                    m_db_E.InsertAppendN(sbSql_Vals, _dArrear);
                    m_db_E.InsertAppendN(sbSql_Vals, _dRecvbl);
                    m_db_E.InsertAppendN(sbSql_Vals, 0);
                    m_db_E.InsertAppendN(sbSql_Vals, "NOW()");  //data_created
                    m_db_E.InsertAppendN(sbSql_Vals, 0);    //data_creator
                    m_db_E.InsertAppendN(sbSql_Vals, 0);    //data_updater
                    sbSql_Vals.Append(")");
                    sSql_Ins += sbSql_Vals.ToString();

                    // A failure here can leave earlier month rows written; TransCust removes them
                    // by ccode.
                    if (m_db_E.ExecuteNonQuery(sSql_Ins) <= 0)
                        return false;
                }
            }
            else
            {
                sbSql_Vals.Clear();

                sSql_Ins = "";
                sSql_Ins = "INSERT INTO customer_begin_balance (yyyymm, ccode, begin_arrear, begin_recvbl, begin_pt, data_created, data_creator, data_updater) VALUES (";
                // yyyymm 0 matches the 000000 month that CurrentBalanceRepair joins on when no
                // last begin month is stored.
                m_db_E.InsertAppendN(sbSql_Vals, 0);
                m_db_E.InsertAppendN(sbSql_Vals, _sCode);
                m_db_E.InsertAppendN(sbSql_Vals, _dArrear);
                m_db_E.InsertAppendN(sbSql_Vals, _dRecvbl);
                m_db_E.InsertAppendN(sbSql_Vals, 0);
                m_db_E.InsertAppendN(sbSql_Vals, "NOW()");  //data_created
                m_db_E.InsertAppendN(sbSql_Vals, 0);    //data_creator
                m_db_E.InsertAppendN(sbSql_Vals, 0);    //data_updater
                sbSql_Vals.Append(")");
                sSql_Ins += sbSql_Vals.ToString();

                if (m_db_E.ExecuteNonQuery(sSql_Ins) <= 0)
                    return false;
            }

            return true;
        }

        /// <summary>
        /// Creates the accounting-partner row in the target. code holds the new code1 as text and
        /// ccode holds the numeric customers.code, which is why Del_Account_Cust finds the row by
        /// code1. co_name is taken from comp_alias, not comp_name, and hidden is 0 here even though
        /// the customer itself starts hidden.
        /// </summary>
        private bool InsertAccountCustomerTable(DataRow _dtRow, string _sCode, string _sCode1)
        {
            string sSql_Ins = String.Empty;

            StringBuilder sbSql_Vals = new StringBuilder();

            sSql_Ins = "INSERT INTO account_cust (code, ocode, co_name, comp_sn, ps_name, biztype, hidden, ccode_type, ccode) VALUES (";
            m_db_E.InsertAppendA(sbSql_Vals, _sCode1);
            m_db_E.InsertAppendN(sbSql_Vals, 1);
            m_db_E.InsertAppendA(sbSql_Vals, _dtRow["comp_alias"]);
            m_db_E.InsertAppendA(sbSql_Vals, _dtRow["comp_sn"]);
            m_db_E.InsertAppendA(sbSql_Vals, _dtRow["ceo_name"]);
            m_db_E.InsertAppendN(sbSql_Vals, _dtRow["biztype"]);
            m_db_E.InsertAppendN(sbSql_Vals, 0);        // hidden
            m_db_E.InsertAppendN(sbSql_Vals, 1);        // ccode_type
            m_db_E.InsertAppendN(sbSql_Vals, _sCode);   // ccode
            sbSql_Vals.Append(")");
            sSql_Ins += sbSql_Vals.ToString();

            if (m_db_E.ExecuteNonQuery(sSql_Ins) <= 0)
                return false;

            return true;
        }    //회계 거래처 생성

        /// <summary>
        /// Computes the source customer's closing payable and receivable. It starts from the begin
        /// balance of the last closed month, adds the detail totals of deals from that month on,
        /// and subtracts receipts or payments (amount + dc + usepoint) over the same period.
        /// Example: begin_recvbl 1000, sale_d totals 500 and receipts 300 give 1000 + 500 - 300 =
        /// 1200. Any exception is logged and becomes false.
        /// </summary>
        private bool CurrentBalanceRepair(DataRow _dtRow, out double _dArrear, out double _dRecvbl)
        {
            string sSql_Sel = string.Empty;
            string sTableName_1 = string.Empty;
            string sTableName_2 = string.Empty;
            string sTableInvName = string.Empty;
            string sColBegin = string.Empty;
            string sColCur = string.Empty;
            string sMaxMonth = string.Empty;
            string sRepairMonth = string.Empty;

            _dArrear = 0;
            _dRecvbl = 0;


            // With DateTime.MinValue, GetLastBeginMonth returns the stored last begin month as
            // YYYY-MM, or 0000-00 when none is stored. For example 202401 becomes 2024-01, and the
            // date filters then start at 2024-01-01.
            sMaxMonth = this.GetLastBeginMonth(DateTime.MinValue);
            // When no month is stored, the date filters below are left out, so all deals count,
            // and the join looks for yyyymm 000000, which is 0.
            if (sMaxMonth != "0000-00")
                sRepairMonth = sMaxMonth + "-01";
            else
                sRepairMonth = "0000-00-00";

            try
            {
                // Two passes, one per side. EnumType.PayType.Buy decides which index is the buy
                // side; the other pass handles sales.
                for (int i = 0; i < 2; i++)
                {
                    if (i == (int)EnumType.PayType.Buy)
                    {
                        sTableName_1 = "buy_m";
                        sTableName_2 = "buy_d";
                        sTableInvName = "payment";
                        sColBegin = "begin_arrear";
                        sColCur = "cur_arrear";
                    }
                    else
                    {
                        sTableName_1 = "sale_m";
                        sTableName_2 = "sale_d";
                        sTableInvName = "receive";
                        sColBegin = "begin_recvbl";
                        sColCur = "cur_recvbl";
                    }

                    sSql_Sel = "SELECT ";
                    sSql_Sel += " c.code, c.code1, c.comp_name, b." + sColBegin + ", c." + sColCur;
                    sSql_Sel += " FROM customers AS c";
                    // The month loses its dash for the join, so 2024-01 matches yyyymm 202401.
                    sSql_Sel += " INNER JOIN customer_begin_balance AS b ON (c.code = b.ccode" + " AND b.yyyymm = " + sMaxMonth.Replace("-", "") + ")";
                    // A customer is included on a pass when its biztype is 2 or equals the pass
                    // index; a customer of the other type keeps 0 for this side.
                    sSql_Sel += " WHERE (c.biztype = 2 OR c.biztype = " + i + ")";
                    sSql_Sel += " AND c.code = " + _dtRow["code"].ToString();
                    sSql_Sel += " ORDER BY c.code";

                    // Read from the source. A null result throws on the Rows access below and ends
                    // in the catch.
                    DataTable dtCust = this.m_db_S.GetDataTable(sSql_Sel, true, false);

                    // A customer with no begin-balance row for the chosen month gives no rows, so
                    // the pass is skipped and that side stays 0.
                    if (dtCust.Rows.Count == 0)
                        continue;

                    // Two grouped rows for the same ccode are joined with UNION ALL: positive
                    // detail totals, and receipts or payments multiplied by -1, so their sum is
                    // the net movement. The WHERE clauses leave out rows whose amount is 0.
                    sSql_Sel = "SELECT m.ccode, SUM(d.tot_amt) AS sumval FROM " + sTableName_1 + " AS m";
                    sSql_Sel += " INNER JOIN " + sTableName_2 + " AS d ON (m.midx = d.midx)";
                    sSql_Sel += " WHERE d.tot_amt <> 0";
                    if (sMaxMonth != "0000-00")
                        sSql_Sel += string.Format(" AND m.dealdate >= '{0}'", sRepairMonth);
                    sSql_Sel += " AND m.ccode = " + _dtRow["code"].ToString();
                    sSql_Sel += " GROUP BY m.ccode";
                    sSql_Sel += " UNION ALL";
                    sSql_Sel += " SELECT ccode, SUM(amount + dc + usepoint) * -1 AS sumval FROM " + sTableInvName;
                    sSql_Sel += " WHERE amount + dc + usepoint <> 0";
                    if (sMaxMonth != "0000-00")
                        sSql_Sel += string.Format(" AND dealdate >= '{0}'", sRepairMonth);
                    sSql_Sel += " AND ccode = " + _dtRow["code"].ToString();
                    sSql_Sel += " GROUP BY ccode";

                    DataTable dtData = this.m_db_S.GetDataTable(sSql_Sel, true, false);
                    foreach (DataRow dr in dtCust.Rows)
                    {
                        // Each value is rounded to five decimals through double and then added as
                        // decimal.
                        decimal dInv1 = Convert.ToDecimal(Math.Round(Convert.ToDouble(dr[sColBegin].ToString()), 5));
                        if (dtData.Rows.Count > 0)
                        {
                            // Select filters the union result to this customer, and both rows,
                            // when present, are added to the begin value.
                            foreach (DataRow drSum in dtData.Select(" ccode = " + dr["code"].ToString()))
                            {
                                decimal dInvSum1 = Convert.ToDecimal(Math.Round(Convert.ToDouble(drSum["sumval"].ToString()), 5));
                                dInv1 += dInvSum1;
                            }
                        }
                        // The total goes to the output chosen for this pass; each pass fills only
                        // its own side.
                        if (i == (int)EnumType.PayType.Buy)
                        {
                            _dArrear = Double.Parse(dInv1.ToString());
                        }
                        else
                        {
                            _dRecvbl = Double.Parse(dInv1.ToString());
                        }
                    }
                }
            }
            catch (Exception e)
            {
                // On error the outputs keep whatever was set before the exception, and the posted
                // message carries the full exception text.
                GMod.ExceptionCommon(e, true, "");
                this.RunPutMsg("잔액계산시 오류발생 : " + e, "");
                return false;
            }

            return true;
        }  //최종잔액 재계산

        /// <summary>
        /// Carries the source's earlier transfer history for the old customer into the target under
        /// the new code. Each customer_begin_balance_trans row keeps its transnum, yyyymm and
        /// amounts, ccode becomes the new code, and the audit columns are reset. Returns true when
        /// there is nothing to copy.
        /// </summary>
        private bool CopyCustBegin_Table(DataRow _dtRow, string _sCode, string _sCode1)
        {
            string strSql_Cols = string.Empty;
            string sSql = string.Empty;

            DataTable dtData = null;

            int iCntBatch = 0;

            #region 이관자료

            strSql_Cols = "INSERT INTO `customer_begin_balance_trans` (`transnum`, `yyyymm`, `ccode`, `begin_arrear`, `begin_recvbl`, `begin_pt`, ";
            strSql_Cols += " `data_created`, `data_creator`, `data_updated`, `data_updater`) ";
            strSql_Cols += " VALUES ";

            // Ordered by transnum, then yyyymm, so the copied rows keep their original sequence.
            sSql = "SELECT * FROM customer_begin_balance_trans AS a ";
            sSql += " WHERE ";
            sSql += " a.ccode = " + _dtRow["code"].ToString();
            sSql += " ORDER BY a.transnum, a.yyyymm ";
            dtData = this.m_db_S.GetDataTable(sSql, true, false);

            if (dtData != null && dtData.Rows.Count > 0)
            {
                sSql = string.Empty;

                for (int i = 0; i < dtData.Rows.Count; i++)
                {
                    // Rows are sent as multi-row INSERTs of up to ten. The first row of a batch
                    // starts from the column prefix and later rows are joined with a comma. With
                    // 23 rows this runs three statements of 10, 10 and 3 rows.
                    if (iCntBatch == 0)
                    {
                        sSql = strSql_Cols;
                        sSql += "(";
                    }
                    else
                        sSql += " , (";

                    // Values are placed unquoted, as ToString renders them, so each must already
                    // read as a valid SQL literal.
                    sSql += " " + dtData.Rows[i]["transnum"]?.ToString();
                    sSql += " ," + dtData.Rows[i]["yyyymm"]?.ToString();
                    sSql += " ," + _sCode;
                    sSql += " ," + dtData.Rows[i]["begin_arrear"]?.ToString();
                    sSql += " ," + dtData.Rows[i]["begin_recvbl"]?.ToString();
                    sSql += " ," + dtData.Rows[i]["begin_pt"]?.ToString();
                    // data_created and data_updated are set by the target server; creator and
                    // updater are 0.
                    sSql += " ,now(), 0 ,now(), 0";
                    sSql += ")";

                    iCntBatch++;

                    // A full batch is executed and the buffer cleared. Only a negative result
                    // counts as failure, so a batch that affects no rows still passes.
                    if (iCntBatch == 10)
                    {
                        iCntBatch = 0;

                        if (m_db_E.ExecuteNonQuerySilent(sSql) < 0)
                            return false;

                        sSql = string.Empty;
                    }
                }

                // Flushes the last partial batch. sSql is empty here exactly when the row count is
                // a multiple of ten.
                if (sSql != "")
                {
                    if (m_db_E.ExecuteNonQuerySilent(sSql) < 0)
                        return false;
                }
            }

            #endregion

            return true;
        }  //이관자료 거래처기초잔액 이관

        /// <summary>
        /// Allocates this run's transfer number and copies the source's live begin balances into
        /// the target's customer_begin_balance_trans under it. The number is the highest transnum
        /// the target already holds for the new code plus 1, so it follows the history
        /// CopyCustBegin_Table copied: copied transnums 1 and 2 give 3. No existing rows, or a null
        /// result, gives 1.
        /// </summary>
        private bool InsertCustBegin_Table(DataRow _dtRow, string _sCode, string _sCode1, out int _iTransNum)
        {
            string strSql_Cols = string.Empty;
            string sSql = string.Empty;

            DataTable dtData = null;
            DataTable dtMaxNum = null;

            int iCntBatch = 0;

            _iTransNum = -1;

            #region 최대이관번호

            // Because of GROUP BY ccode, the query returns no rows, not a single 1, when the new
            // code has no history; that case is handled below.
            sSql = "SELECT IFNULL(MAX(a.transnum),0) + 1 AS maxnum ";
            sSql += " FROM customer_begin_balance_trans AS a ";
            sSql += " WHERE ";
            sSql += " a.ccode = " + _sCode;
            sSql += " GROUP BY a.ccode";
            // Only customer_begin_balance_trans is consulted. The other _trans tables take this
            // same number whatever transnums their own copied history holds.
            dtMaxNum = this.m_db_E.GetDataTable(sSql, true, false);
            if (dtMaxNum != null)
            {
                if (dtMaxNum.Rows.Count == 0)
                    _iTransNum = 1;
                else
                    _iTransNum = int.Parse(dtMaxNum.Rows[0]["maxnum"].ToString());
            }
            else
                _iTransNum = 1;

            #endregion

            #region 이관자료

            strSql_Cols = "INSERT INTO `customer_begin_balance_trans` (`transnum`, `yyyymm`, `ccode`, `begin_arrear`, `begin_recvbl`, `begin_pt`, ";
            strSql_Cols += " `data_created`, `data_creator`, `data_updated`, `data_updater`) ";
            strSql_Cols += " VALUES ";

            // The archive's source is the live customer_begin_balance of the old code, not its
            // _trans table.
            sSql = "SELECT * FROM customer_begin_balance AS a ";
            sSql += " WHERE ";
            sSql += " a.ccode = " + _dtRow["code"].ToString();
            sSql += " order by a.yyyymm ";
            dtData = this.m_db_S.GetDataTable(sSql, true, false);

            if (dtData != null && dtData.Rows.Count > 0)
            {
                sSql = string.Empty;

                for (int i = 0; i < dtData.Rows.Count; i++)
                {
                    if (iCntBatch == 0)
                    {
                        sSql = strSql_Cols;
                        sSql += "(";
                    }
                    else
                        sSql += " , (";

                    // Every row gets the new transnum instead of a copied one.
                    sSql += " " + _iTransNum.ToString();
                    sSql += " ," + dtData.Rows[i]["yyyymm"]?.ToString();
                    sSql += " ," + _sCode;
                    sSql += " ," + dtData.Rows[i]["begin_arrear"]?.ToString();
                    sSql += " ," + dtData.Rows[i]["begin_recvbl"]?.ToString();
                    sSql += " ," + dtData.Rows[i]["begin_pt"]?.ToString();
                    sSql += " ,now(), 0 ,now(), 0";
                    sSql += ")";

                    iCntBatch++;

                    if (iCntBatch == 10)
                    {
                        iCntBatch = 0;

                        if (m_db_E.ExecuteNonQuerySilent(sSql) < 0)
                            return false;

                        sSql = string.Empty;
                    }
                }

                if (sSql != "")
                {
                    if (m_db_E.ExecuteNonQuerySilent(sSql) < 0)
                        return false;
                }
            }

            #endregion

            return true;
        }  //거래처별 기초잔액 등록

        /// <summary>
        /// Copies the source's sale_m_trans history for the old code. transnum and midx are kept,
        /// ccode becomes the new code, ocode is forced to 1, and the audit columns are reset.
        /// </summary>
        private bool CopySale_M_Table(DataRow _dtRow, string _sCode, string _sCode1)
        {
            string strSql_Cols = string.Empty;
            String sSql = String.Empty;

            DataTable dtData = null;

            int iCntBatch = 0;

            #region 이관자료

            strSql_Cols = "INSERT INTO `sale_m_trans` (`transnum`, `ccode`, `midx`, `dealdate`, `dealseq`, `dealnum`, `ocode`, ";
            strSql_Cols += " `input_type`, `receipt_yn`, `receipt_date`, `email_send_date`, `remarks`, `pos_close_key`, ";
            strSql_Cols += " `data_created`, `data_creator`, `data_updated`, `data_updater`) ";
            strSql_Cols += " VALUES ";

            sSql = "SELECT * FROM sale_m_trans AS a ";
            sSql += " WHERE";
            sSql += " a.ccode = " + _dtRow["code"].ToString();
            sSql += " ORDER BY a.transnum, a.midx";
            dtData = this.m_db_S.GetDataTable(sSql, true, false);

            if (dtData != null && dtData.Rows.Count > 0)
            {
                sSql = string.Empty;

                for (int i = 0; i < dtData.Rows.Count; i++)
                {
                    if (iCntBatch == 0)
                    {
                        sSql = strSql_Cols;
                        sSql += "(";
                    }
                    else
                        sSql += " , (";

                    sSql += " " + dtData.Rows[i]["transnum"]?.ToString();
                    sSql += " ," + _sCode;
                    sSql += " ," + dtData.Rows[i]["midx"]?.ToString();
                    // dealdate is parsed from its string form and written quoted as yyyy-MM-dd,
                    // which drops any time part.
                    sSql += " ,'" + System.Convert.ToDateTime(dtData.Rows[i]["dealdate"].ToString()).ToString("yyyy-MM-dd") + "'";
                    sSql += " ," + dtData.Rows[i]["dealseq"]?.ToString();
                    // Text columns pass through SqlEscape and are wrapped in single quotes; a null
                    // value ends up as the empty literal ''.
                    sSql += " ,'" + SqlEscape(dtData.Rows[i]["dealnum"]?.ToString()) + "'";
                    sSql += " ,1";
                    sSql += " ," + dtData.Rows[i]["input_type"]?.ToString();
                    sSql += " ," + dtData.Rows[i]["receipt_yn"]?.ToString();
                    // An empty receipt_date, which is what a database NULL turns into through
                    // ToString(), is written as SQL null. Other dates are parsed and written back as
                    // yyyy-MM-dd HH:mm:ss, whatever the culture.
                    if (dtData.Rows[i]["receipt_date"].ToString() == "")
                        sSql += " , null";
                    else
                        sSql += " , '" + System.Convert.ToDateTime(dtData.Rows[i]["receipt_date"].ToString()).ToString("yyyy-MM-dd HH:mm:ss") + "'";
                    // email_send_date gets the same empty-to-null handling as receipt_date.
                    if (dtData.Rows[i]["email_send_date"].ToString() == "")
                        sSql += " , null";
                    else
                        sSql += " , '" + System.Convert.ToDateTime(dtData.Rows[i]["email_send_date"].ToString()).ToString("yyyy-MM-dd HH:mm:ss") + "'";
                    sSql += " ,'" + SqlEscape(dtData.Rows[i]["remarks"].ToString()) + "'";
                    // pos_close_key is placed unquoted, as is every numeric column here.
                    sSql += " ," + dtData.Rows[i]["pos_close_key"]?.ToString();
                    sSql += " ,now(), 0 ,now(), 0";
                    sSql += ")";

                    iCntBatch++;

                    if (iCntBatch == 10)
                    {
                        iCntBatch = 0;

                        if (m_db_E.ExecuteNonQuerySilent(sSql) < 0)
                            return false;

                        sSql = string.Empty;
                    }
                }

                if (sSql != "")
                {
                    if (m_db_E.ExecuteNonQuerySilent(sSql) < 0)
                        return false;
                }
            }

            #endregion

            return true;
        }  //이관자료 매출TBL 이관

        /// <summary>
        /// Archives the source's live sale_m rows for the old code into the target's sale_m_trans
        /// under this run's transfer number, with the same column handling as CopySale_M_Table.
        /// </summary>
        private bool InsertSale_M_Table(DataRow _dtRow, string _sCode, string _sCode1, int _iTransNum)
        {
            string strSql_Cols = string.Empty;
            String sSql = String.Empty;

            DataTable dtData = null;

            int iCntBatch = 0;

            #region 이관자료

            strSql_Cols = "INSERT INTO `sale_m_trans` (`transnum`, `ccode`, `midx`, `dealdate`, `dealseq`, `dealnum`, `ocode`, ";
            strSql_Cols += " `input_type`, `receipt_yn`, `receipt_date`, `email_send_date`, `remarks`, `pos_close_key`, ";
            strSql_Cols += " `data_created`, `data_creator`, `data_updated`, `data_updater`) ";
            strSql_Cols += " VALUES ";

            sSql = "SELECT * FROM sale_m AS a ";
            sSql += " WHERE ";
            sSql += " a.ccode = " + _dtRow["code"].ToString();
            // midx values are kept as in the source, so archived detail rows still match their
            // master by midx.
            sSql += " ORDER BY a.midx ";
            dtData = this.m_db_S.GetDataTable(sSql, true, false);

            if (dtData != null && dtData.Rows.Count > 0)
            {
                sSql = string.Empty;

                for (int i = 0; i < dtData.Rows.Count; i++)
                {
                    if (iCntBatch == 0)
                    {
                        sSql = strSql_Cols;
                        sSql += "(";
                    }
                    else
                        sSql += " , (";

                    // Every archived master gets the new transfer number; its other values come
                    // from the live row.
                    sSql += " " + _iTransNum.ToString();
                    sSql += " ," + _sCode;
                    sSql += " ," + dtData.Rows[i]["midx"]?.ToString();
                    sSql += " ,'" + System.Convert.ToDateTime(dtData.Rows[i]["dealdate"].ToString()).ToString("yyyy-MM-dd") + "'";
                    sSql += " ," + dtData.Rows[i]["dealseq"]?.ToString();
                    sSql += " ,'" + SqlEscape(dtData.Rows[i]["dealnum"]?.ToString()) + "'";
                    sSql += " ,1";
                    sSql += " ," + dtData.Rows[i]["input_type"]?.ToString();
                    sSql += " ," + dtData.Rows[i]["receipt_yn"]?.ToString();
                    if (dtData.Rows[i]["receipt_date"].ToString() == "")
                        sSql += " , null";
                    else
                        sSql += " , '" + System.Convert.ToDateTime(dtData.Rows[i]["receipt_date"].ToString()).ToString("yyyy-MM-dd HH:mm:ss") + "'";
                    if (dtData.Rows[i]["email_send_date"].ToString() == "")
                        sSql += " , null";
                    else
                        sSql += " , '" + System.Convert.ToDateTime(dtData.Rows[i]["email_send_date"].ToString()).ToString("yyyy-MM-dd HH:mm:ss") + "'";
                    sSql += " ,'" + SqlEscape(dtData.Rows[i]["remarks"].ToString()) + "'";
                    sSql += " ," + dtData.Rows[i]["pos_close_key"]?.ToString();
                    sSql += " ,now(), 0 ,now(), 0";
                    sSql += ")";

                    iCntBatch++;

                    if (iCntBatch == 10)
                    {
                        iCntBatch = 0;

                        if (m_db_E.ExecuteNonQuerySilent(sSql) < 0)
                            return false;

                        sSql = string.Empty;
                    }
                }

                if (sSql != "")
                {
                    if (m_db_E.ExecuteNonQuerySilent(sSql) < 0)
                        return false;
                }
            }

            #endregion

            return true;
        }  //이관전용자료 매출TBL 등록

        /// <summary>
        /// Copies sale_d_trans history with the 32 columns listed. scode is forced to 1,
        /// charge_code and gcode to 0, and taxno to null, while the product, amount and origin
        /// columns are carried over.
        /// </summary>
        private bool CopySale_D_Table(DataRow _dtRow, string _sCode, string _sCode1)
        {
            string strSql_Cols = string.Empty;
            String sSql = String.Empty;

            DataTable dtData = null;

            int iCntBatch = 0;

            #region 이관자료

            strSql_Cols = "INSERT INTO `sale_d_trans` ( `transnum`, `ccode`,  `midx`, `seq`, `slip_type`, ";
            strSql_Cols += " `pcode`, `pname`, `pnorm`, `qty`, `price`, `sup_amt`, `vat`, `dc`, `tot_amt`, ";
            strSql_Cols += " `tax_type`, `scode`, `charge_code`, `gcode`, `box_qty`, `pce_qty`,  ";
            strSql_Cols += " `cost_amt`, `remarks`, `input_type`, `savepoint`, `taxno`, `origin_midx`, `origin_seq`,  ";
            strSql_Cols += " `data_created`, `data_creator`, `data_updated`, `data_updater`, `bowl_qty`)  ";
            strSql_Cols += " VALUES ";

            sSql = "SELECT * FROM sale_d_trans AS a ";
            sSql += " WHERE";
            sSql += " a.ccode = " + _dtRow["code"].ToString();
            sSql += " ORDER BY a.transnum, a.midx";
            // Ordered by transnum, then midx, so each earlier transfer's rows stay together.
            dtData = this.m_db_S.GetDataTable(sSql, true, false);

            if (dtData != null && dtData.Rows.Count > 0)
            {
                sSql = string.Empty;

                for (int i = 0; i < dtData.Rows.Count; i++)
                {
                    if (iCntBatch == 0)
                    {
                        sSql = strSql_Cols;
                        sSql += "(";
                    }
                    else
                        sSql += " , (";

                    // transnum comes from the source history row, unlike InsertSale_D_Table, which
                    // writes the new number.
                    sSql += " " + dtData.Rows[i]["transnum"]?.ToString();
                    sSql += " ," + _sCode;
                    sSql += " ," + dtData.Rows[i]["midx"]?.ToString();
                    sSql += " ," + dtData.Rows[i]["seq"]?.ToString();
                    sSql += " ," + dtData.Rows[i]["slip_type"]?.ToString();
                    sSql += " ," + dtData.Rows[i]["pcode"]?.ToString();
                    // pname and pnorm are escaped and quoted; pcode stays unquoted.
                    sSql += " ,'" + SqlEscape(dtData.Rows[i]["pname"].ToString()) + "'";
                    sSql += " ,'" + SqlEscape(dtData.Rows[i]["pnorm"].ToString()) + "'";
                    sSql += " ," + dtData.Rows[i]["qty"]?.ToString();
                    sSql += " ," + dtData.Rows[i]["price"]?.ToString();
                    sSql += " ," + dtData.Rows[i]["sup_amt"]?.ToString();
                    sSql += " ," + dtData.Rows[i]["vat"]?.ToString();
                    sSql += " ," + dtData.Rows[i]["dc"]?.ToString();
                    sSql += " ," + dtData.Rows[i]["tot_amt"]?.ToString();
                    sSql += " ," + dtData.Rows[i]["tax_type"]?.ToString();
                    // These three fixed values fill scode, charge_code and gcode, in column order.
                    sSql += " ,1";
                    sSql += " ,0";
                    sSql += " ,0";
                    sSql += " ," + dtData.Rows[i]["box_qty"]?.ToString();
                    sSql += " ," + dtData.Rows[i]["pce_qty"]?.ToString();
                    sSql += " ," + dtData.Rows[i]["cost_amt"]?.ToString();
                    sSql += " ,'" + SqlEscape(dtData.Rows[i]["remarks"].ToString()) + "'";
                    sSql += " ," + dtData.Rows[i]["input_type"]?.ToString();
                    sSql += " ," + dtData.Rows[i]["savepoint"]?.ToString();
                    // taxno is always written as null.
                    sSql += " , null";
                    sSql += " ," + dtData.Rows[i]["origin_midx"]?.ToString();
                    sSql += " ," + dtData.Rows[i]["origin_seq"]?.ToString();
                    sSql += " ,now(), 0 ,now(), 0";
                    // bowl_qty is the last column in the list, so its value follows the four audit
                    // values.
                    sSql += " ," + dtData.Rows[i]["bowl_qty"]?.ToString();
                    sSql += ")";

                    iCntBatch++;

                    if (iCntBatch == 10)
                    {
                        iCntBatch = 0;

                        if (m_db_E.ExecuteNonQuerySilent(sSql) < 0)
                            return false;

                        sSql = string.Empty;
                    }
                }

                if (sSql != "")
                {
                    if (m_db_E.ExecuteNonQuerySilent(sSql) < 0)
                        return false;
                }
            }

            #endregion

            return true;
        }   //이관자료 매출상세TBL 이관

        /// <summary>
        /// Archives the source's live sale_d rows of the old customer under the new transfer
        /// number. sale_d is reached through sale_m because the ccode filter is on the master.
        /// </summary>
        private bool InsertSale_D_Table(DataRow _dtRow, string _sCode, string _sCode1, int _iTransNum)
        {
            string strSql_Cols = string.Empty;
            String sSql = String.Empty;

            DataTable dtData = null;

            int iCntBatch = 0;

            #region 이관전용자료

            strSql_Cols = "INSERT INTO `sale_d_trans` ( `transnum`, `ccode`,  `midx`, `seq`, `slip_type`, ";
            strSql_Cols += " `pcode`, `pname`, `pnorm`, `qty`, `price`, `sup_amt`, `vat`, `dc`, `tot_amt`, ";
            strSql_Cols += " `tax_type`, `scode`, `charge_code`, `gcode`, `box_qty`, `pce_qty`,  ";
            strSql_Cols += " `cost_amt`, `remarks`, `input_type`, `savepoint`, `taxno`, `origin_midx`, `origin_seq`,  ";
            strSql_Cols += " `data_created`, `data_creator`, `data_updated`, `data_updater`, `bowl_qty`)  ";
            strSql_Cols += " VALUES ";

            // The inner join drops detail rows that have no master. Rows come ordered by master
            // midx only, so the order within one master is whatever the server returns.
            sSql = "SELECT b.* FROM sale_m AS a ";
            sSql += " INNER JOIN sale_d AS b ON a.midx = b.midx ";
            sSql += " WHERE ";
            sSql += " a.ccode = " + _dtRow["code"].ToString();
            sSql += " ORDER BY a.midx ";
            dtData = this.m_db_S.GetDataTable(sSql, true, false);

            if (dtData != null && dtData.Rows.Count > 0)
            {
                sSql = string.Empty;

                for (int i = 0; i < dtData.Rows.Count; i++)
                {
                    if (iCntBatch == 0)
                    {
                        sSql = strSql_Cols;
                        sSql += "(";
                    }
                    else
                        sSql += " , (";

                    sSql += " " + _iTransNum.ToString();
                    sSql += " ," + _sCode;
                    sSql += " ," + dtData.Rows[i]["midx"]?.ToString();
                    sSql += " ," + dtData.Rows[i]["seq"]?.ToString();
                    sSql += " ," + dtData.Rows[i]["slip_type"]?.ToString();
                    sSql += " ," + dtData.Rows[i]["pcode"]?.ToString();
                    sSql += " ,'" + SqlEscape(dtData.Rows[i]["pname"].ToString()) + "'";
                    sSql += " ,'" + SqlEscape(dtData.Rows[i]["pnorm"].ToString()) + "'";
                    sSql += " ," + dtData.Rows[i]["qty"]?.ToString();
                    sSql += " ," + dtData.Rows[i]["price"]?.ToString();
                    sSql += " ," + dtData.Rows[i]["sup_amt"]?.ToString();
                    sSql += " ," + dtData.Rows[i]["vat"]?.ToString();
                    sSql += " ," + dtData.Rows[i]["dc"]?.ToString();
                    sSql += " ," + dtData.Rows[i]["tot_amt"]?.ToString();
                    sSql += " ," + dtData.Rows[i]["tax_type"]?.ToString();
                    sSql += " ,1";
                    sSql += " ,0";
                    sSql += " ,0";
                    sSql += " ," + dtData.Rows[i]["box_qty"]?.ToString();
                    sSql += " ," + dtData.Rows[i]["pce_qty"]?.ToString();
                    sSql += " ," + dtData.Rows[i]["cost_amt"]?.ToString();
                    sSql += " ,'" + SqlEscape(dtData.Rows[i]["remarks"].ToString()) + "'";
                    sSql += " ," + dtData.Rows[i]["input_type"]?.ToString();
                    sSql += " ," + dtData.Rows[i]["savepoint"]?.ToString();
                    sSql += " , null";
                    sSql += " ," + dtData.Rows[i]["origin_midx"]?.ToString();
                    sSql += " ," + dtData.Rows[i]["origin_seq"]?.ToString();
                    sSql += " ,now(), 0 ,now(), 0";
                    sSql += " ," + dtData.Rows[i]["bowl_qty"]?.ToString();
                    sSql += ")";

                    iCntBatch++;

                    if (iCntBatch == 10)
                    {
                        iCntBatch = 0;

                        if (m_db_E.ExecuteNonQuerySilent(sSql) < 0)
                            return false;

                        sSql = string.Empty;
                    }
                }

                if (sSql != "")
                {
                    if (m_db_E.ExecuteNonQuerySilent(sSql) < 0)
                        return false;
                }
            }

            #endregion

            return true;
        }   //이관전용자료 매출상세TBL 등록

        /// <summary>
        /// Copies sale_d_set_trans history, keeping transnum, midx and seq. Only data_created is
        /// set, because this insert has no creator or updater columns.
        /// </summary>
        private bool CopySale_D_Set_Table(DataRow _dtRow, string _sCode, string _sCode1)
        {
            string strSql_Cols = string.Empty;
            String sSql = String.Empty;

            DataTable dtData = null;

            int iCntBatch = 0;

            #region 이관자료

            strSql_Cols = "INSERT INTO `sale_d_set_trans` (`transnum`, `ccode`,  `midx`, `seq`, `pcode`, ";
            strSql_Cols += " `qty`, `unitqty`, `cost_amt`, `data_created`) ";
            strSql_Cols += " VALUES ";

            sSql = "SELECT * FROM sale_d_set_trans AS a ";
            sSql += " WHERE";
            sSql += " a.ccode = " + _dtRow["code"].ToString();
            sSql += " ORDER BY a.transnum, a.midx";
            // Read from the source's set history for the old code.
            dtData = this.m_db_S.GetDataTable(sSql, true, false);

            if (dtData != null && dtData.Rows.Count > 0)
            {
                sSql = string.Empty;

                for (int i = 0; i < dtData.Rows.Count; i++)
                {
                    if (iCntBatch == 0)
                    {
                        sSql = strSql_Cols;
                        sSql += "(";
                    }
                    else
                        sSql += " , (";

                    sSql += " " + dtData.Rows[i]["transnum"]?.ToString();
                    sSql += " ," + _sCode;
                    sSql += " ," + dtData.Rows[i]["midx"]?.ToString();
                    sSql += " ," + dtData.Rows[i]["seq"]?.ToString();
                    sSql += " ," + dtData.Rows[i]["pcode"]?.ToString();
                    sSql += " ," + dtData.Rows[i]["qty"]?.ToString();
                    sSql += " ," + dtData.Rows[i]["unitqty"]?.ToString();
                    sSql += " ," + dtData.Rows[i]["cost_amt"]?.ToString();
                    sSql += " ,now()";
                    sSql += ")";

                    iCntBatch++;

                    if (iCntBatch == 10)
                    {
                        iCntBatch = 0;

                        if (m_db_E.ExecuteNonQuerySilent(sSql) < 0)
                            return false;

                        sSql = string.Empty;
                    }
                }

                if (sSql != "")
                {
                    if (m_db_E.ExecuteNonQuerySilent(sSql) < 0)
                        return false;
                }
            }


            #endregion

            return true;
        }   //이관자료 매출상세세트TBL 이관

        /// <summary>
        /// Archives the set rows of this customer's sales under the new transfer number. A set row
        /// is matched to its detail by both midx and seq, and the detail to its master by midx.
        /// </summary>
        private bool InsertSale_D_Set_Table(DataRow _dtRow, string _sCode, string _sCode1, int _iTransNum)
        {
            string strSql_Cols = string.Empty;
            String sSql = String.Empty;

            DataTable dtData = null;

            int iCntBatch = 0;

            #region 이관전용자료

            strSql_Cols = "INSERT INTO `sale_d_set_trans` (`transnum`, `ccode`,  `midx`, `seq`, `pcode`, ";
            strSql_Cols += " `qty`, `unitqty`, `cost_amt`, `data_created`) ";
            strSql_Cols += " VALUES ";

            sSql = "SELECT c.* FROM sale_m AS a ";
            sSql += " INNER JOIN sale_d AS b ON a.midx = b.midx ";
            sSql += " INNER JOIN sale_d_set AS c on b.midx = c.midx and b.seq = c.seq ";
            sSql += " WHERE ";
            sSql += " a.ccode = " + _dtRow["code"].ToString();
            sSql += " ORDER BY a.midx ";
            // Only set rows whose detail and master both exist are returned.
            dtData = this.m_db_S.GetDataTable(sSql, true, false);

            if (dtData != null && dtData.Rows.Count > 0)
            {
                sSql = string.Empty;

                for (int i = 0; i < dtData.Rows.Count; i++)
                {
                    if (iCntBatch == 0)
                    {
                        sSql = strSql_Cols;
                        sSql += "(";
                    }
                    else
                        sSql += " , (";

                    sSql += " " + _iTransNum.ToString();
                    sSql += " ," + _sCode;
                    sSql += " ," + dtData.Rows[i]["midx"]?.ToString();
                    sSql += " ," + dtData.Rows[i]["seq"]?.ToString();
                    sSql += " ," + dtData.Rows[i]["pcode"]?.ToString();
                    sSql += " ," + dtData.Rows[i]["qty"]?.ToString();
                    sSql += " ," + dtData.Rows[i]["unitqty"]?.ToString();
                    sSql += " ," + dtData.Rows[i]["cost_amt"]?.ToString();
                    sSql += " ,now()";
                    sSql += ")";

                    iCntBatch++;

                    if (iCntBatch == 10)
                    {
                        iCntBatch = 0;

                        if (m_db_E.ExecuteNonQuerySilent(sSql) < 0)
                            return false;

                        sSql = string.Empty;
                    }
                }

                if (sSql != "")
                {
                    if (m_db_E.ExecuteNonQuerySilent(sSql) < 0)
                        return false;
                }
            }

            #endregion

            return true;
        }   //이관전용자료 매출상세세트TBL 등록

        /// <summary>
        /// Copies receive_trans history using a 39-column list, with ocode forced to 1. Several
        /// reference codes (billnote, card, bankbook, expiredate, taxno, accountbook) are written
        /// as null, and charge_code and gcode as 0.
        /// </summary>
        private bool CopyReceive_Table(DataRow _dtRow, string _sCode, string _sCode1)
        {
            string strSql_Cols = string.Empty;
            String sSql = String.Empty;

            DataTable dtData = null;

            int iCntBatch = 0;

            #region 이관자료

            strSql_Cols = "INSERT INTO `receive_trans` (`transnum`, `ccode`, `nidx`, `ocode`, `dealdate`, `dealtype`, `amount`, `dc`, `total`, ";
            strSql_Cols += " `fee`, `savepoint`, `usepoint`, `changemoney`,  ";
            strSql_Cols += " `subcode`, `submemo`, `billnote_code`, `card_code`, `bankbook_code`, `expiredate`, `charge_code`, `remarks`, `dealidx`, ";
            strSql_Cols += " `taxno`, `gcode`, `input_type`, `cancel_flag`, ";
            strSql_Cols += " `accountbook_code`, `ret_pair_nidx`, `approvaltype`, `pos_close_key`, `complexnum`, `dealidx2`, ";
            strSql_Cols += " `data_created`, `data_creator`, `data_updated`, `data_updater`, ";
            strSql_Cols += " `b_logcode`, `userstype`, `dealnum_recv`) ";
            strSql_Cols += " VALUES ";

            sSql = "SELECT * FROM receive_trans AS a ";
            sSql += " WHERE";
            sSql += " a.ccode = " + _dtRow["code"].ToString();
            sSql += " ORDER BY a.transnum, a.nidx";
            // Ordered by transnum, then nidx, so each earlier transfer's receipts stay together.
            dtData = this.m_db_S.GetDataTable(sSql, true, false);

            if (dtData != null && dtData.Rows.Count > 0)
            {
                sSql = string.Empty;

                for (int i = 0; i < dtData.Rows.Count; i++)
                {
                    if (iCntBatch == 0)
                    {
                        sSql = strSql_Cols;
                        sSql += "(";
                    }
                    else
                        sSql += " , (";

                    sSql += " " + dtData.Rows[i]["transnum"]?.ToString();
                    sSql += " ," + _sCode;
                    sSql += " ," + dtData.Rows[i]["nidx"]?.ToString();
                    sSql += " , 1";
                    // dealdate is written date-only, as yyyy-MM-dd.
                    sSql += " ,'" + System.Convert.ToDateTime(dtData.Rows[i]["dealdate"].ToString()).ToString("yyyy-MM-dd") + "'";
                    sSql += " ," + dtData.Rows[i]["dealtype"]?.ToString();
                    sSql += " ," + dtData.Rows[i]["amount"]?.ToString();
                    sSql += " ," + dtData.Rows[i]["dc"]?.ToString();
                    sSql += " ," + dtData.Rows[i]["total"]?.ToString();
                    sSql += " ," + dtData.Rows[i]["fee"]?.ToString();
                    sSql += " ," + dtData.Rows[i]["savepoint"]?.ToString();
                    sSql += " ," + dtData.Rows[i]["usepoint"]?.ToString();
                    sSql += " ," + dtData.Rows[i]["changemoney"]?.ToString();
                    sSql += " ,'" + SqlEscape(dtData.Rows[i]["subcode"].ToString()) + "'";
                    sSql += " ,'" + SqlEscape(dtData.Rows[i]["submemo"].ToString()) + "'";
                    // The four nulls and the 0 fill billnote_code, card_code, bankbook_code,
                    // expiredate and charge_code.
                    sSql += " , null";
                    sSql += " , null";
                    sSql += " , null";
                    sSql += " , null";
                    sSql += " , 0";
                    sSql += " ,'" + SqlEscape(dtData.Rows[i]["remarks"].ToString()) + "'";
                    // An empty dealidx, which is how NULL reads through ToString, is written as
                    // null; any other value goes in unquoted.
                    if (dtData.Rows[i]["dealidx"].ToString() == "")
                        sSql += " , null";
                    else
                        sSql += " , " + dtData.Rows[i]["dealidx"].ToString();
                    // taxno is null and gcode is 0.
                    sSql += " , null";
                    sSql += " , 0";
                    sSql += " ," + dtData.Rows[i]["input_type"]?.ToString();
                    sSql += " ," + dtData.Rows[i]["cancel_flag"]?.ToString();
                    // accountbook_code is null.
                    sSql += " , null";
                    sSql += " ," + dtData.Rows[i]["ret_pair_nidx"]?.ToString();
                    sSql += " ," + dtData.Rows[i]["approvaltype"]?.ToString();
                    sSql += " ," + dtData.Rows[i]["pos_close_key"]?.ToString();
                    // complexnum and userstype are always quoted, so a NULL in the source arrives
                    // as an empty string, not null.
                    sSql += " , '" + SqlEscape(dtData.Rows[i]["complexnum"]?.ToString()) + "'";
                    sSql += " ," + dtData.Rows[i]["dealidx2"]?.ToString();
                    sSql += " ,now(), 0 ,now(), 0";
                    sSql += " ," + dtData.Rows[i]["b_logcode"]?.ToString();
                    sSql += " , '" + SqlEscape(dtData.Rows[i]["userstype"]?.ToString()) + "'";
                    // dealnum_recv keeps NULL as null and is otherwise escaped and quoted.
                    if (dtData.Rows[i]["dealnum_recv"].ToString() == "")
                        sSql += " , null";
                    else
                        sSql += " , '" + SqlEscape(dtData.Rows[i]["dealnum_recv"].ToString()) + "'";
                    sSql += ")";

                    iCntBatch++;

                    if (iCntBatch == 10)
                    {
                        iCntBatch = 0;

                        if (m_db_E.ExecuteNonQuerySilent(sSql) < 0)
                            return false;

                        sSql = string.Empty;
                    }
                }

                if (sSql != "")
                {
                    if (m_db_E.ExecuteNonQuerySilent(sSql) < 0)
                        return false;
                }
            }

            #endregion

            return true;
        }    //이관자료 입금TBL 이관

        /// <summary>
        /// Archives the source's live receive rows for the old code into receive_trans under the
        /// new transfer number, with the same column rules as CopyReceive_Table.
        /// </summary>
        private bool InsertReceive_Table(DataRow _dtRow, string _sCode, string _sCode1, int _iTransNum)
        {
            string strSql_Cols = string.Empty;
            String sSql = String.Empty;

            DataTable dtData = null;

            int iCntBatch = 0;

            #region 이관전용자료

            strSql_Cols = "INSERT INTO `receive_trans` (`transnum`, `ccode`, `nidx`, `ocode`, `dealdate`, `dealtype`, `amount`, `dc`, `total`, ";
            strSql_Cols += " `fee`, `savepoint`, `usepoint`, `changemoney`,  ";
            strSql_Cols += " `subcode`, `submemo`, `billnote_code`, `card_code`, `bankbook_code`, `expiredate`, `charge_code`, `remarks`, `dealidx`, ";
            strSql_Cols += " `taxno`, `gcode`, `input_type`, `cancel_flag`, ";
            strSql_Cols += " `accountbook_code`, `ret_pair_nidx`, `approvaltype`, `pos_close_key`, `complexnum`, `dealidx2`, ";
            strSql_Cols += " `data_created`, `data_creator`, `data_updated`, `data_updater`, ";
            strSql_Cols += " `b_logcode`, `userstype`, `dealnum_recv`) ";
            strSql_Cols += " VALUES ";

            sSql = "SELECT * FROM receive AS a ";
            sSql += " WHERE ";
            sSql += " a.ccode = " + _dtRow["code"].ToString();
            sSql += " ORDER BY a.nidx ";
            // Read from the live receive table, ordered by nidx.
            dtData = this.m_db_S.GetDataTable(sSql, true, false);

            if (dtData != null && dtData.Rows.Count > 0)
            {
                sSql = string.Empty;

                for (int i = 0; i < dtData.Rows.Count; i++)
                {
                    if (iCntBatch == 0)
                    {
                        sSql = strSql_Cols;
                        sSql += "(";
                    }
                    else
                        sSql += " , (";

                    sSql += " " + _iTransNum.ToString();
                    sSql += " ," + _sCode;
                    sSql += " ," + dtData.Rows[i]["nidx"]?.ToString();
                    sSql += " , 1";
                    sSql += " ,'" + System.Convert.ToDateTime(dtData.Rows[i]["dealdate"].ToString()).ToString("yyyy-MM-dd") + "'";
                    sSql += " ," + dtData.Rows[i]["dealtype"]?.ToString();
                    sSql += " ," + dtData.Rows[i]["amount"]?.ToString();
                    sSql += " ," + dtData.Rows[i]["dc"]?.ToString();
                    sSql += " ," + dtData.Rows[i]["total"]?.ToString();
                    sSql += " ," + dtData.Rows[i]["fee"]?.ToString();
                    sSql += " ," + dtData.Rows[i]["savepoint"]?.ToString();
                    sSql += " ," + dtData.Rows[i]["usepoint"]?.ToString();
                    sSql += " ," + dtData.Rows[i]["changemoney"]?.ToString();
                    sSql += " ,'" + SqlEscape(dtData.Rows[i]["subcode"].ToString()) + "'";
                    sSql += " ,'" + SqlEscape(dtData.Rows[i]["submemo"].ToString()) + "'";
                    sSql += " , null";
                    sSql += " , null";
                    sSql += " , null";
                    sSql += " , null";
                    sSql += " , 0";
                    sSql += " ,'" + SqlEscape(dtData.Rows[i]["remarks"].ToString()) + "'";
                    if (dtData.Rows[i]["dealidx"].ToString() == "")
                        sSql += " , null";
                    else
                        sSql += " , " + dtData.Rows[i]["dealidx"].ToString();
                    sSql += " , null";
                    sSql += " , 0";
                    sSql += " ," + dtData.Rows[i]["input_type"]?.ToString();
                    sSql += " ," + dtData.Rows[i]["cancel_flag"]?.ToString();
                    sSql += " , null";
                    sSql += " ," + dtData.Rows[i]["ret_pair_nidx"]?.ToString();
                    sSql += " ," + dtData.Rows[i]["approvaltype"]?.ToString();
                    sSql += " ," + dtData.Rows[i]["pos_close_key"]?.ToString();
                    sSql += " , '" + SqlEscape(dtData.Rows[i]["complexnum"]?.ToString()) + "'";
                    sSql += " ," + dtData.Rows[i]["dealidx2"]?.ToString();
                    sSql += " ,now(), 0 ,now(), 0";
                    sSql += " ," + dtData.Rows[i]["b_logcode"]?.ToString();
                    sSql += " , '" + SqlEscape(dtData.Rows[i]["userstype"]?.ToString()) + "'";
                    if (dtData.Rows[i]["dealnum_recv"].ToString() == "")
                        sSql += " , null";
                    else
                        sSql += " , '" + SqlEscape(dtData.Rows[i]["dealnum_recv"].ToString()) + "'";
                    sSql += ")";

                    iCntBatch++;

                    if (iCntBatch == 10)
                    {
                        iCntBatch = 0;

                        if (m_db_E.ExecuteNonQuerySilent(sSql) < 0)
                            return false;

                        sSql = string.Empty;
                    }
                }

                if (sSql != "")
                {
                    if (m_db_E.ExecuteNonQuerySilent(sSql) < 0)
                        return false;
                }
            }

            #endregion

            return true;
        }    //이관전용자료 입비금TBL 등록

        /// <summary>
        /// Copies buy_m_trans history. Unlike sale_m_trans it has no email_send_date or
        /// pos_close_key column; otherwise the mapping matches CopySale_M_Table.
        /// </summary>
        private bool CopyBuy_M_Table(DataRow _dtRow, string _sCode, string _sCode1)
        {
            string strSql_Cols = string.Empty;
            String sSql = String.Empty;

            DataTable dtData = null;

            int iCntBatch = 0;

            #region 이관자료

            strSql_Cols = "INSERT INTO `buy_m_trans` (`transnum`, `ccode`, `midx`, `dealdate`, `dealseq`, `dealnum`, `ocode`, ";
            strSql_Cols += " `input_type`, `receipt_yn`, `receipt_date`, `remarks`, ";
            strSql_Cols += " `data_created`, `data_creator`, `data_updated`, `data_updater`) ";
            strSql_Cols += " VALUES ";

            sSql = "SELECT * FROM buy_m_trans AS a ";
            sSql += " WHERE";
            sSql += " a.ccode = " + _dtRow["code"].ToString();
            sSql += " ORDER BY a.transnum, a.midx";
            // Ordered by transnum, then midx.
            dtData = this.m_db_S.GetDataTable(sSql, true, false);

            if (dtData != null && dtData.Rows.Count > 0)
            {
                sSql = string.Empty;

                for (int i = 0; i < dtData.Rows.Count; i++)
                {
                    if (iCntBatch == 0)
                    {
                        sSql = strSql_Cols;
                        sSql += "(";
                    }
                    else
                        sSql += " , (";

                    sSql += " " + dtData.Rows[i]["transnum"]?.ToString();
                    sSql += " ," + _sCode;
                    sSql += " ," + dtData.Rows[i]["midx"]?.ToString();
                    sSql += " ,'" + System.Convert.ToDateTime(dtData.Rows[i]["dealdate"].ToString()).ToString("yyyy-MM-dd") + "'";
                    sSql += " ," + dtData.Rows[i]["dealseq"]?.ToString();
                    sSql += " ,'" + SqlEscape(dtData.Rows[i]["dealnum"]?.ToString()) + "'";
                    sSql += " ,1";
                    sSql += " ," + dtData.Rows[i]["input_type"]?.ToString();
                    sSql += " ," + dtData.Rows[i]["receipt_yn"]?.ToString();
                    // receipt_date keeps NULL as null and is otherwise written as yyyy-MM-dd
                    // HH:mm:ss.
                    if (dtData.Rows[i]["receipt_date"].ToString() == "")
                        sSql += " , null";
                    else
                        sSql += " , '" + System.Convert.ToDateTime(dtData.Rows[i]["receipt_date"].ToString()).ToString("yyyy-MM-dd HH:mm:ss") + "'";
                    sSql += " ,'" + SqlEscape(dtData.Rows[i]["remarks"].ToString()) + "'";
                    sSql += " ,now(), 0 ,now(), 0";
                    sSql += ")";

                    iCntBatch++;

                    if (iCntBatch == 10)
                    {
                        iCntBatch = 0;

                        if (m_db_E.ExecuteNonQuerySilent(sSql) < 0)
                            return false;

                        sSql = string.Empty;
                    }
                }

                if (sSql != "")
                {
                    if (m_db_E.ExecuteNonQuerySilent(sSql) < 0)
                        return false;
                }
            }

            #endregion

            return true;
        }   //이관자료 매입TBL 이관

        /// <summary>
        /// Archives the source's live buy_m rows for the old code under the new transfer number.
        /// </summary>
        private bool InsertBuy_M_Table(DataRow _dtRow, string _sCode, string _sCode1, int _iTransNum)
        {
            string strSql_Cols = string.Empty;
            String sSql = String.Empty;

            DataTable dtData = null;

            int iCntBatch = 0;

            #region 이관전용자료

            strSql_Cols = "INSERT INTO `buy_m_trans` (`transnum`, `ccode`, `midx`, `dealdate`, `dealseq`, `dealnum`, `ocode`, ";
            strSql_Cols += " `input_type`, `receipt_yn`, `receipt_date`, `remarks`, ";
            strSql_Cols += " `data_created`, `data_creator`, `data_updated`, `data_updater`) ";
            strSql_Cols += " VALUES ";

            sSql = "SELECT * FROM buy_m AS a ";
            sSql += " WHERE ";
            sSql += " a.ccode = " + _dtRow["code"].ToString();
            sSql += " ORDER BY a.midx ";
            // Read from the live buy_m table, ordered by midx.
            dtData = this.m_db_S.GetDataTable(sSql, true, false);

            if (dtData != null && dtData.Rows.Count > 0)
            {
                sSql = string.Empty;

                for (int i = 0; i < dtData.Rows.Count; i++)
                {
                    if (iCntBatch == 0)
                    {
                        sSql = strSql_Cols;
                        sSql += "(";
                    }
                    else
                        sSql += " , (";

                    sSql += " " + _iTransNum.ToString();
                    sSql += " ," + _sCode;
                    sSql += " ," + dtData.Rows[i]["midx"]?.ToString();
                    sSql += " ,'" + System.Convert.ToDateTime(dtData.Rows[i]["dealdate"].ToString()).ToString("yyyy-MM-dd") + "'";
                    sSql += " ," + dtData.Rows[i]["dealseq"]?.ToString();
                    sSql += " ,'" + SqlEscape(dtData.Rows[i]["dealnum"]?.ToString()) + "'";
                    sSql += " ,1";
                    sSql += " ," + dtData.Rows[i]["input_type"]?.ToString();
                    sSql += " ," + dtData.Rows[i]["receipt_yn"]?.ToString();
                    if (dtData.Rows[i]["receipt_date"].ToString() == "")
                        sSql += " , null";
                    else
                        sSql += " , '" + System.Convert.ToDateTime(dtData.Rows[i]["receipt_date"].ToString()).ToString("yyyy-MM-dd HH:mm:ss") + "'";
                    sSql += " ,'" + SqlEscape(dtData.Rows[i]["remarks"].ToString()) + "'";
                    sSql += " ,now(), 0 ,now(), 0";
                    sSql += ")";

                    iCntBatch++;

                    if (iCntBatch == 10)
                    {
                        iCntBatch = 0;

                        if (m_db_E.ExecuteNonQuerySilent(sSql) < 0)
                            return false;

                        sSql = string.Empty;
                    }
                }

                if (sSql != "")
                {
                    if (m_db_E.ExecuteNonQuerySilent(sSql) < 0)
                        return false;
                }
            }

            #endregion

            return true;
        }    //이관전용자료 매입TBL 등록

        /// <summary>
        /// Copies buy_d_trans history with the same 32-column mapping and fixed values as
        /// sale_d_trans.
        /// </summary>
        private bool CopyBuy_D_Table(DataRow _dtRow, string _sCode, string _sCode1)
        {
            string strSql_Cols = string.Empty;
            String sSql = String.Empty;

            DataTable dtData = null;

            int iCntBatch = 0;

            #region 이관자료

            strSql_Cols = "INSERT INTO `buy_d_trans` ( `transnum`, `ccode`,  `midx`, `seq`, `slip_type`, ";
            strSql_Cols += " `pcode`, `pname`, `pnorm`, `qty`, `price`, `sup_amt`, `vat`, `dc`, `tot_amt`, ";
            strSql_Cols += " `tax_type`, `scode`, `charge_code`, `gcode`, `box_qty`, `pce_qty`,  ";
            strSql_Cols += " `cost_amt`, `remarks`, `input_type`, `savepoint`, `taxno`, `origin_midx`, `origin_seq`,  ";
            strSql_Cols += " `data_created`, `data_creator`, `data_updated`, `data_updater`, `bowl_qty`)  ";
            strSql_Cols += " VALUES ";

            sSql = "SELECT * FROM buy_d_trans AS a ";
            sSql += " WHERE";
            sSql += " a.ccode = " + _dtRow["code"].ToString();
            sSql += " ORDER BY a.transnum, a.midx";
            // Ordered by transnum, then midx.
            dtData = this.m_db_S.GetDataTable(sSql, true, false);

            if (dtData != null && dtData.Rows.Count > 0)
            {
                sSql = string.Empty;

                for (int i = 0; i < dtData.Rows.Count; i++)
                {
                    if (iCntBatch == 0)
                    {
                        sSql = strSql_Cols;
                        sSql += "(";
                    }
                    else
                        sSql += " , (";

                    sSql += " " + dtData.Rows[i]["transnum"]?.ToString();
                    sSql += " ," + _sCode;
                    sSql += " ," + dtData.Rows[i]["midx"]?.ToString();
                    sSql += " ," + dtData.Rows[i]["seq"]?.ToString();
                    sSql += " ," + dtData.Rows[i]["slip_type"]?.ToString();
                    sSql += " ," + dtData.Rows[i]["pcode"]?.ToString();
                    sSql += " ,'" + SqlEscape(dtData.Rows[i]["pname"].ToString()) + "'";
                    sSql += " ,'" + SqlEscape(dtData.Rows[i]["pnorm"].ToString()) + "'";
                    sSql += " ," + dtData.Rows[i]["qty"]?.ToString();
                    sSql += " ," + dtData.Rows[i]["price"]?.ToString();
                    sSql += " ," + dtData.Rows[i]["sup_amt"]?.ToString();
                    sSql += " ," + dtData.Rows[i]["vat"]?.ToString();
                    sSql += " ," + dtData.Rows[i]["dc"]?.ToString();
                    sSql += " ," + dtData.Rows[i]["tot_amt"]?.ToString();
                    sSql += " ," + dtData.Rows[i]["tax_type"]?.ToString();
                    sSql += " ,1";
                    sSql += " ,0";
                    sSql += " ,0";
                    sSql += " ," + dtData.Rows[i]["box_qty"]?.ToString();
                    sSql += " ," + dtData.Rows[i]["pce_qty"]?.ToString();
                    sSql += " ," + dtData.Rows[i]["cost_amt"]?.ToString();
                    sSql += " ,'" + SqlEscape(dtData.Rows[i]["remarks"].ToString()) + "'";
                    sSql += " ," + dtData.Rows[i]["input_type"]?.ToString();
                    sSql += " ," + dtData.Rows[i]["savepoint"]?.ToString();
                    sSql += " , null";
                    sSql += " ," + dtData.Rows[i]["origin_midx"]?.ToString();
                    sSql += " ," + dtData.Rows[i]["origin_seq"]?.ToString();
                    sSql += " ,now(), 0 ,now(), 0";
                    sSql += " ," + dtData.Rows[i]["bowl_qty"]?.ToString();
                    sSql += ")";

                    iCntBatch++;

                    if (iCntBatch == 10)
                    {
                        iCntBatch = 0;

                        if (m_db_E.ExecuteNonQuerySilent(sSql) < 0)
                            return false;

                        sSql = string.Empty;
                    }
                }

                if (sSql != "")
                {
                    if (m_db_E.ExecuteNonQuerySilent(sSql) < 0)
                        return false;
                }
            }

            #endregion

            return true;
        }  //이관자료 매입상세TBL 이관

        /// <summary>
        /// Archives the buy_d rows of this customer's purchases, reached through buy_m because the
        /// customer filter is on the master.
        /// </summary>
        private bool InsertBuy_D_Table(DataRow _dtRow, string _sCode, string _sCode1, int _iTransNum)
        {
            string strSql_Cols = string.Empty;
            String sSql = String.Empty;

            DataTable dtData = null;

            int iCntBatch = 0;

            #region 이관전용자료

            strSql_Cols = "INSERT INTO `buy_d_trans` ( `transnum`, `ccode`,  `midx`, `seq`, `slip_type`, ";
            strSql_Cols += " `pcode`, `pname`, `pnorm`, `qty`, `price`, `sup_amt`, `vat`, `dc`, `tot_amt`, ";
            strSql_Cols += " `tax_type`, `scode`, `charge_code`, `gcode`, `box_qty`, `pce_qty`,  ";
            strSql_Cols += " `cost_amt`, `remarks`, `input_type`, `savepoint`, `taxno`, `origin_midx`, `origin_seq`,  ";
            strSql_Cols += " `data_created`, `data_creator`, `data_updated`, `data_updater`, `bowl_qty`)  ";
            strSql_Cols += " VALUES ";

            sSql = "SELECT b.* FROM buy_m AS a ";
            sSql += " INNER JOIN buy_d AS b ON a.midx = b.midx ";
            sSql += " WHERE ";
            sSql += " a.ccode = " + _dtRow["code"].ToString();
            sSql += " ORDER BY a.midx ";
            // The inner join drops detail rows that have no master.
            dtData = this.m_db_S.GetDataTable(sSql, true, false);

            if (dtData != null && dtData.Rows.Count > 0)
            {
                sSql = string.Empty;

                for (int i = 0; i < dtData.Rows.Count; i++)
                {
                    if (iCntBatch == 0)
                    {
                        sSql = strSql_Cols;
                        sSql += "(";
                    }
                    else
                        sSql += " , (";

                    sSql += " " + _iTransNum.ToString();
                    sSql += " ," + _sCode;
                    sSql += " ," + dtData.Rows[i]["midx"]?.ToString();
                    sSql += " ," + dtData.Rows[i]["seq"]?.ToString();
                    sSql += " ," + dtData.Rows[i]["slip_type"]?.ToString();
                    sSql += " ," + dtData.Rows[i]["pcode"]?.ToString();
                    sSql += " ,'" + SqlEscape(dtData.Rows[i]["pname"].ToString()) + "'";
                    sSql += " ,'" + SqlEscape(dtData.Rows[i]["pnorm"].ToString()) + "'";
                    sSql += " ," + dtData.Rows[i]["qty"]?.ToString();
                    sSql += " ," + dtData.Rows[i]["price"]?.ToString();
                    sSql += " ," + dtData.Rows[i]["sup_amt"]?.ToString();
                    sSql += " ," + dtData.Rows[i]["vat"]?.ToString();
                    sSql += " ," + dtData.Rows[i]["dc"]?.ToString();
                    sSql += " ," + dtData.Rows[i]["tot_amt"]?.ToString();
                    sSql += " ," + dtData.Rows[i]["tax_type"]?.ToString();
                    sSql += " ,1";
                    sSql += " ,0";
                    sSql += " ,0";
                    sSql += " ," + dtData.Rows[i]["box_qty"]?.ToString();
                    sSql += " ," + dtData.Rows[i]["pce_qty"]?.ToString();
                    sSql += " ," + dtData.Rows[i]["cost_amt"]?.ToString();
                    sSql += " ,'" + SqlEscape(dtData.Rows[i]["remarks"].ToString()) + "'";
                    sSql += " ," + dtData.Rows[i]["input_type"]?.ToString();
                    sSql += " ," + dtData.Rows[i]["savepoint"]?.ToString();
                    sSql += " , null";
                    sSql += " ," + dtData.Rows[i]["origin_midx"]?.ToString();
                    sSql += " ," + dtData.Rows[i]["origin_seq"]?.ToString();
                    sSql += " ,now(), 0 ,now(), 0";
                    sSql += " ," + dtData.Rows[i]["bowl_qty"]?.ToString();
                    sSql += ")";

                    iCntBatch++;

                    if (iCntBatch == 10)
                    {
                        iCntBatch = 0;

                        if (m_db_E.ExecuteNonQuerySilent(sSql) < 0)
                            return false;

                        sSql = string.Empty;
                    }
                }

                if (sSql != "")
                {
                    if (m_db_E.ExecuteNonQuerySilent(sSql) < 0)
                        return false;
                }
            }
            #endregion

            return true;
        }    //이관전용자료 매입상세TBL 등록

        /// <summary>
        /// Copies buy_d_set_trans history, keeping transnum, midx and seq.
        /// </summary>
        private bool CopyBuy_D_Set_Table(DataRow _dtRow, string _sCode, string _sCode1)
        {
            string strSql_Cols = string.Empty;
            String sSql = String.Empty;

            DataTable dtData = null;

            int iCntBatch = 0;

            #region 이관자료

            strSql_Cols = "INSERT INTO `buy_d_set_trans` ( `transnum`, `ccode`,  `midx`, `seq`, `pcode`, ";
            strSql_Cols += " `qty`, `unitqty`, `cost_amt`, `data_created`) ";
            strSql_Cols += " VALUES ";

            sSql = "SELECT * FROM buy_d_set_trans AS a ";
            sSql += " WHERE";
            sSql += " a.ccode = " + _dtRow["code"].ToString();
            sSql += " ORDER BY a.transnum, a.midx";
            // Read from the source's set history for the old code.
            dtData = this.m_db_S.GetDataTable(sSql, true, false);

            if (dtData != null && dtData.Rows.Count > 0)
            {
                sSql = string.Empty;

                for (int i = 0; i < dtData.Rows.Count; i++)
                {
                    if (iCntBatch == 0)
                    {
                        sSql = strSql_Cols;
                        sSql += "(";
                    }
                    else
                        sSql += " , (";

                    sSql += " " + dtData.Rows[i]["transnum"]?.ToString();
                    sSql += " ," + _sCode;
                    sSql += " ," + dtData.Rows[i]["midx"]?.ToString();
                    sSql += " ," + dtData.Rows[i]["seq"]?.ToString();
                    sSql += " ," + dtData.Rows[i]["pcode"]?.ToString();
                    sSql += " ," + dtData.Rows[i]["qty"]?.ToString();
                    sSql += " ," + dtData.Rows[i]["unitqty"]?.ToString();
                    sSql += " ," + dtData.Rows[i]["cost_amt"]?.ToString();
                    sSql += " ,now()";
                    sSql += ")";

                    iCntBatch++;

                    if (iCntBatch == 10)
                    {
                        iCntBatch = 0;

                        if (m_db_E.ExecuteNonQuerySilent(sSql) < 0)
                            return false;

                        sSql = string.Empty;
                    }
                }

                if (sSql != "")
                {
                    if (m_db_E.ExecuteNonQuerySilent(sSql) < 0)
                        return false;
                }
            }

            #endregion

            return true;
        }    //이관자료 매입상세세트TBL 이관

        /// <summary>
        /// Archives buy_d_set rows, matched to their detail by midx and seq, under the new transfer
        /// number.
        /// </summary>
        private bool InsertBuy_D_Set_Table(DataRow _dtRow, string _sCode, string _sCode1, int _iTransNum)
        {
            string strSql_Cols = string.Empty;
            String sSql = String.Empty;

            DataTable dtData = null;

            int iCntBatch = 0;

            #region 이관전용자료

            strSql_Cols = "INSERT INTO `buy_d_set_trans` ( `transnum`, `ccode`,  `midx`, `seq`, `pcode`, ";
            strSql_Cols += " `qty`, `unitqty`, `cost_amt`, `data_created`) ";
            strSql_Cols += " VALUES ";

            sSql = "SELECT c.* FROM buy_m AS a ";
            sSql += " INNER JOIN buy_d AS b ON a.midx = b.midx ";
            sSql += " INNER JOIN buy_d_set AS c on b.midx = c.midx and b.seq = c.seq ";
            sSql += " WHERE ";
            sSql += " a.ccode = " + _dtRow["code"].ToString();
            sSql += " ORDER BY a.midx ";
            // Only set rows whose detail and master both exist are returned.
            dtData = this.m_db_S.GetDataTable(sSql, true, false);

            if (dtData != null && dtData.Rows.Count > 0)
            {
                sSql = string.Empty;

                for (int i = 0; i < dtData.Rows.Count; i++)
                {
                    if (iCntBatch == 0)
                    {
                        sSql = strSql_Cols;
                        sSql += "(";
                    }
                    else
                        sSql += " , (";

                    sSql += " " + _iTransNum.ToString();
                    sSql += " ," + _sCode;
                    sSql += " ," + dtData.Rows[i]["midx"]?.ToString();
                    sSql += " ," + dtData.Rows[i]["seq"]?.ToString();
                    sSql += " ," + dtData.Rows[i]["pcode"]?.ToString();
                    sSql += " ," + dtData.Rows[i]["qty"]?.ToString();
                    sSql += " ," + dtData.Rows[i]["unitqty"]?.ToString();
                    sSql += " ," + dtData.Rows[i]["cost_amt"]?.ToString();
                    sSql += " ,now()";
                    sSql += ")";

                    iCntBatch++;

                    if (iCntBatch == 10)
                    {
                        iCntBatch = 0;

                        if (m_db_E.ExecuteNonQuerySilent(sSql) < 0)
                            return false;

                        sSql = string.Empty;
                    }
                }

                if (sSql != "")
                {
                    if (m_db_E.ExecuteNonQuerySilent(sSql) < 0)
                        return false;
                }
            }
            #endregion

            return true;
        }    //이관전용자료 매입상세세트TBL 등록

        /// <summary>
        /// Copies payment_trans history. Compared with receive it has no changemoney, cancel_flag,
        /// ret_pair_nidx, approvaltype or pos_close_key column, so the fixed nulls and zeros fall
        /// in different positions.
        /// </summary>
        private bool CopyPayment_Table(DataRow _dtRow, string _sCode, string _sCode1)
        {
            string strSql_Cols = string.Empty;
            String sSql = String.Empty;

            DataTable dtData = null;

            int iCntBatch = 0;

            #region 이관자료

            strSql_Cols = "INSERT INTO `payment_trans` (`transnum`, `ccode`, `nidx`, `ocode`, `dealdate`, `dealtype`, `amount`, `dc`, `total`, ";
            strSql_Cols += " `fee`, `savepoint`, `usepoint`,";
            strSql_Cols += " `subcode`, `submemo`, `billnote_code`, `card_code`, `bankbook_code`, `expiredate`, `charge_code`, `remarks`, `dealidx`, ";
            strSql_Cols += " `taxno`, `gcode`, `input_type`, ";
            strSql_Cols += " `accountbook_code`, `complexnum`, `dealidx2`, ";
            strSql_Cols += " `data_created`, `data_creator`, `data_updated`, `data_updater`, ";
            strSql_Cols += " `b_logcode`, `userstype`, `dealnum_recv`) ";
            strSql_Cols += " VALUES ";

            sSql = "SELECT * FROM payment_trans AS a ";
            sSql += " WHERE";
            sSql += " a.ccode = " + _dtRow["code"].ToString();
            sSql += " ORDER BY a.transnum, a.nidx";
            // Ordered by transnum, then nidx.
            dtData = this.m_db_S.GetDataTable(sSql, true, false);

            if (dtData != null && dtData.Rows.Count > 0)
            {
                sSql = string.Empty;

                for (int i = 0; i < dtData.Rows.Count; i++)
                {
                    if (iCntBatch == 0)
                    {
                        sSql = strSql_Cols;
                        sSql += "(";
                    }
                    else
                        sSql += " , (";

                    sSql += " " + dtData.Rows[i]["transnum"]?.ToString();
                    sSql += " ," + _sCode;
                    sSql += " ," + dtData.Rows[i]["nidx"]?.ToString();
                    sSql += " , 1";
                    sSql += " ,'" + System.Convert.ToDateTime(dtData.Rows[i]["dealdate"].ToString()).ToString("yyyy-MM-dd") + "'";
                    sSql += " ," + dtData.Rows[i]["dealtype"]?.ToString();
                    sSql += " ," + dtData.Rows[i]["amount"]?.ToString();
                    sSql += " ," + dtData.Rows[i]["dc"]?.ToString();
                    sSql += " ," + dtData.Rows[i]["total"]?.ToString();
                    sSql += " ," + dtData.Rows[i]["fee"]?.ToString();
                    sSql += " ," + dtData.Rows[i]["savepoint"]?.ToString();
                    sSql += " ," + dtData.Rows[i]["usepoint"]?.ToString();
                    sSql += " ,'" + SqlEscape(dtData.Rows[i]["subcode"].ToString()) + "'";
                    sSql += " ,'" + SqlEscape(dtData.Rows[i]["submemo"].ToString()) + "'";
                    // The four nulls and the 0 fill billnote_code, card_code, bankbook_code,
                    // expiredate and charge_code.
                    sSql += " , null";
                    sSql += " , null";
                    sSql += " , null";
                    sSql += " , null";
                    sSql += " , 0";
                    sSql += " ,'" + SqlEscape(dtData.Rows[i]["remarks"].ToString()) + "'";
                    if (dtData.Rows[i]["dealidx"].ToString() == "")
                        sSql += " , null";
                    else
                        sSql += " , " + dtData.Rows[i]["dealidx"].ToString();
                    sSql += " , null";
                    sSql += " , 0";
                    sSql += " ," + dtData.Rows[i]["input_type"]?.ToString();
                    // accountbook_code is null.
                    sSql += " , null";
                    sSql += " , '" + SqlEscape(dtData.Rows[i]["complexnum"]?.ToString()) + "'";
                    sSql += " ," + dtData.Rows[i]["dealidx2"]?.ToString();
                    sSql += " ,now(), 0 ,now(), 0";
                    sSql += " ," + dtData.Rows[i]["b_logcode"]?.ToString();
                    sSql += " , '" + SqlEscape(dtData.Rows[i]["userstype"]?.ToString()) + "'";
                    if (dtData.Rows[i]["dealnum_recv"].ToString() == "")
                        sSql += " , null";
                    else
                        sSql += " , '" + SqlEscape(dtData.Rows[i]["dealnum_recv"].ToString()) + "'";
                    sSql += ")";

                    iCntBatch++;

                    if (iCntBatch == 10)
                    {
                        iCntBatch = 0;

                        if (m_db_E.ExecuteNonQuerySilent(sSql) < 0)
                            return false;

                        sSql = string.Empty;
                    }
                }

                if (sSql != "")
                {
                    if (m_db_E.ExecuteNonQuerySilent(sSql) < 0)
                        return false;
                }
            }

            #endregion

            return true;
        }   //이관자료 출금TBL 이관

        /// <summary>
        /// Archives the source's live payment rows for the old code under the new transfer number;
        /// it is the last Insert step before CustSucc.
        /// </summary>
        private bool InsertPayment_Table(DataRow _dtRow, string _sCode, string _sCode1, int _iTransNum)
        {
            string strSql_Cols = string.Empty;
            String sSql = String.Empty;

            DataTable dtData = null;

            int iCntBatch = 0;

            #region 이관전용자료

            // Appending to the empty string gives the same prefix as the plain assignment used in
            // the other methods.
            strSql_Cols += "INSERT INTO `payment_trans` (`transnum`, `ccode`, `nidx`, `ocode`, `dealdate`, `dealtype`, `amount`, `dc`, `total`, ";
            strSql_Cols += " `fee`, `savepoint`, `usepoint`,";
            strSql_Cols += " `subcode`, `submemo`, `billnote_code`, `card_code`, `bankbook_code`, `expiredate`, `charge_code`, `remarks`, `dealidx`, ";
            strSql_Cols += " `taxno`, `gcode`, `input_type`, ";
            strSql_Cols += " `accountbook_code`, `complexnum`, `dealidx2`, ";
            strSql_Cols += " `data_created`, `data_creator`, `data_updated`, `data_updater`, ";
            strSql_Cols += " `b_logcode`, `userstype`, `dealnum_recv`) ";
            strSql_Cols += " VALUES ";

            sSql = "SELECT * FROM payment AS a ";
            sSql += " WHERE ";
            sSql += " a.ccode = " + _dtRow["code"].ToString();
            sSql += " ORDER BY a.nidx ";
            // Read from the live payment table, ordered by nidx.
            dtData = this.m_db_S.GetDataTable(sSql, true, false);

            if (dtData != null && dtData.Rows.Count > 0)
            {
                sSql = string.Empty;

                for (int i = 0; i < dtData.Rows.Count; i++)
                {
                    if (iCntBatch == 0)
                    {
                        sSql = strSql_Cols;
                        sSql += "(";
                    }
                    else
                        sSql += " , (";

                    sSql += " " + _iTransNum.ToString();
                    sSql += " ," + _sCode;
                    sSql += " ," + dtData.Rows[i]["nidx"]?.ToString();
                    sSql += " , 1";
                    sSql += " ,'" + System.Convert.ToDateTime(dtData.Rows[i]["dealdate"].ToString()).ToString("yyyy-MM-dd") + "'";
                    sSql += " ," + dtData.Rows[i]["dealtype"]?.ToString();
                    sSql += " ," + dtData.Rows[i]["amount"]?.ToString();
                    sSql += " ," + dtData.Rows[i]["dc"]?.ToString();
                    sSql += " ," + dtData.Rows[i]["total"]?.ToString();
                    sSql += " ," + dtData.Rows[i]["fee"]?.ToString();
                    sSql += " ," + dtData.Rows[i]["savepoint"]?.ToString();
                    sSql += " ," + dtData.Rows[i]["usepoint"]?.ToString();
                    sSql += " ,'" + SqlEscape(dtData.Rows[i]["subcode"].ToString()) + "'";
                    sSql += " ,'" + SqlEscape(dtData.Rows[i]["submemo"].ToString()) + "'";
                    sSql += " , null";
                    sSql += " , null";
                    sSql += " , null";
                    sSql += " , null";
                    sSql += " , 0";
                    sSql += " ,'" + SqlEscape(dtData.Rows[i]["remarks"].ToString()) + "'";
                    if (dtData.Rows[i]["dealidx"].ToString() == "")
                        sSql += " , null";
                    else
                        sSql += " , " + dtData.Rows[i]["dealidx"].ToString();
                    sSql += " , null";
                    sSql += " , 0";
                    sSql += " ," + dtData.Rows[i]["input_type"]?.ToString();
                    sSql += " , null";
                    sSql += " , '" + SqlEscape(dtData.Rows[i]["complexnum"]?.ToString()) + "'";
                    sSql += " ," + dtData.Rows[i]["dealidx2"]?.ToString();
                    sSql += " ,now(), 0 ,now(), 0";
                    sSql += " ," + dtData.Rows[i]["b_logcode"]?.ToString();
                    sSql += " , '" + SqlEscape(dtData.Rows[i]["userstype"]?.ToString()) + "'";
                    if (dtData.Rows[i]["dealnum_recv"].ToString() == "")
                        sSql += " , null";
                    else
                        sSql += " , '" + SqlEscape(dtData.Rows[i]["dealnum_recv"].ToString()) + "'";
                    sSql += ")";

                    iCntBatch++;

                    if (iCntBatch == 10)
                    {
                        iCntBatch = 0;

                        if (m_db_E.ExecuteNonQuerySilent(sSql) < 0)
                            return false;

                        sSql = string.Empty;
                    }
                }

                if (sSql != "")
                {
                    if (m_db_E.ExecuteNonQuerySilent(sSql) < 0)
                        return false;
                }
            }

            #endregion

            return true;
        }    //이관전용자료 출비금TBL 등록

        #region 예외처리

        /// <summary>
        /// Deletes the accounting-partner row by code, which holds the new code1. The result is not
        /// checked here, nor in any Del_ method.
        /// </summary>
        private void Del_Account_Cust(string _sCode, string _sCode1)
        {
            String sSql = String.Empty;

            sSql = "DELETE FROM `account_cust` WHERE  `code` = '" + _sCode1 + "'";
            this.m_db_E.ExecuteNonQuerySilent(sSql);
        }

        /// <summary>
        /// Removes every begin-balance month row written for the new ccode.
        /// </summary>
        private void Del_Customer_begin_balance(string _sCode, string _sCode1)
        {
            String sSql = String.Empty;

            sSql = "DELETE FROM `customer_begin_balance` WHERE `ccode` = " + _sCode;
            this.m_db_E.ExecuteNonQuerySilent(sSql);
        }

        /// <summary>
        /// Removes the target customer row by its generated code.
        /// </summary>
        private void Del_Customers(string _sCode, string _sCode1)
        {
            String sSql = String.Empty;

            sSql = "DELETE FROM `customers` WHERE `code` = " + _sCode;
            this.m_db_E.ExecuteNonQuerySilent(sSql);
        }

        /// <summary>
        /// Full clean-up used from the history copy onward: account_cust, then begin balances, then
        /// the customer. Rows already written to the _trans tables under the new code are not
        /// touched by it.
        /// </summary>
        private void Del_CustTotal(string _sCode, string _sCode1)
        {
            Del_Account_Cust(_sCode, _sCode1);
            Del_Customer_begin_balance(_sCode, _sCode1);
            Del_Customers(_sCode, _sCode1);
        }

        #endregion

        #region 마지막

        /// <summary>
        /// Final visibility swap: the source customer is hidden first, then the target one is
        /// shown. The source row is matched by the original code and the target row by the new one.
        /// </summary>
        private void CustSucc(DataRow _dtRow, string _sCode, string _sCode1)
        {
            string sSql = string.Empty;

            sSql = "UPDATE customers SET";
            sSql += " hidden = 1";
            sSql += " WHERE";
            sSql += " code = " + _dtRow["code"].ToString();

            m_db_S.ExecuteNonQuerySilent(sSql);

            sSql = "UPDATE customers SET";
            sSql += " hidden = 0";
            sSql += " WHERE";
            sSql += " code = " + _sCode;

            m_db_E.ExecuteNonQuerySilent(sSql);
        }

        #endregion

        #region 여러번 사용되는 함수 Start =============================================

        /// <summary>
        /// Builds a SELECT for the type constant. With a key it selects that customer by code.
        /// Without one, and for the other two types, WHERE 1 = 2 returns no rows, only the column
        /// layout. An unlisted type returns an empty string.
        /// </summary>
        private string GetSQL(int _iType, string _sKey = "")
        {
            String sSql = string.Empty;

            switch (_iType)
            {
                case EnumType.Customers:
                    sSql = "SELECT * FROM customers";
                    if (_sKey == "")
                        sSql += " WHERE 1 = 2";
                    else
                        sSql += " WHERE code = " + _sKey;
                    break;

                case EnumType.Customer_Begin_Balance:
                    sSql = "SELECT * FROM customer_begin_balance";
                    sSql += " WHERE 1 = 2";
                    break;

                case EnumType.Account_Cust:
                    sSql = "SELECT * FROM account_cust";
                    sSql += " WHERE 1 = 2";
                    break;
            }

            return sSql;
        }

        /// <summary>
        /// Returns the month to start balance repairs from, as YYYY-MM, or 0000-00 when none is
        /// known. The stored option value is read as six digits, yyyyMM. When _destDate is MinValue
        /// or falls after that month, the option itself is returned, for example 202401 as 2024-01.
        /// Otherwise the latest customer_begin_balance month at or before _destDate is looked up.
        /// </summary>
        private string GetLastBeginMonth(DateTime _destDate)
        {
            string strLastBeginMonth = string.Empty;
            strLastBeginMonth = m_db_S.GetMaxData("options", "optvalue", "optname = '최종기초년월'", false);

            if (strLastBeginMonth == string.Empty)
            {
                return "0000-00";
            }

            // DateTime.MinValue formats as 000101, so this parse also succeeds for the MinValue
            // case checked next.
            int iOrgStandardYYYYMM = int.Parse(_destDate.ToString("yyyyMM"));

            if (_destDate == DateTime.MinValue || iOrgStandardYYYYMM > int.Parse(strLastBeginMonth))
            {
                return string.Format("{0}-{1}", strLastBeginMonth.Substring(0, 4), strLastBeginMonth.Substring(4, 2));
            }

            string sQuery = string.Format("SELECT MAX(yyyymm) FROM customer_begin_balance WHERE yyyymm <= {0}", iOrgStandardYYYYMM);
            string sYyyymm = m_db_S.ExecuteScalar(sQuery, false);

            // An empty result or 0 means no month was found. Otherwise the dash goes after the
            // year, so 202306 becomes 2023-06.
            if (sYyyymm == string.Empty || sYyyymm == "0")
            {
                sYyyymm = "0000-00";
            }
            else
            {
                sYyyymm = sYyyymm.Insert(4, "-");
            }

            return sYyyymm;
        }

        /// <summary>
        /// Doubles backslashes and single quotes for values placed inside single-quoted SQL
        /// literals: It's becomes It''s and a\b becomes a\\b. Null is passed back unchanged, and
        /// concatenating it gives an empty literal.
        /// </summary>
        private static string SqlEscape(string _sValue)
        {
            if (_sValue == null)
                return null;

            return _sValue.Replace("\\", "\\\\").Replace("'", "''");
        }

        #endregion

        #region 메세지, 프로그래스바 표시

        /// <summary>
        /// Queues the message on the owning control's dispatcher with BeginInvoke and returns
        /// without waiting, so the worker thread keeps going. The catch only sees errors raised
        /// while queuing, such as a failed cast; an exception inside OutPutMsg shows up later on
        /// the UI thread. Callers pass an empty strErrMsg for progress notes and a short failure
        /// caption otherwise.
        /// </summary>
        private void RunPutMsg(string strMsg, string strErrMsg = "")
        {
            try
            {
                ((CustomersTransManageUC)_MainChild).Dispatcher.BeginInvoke(new Action(() =>
                {
                    ((CustomersTransManageUC)_MainChild).OutPutMsg(strMsg, strErrMsg);
                }));
            }
            catch (Exception Ex)
            {
                MessageBox.Show(Ex.ToString());
            }
        }

        /// <summary>
        /// Queues a progress update the same way. TransMain calls it once with true and a count,
        /// and TransCust calls it with false after each finished step, leaving the count at 0.
        /// </summary>
        private void RunProgress(bool _bInitYn, int _iCnt = 0)
        {
            try
            {
                ((CustomersTransManageUC)_MainChild).Dispatcher.BeginInvoke(new Action(() =>
                {
                    ((CustomersTransManageUC)_MainChild).OutProgress(_bInitYn, _iCnt);
                }));
            }
            catch (Exception Ex)
            {
                MessageBox.Show(Ex.ToString());
            }
        }
        #endregion
    }
}
