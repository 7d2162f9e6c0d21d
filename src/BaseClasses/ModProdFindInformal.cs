/*
 * Finds products for a product search and returns them as a DataTable, either a single resolved
 * product or the whole list of matches. GetProdFindTable clears the shared result, lets
 * SetEnvironment load user config, feature flags and the call's parameters into static fields, and
 * then, if asked, tries an exact barcode match through GetProdByBarCode. RefreshSheet then runs
 * the general text search, but only when the barcode pass did not already resolve a product. A
 * resolved row gets a default quantity and is copied into m_ReturnTable; a set product may instead
 * be expanded into its child rows by DataSelectSet. Every query starts from GetSqlSelect, and all
 * state is static, so searches must not overlap and SetEnvironment must run before the query
 * builders.
 */
using System;
using System.Linq;

using System.Windows;
using System.Windows.Forms;

using MjLib;
using MjWpfForms;

using System.Data;

using VALSALIN.DbObject;
using VALSALIN.UserControls;

namespace VALSALIN.BaseClasses
{
    /// <summary>
    /// Holds no instance state: every field below is overwritten on each GetProdFindTable call and
    /// read by the helper methods in between.
    /// </summary>
    public static class ModProdFindInformal
    {
        #region 필드

        /// <summary>
        /// Parameters of the current search, set by SetEnvironment or replaced by GetSqlSelect when
        /// it is given a non-null argument.
        /// </summary>
        private static ProductInformalFindWindow.Params m_parms;


        /// <summary>
        /// Keeps the list of searchable columns registered in SetEnvironment; its SelCount gates
        /// text filtering and its GetSQL builds the text condition in RefreshSheet.
        /// </summary>
        private static FindSetupWindow m_FindSetupWindow;

        /// <summary>
        /// User configuration of the search window; supplies chkSetOnly, cmbProduct, the limit box
        /// settings and the id prefix for the find setup configuration.
        /// </summary>
        private static IConfigManager m_cfgForm;

        /// <summary>
        /// Built in code and never shown; only its checked state and value are read, to cap how
        /// many rows a query returns.
        /// </summary>
        private static SearchLimitBox searchLimitBox;

        /// <summary>
        /// Result handed back to the caller: one resolved product, a set's child rows, the full
        /// match list, or null when a set product was refused or had no children.
        /// </summary>
        private static DataTable m_ReturnTable;

        /// <summary>
        /// Feature flags re-read from the database configuration on every call; they decide which
        /// filters and joins the queries include.
        /// </summary>
        private static bool m_bSetUseYn;
        private static bool m_bBoxUseYn;
        private static bool m_bCustProdView;
        private static bool m_bCustPCategoryView;
        private static bool m_bOfficeProdView;
        private static bool m_bOfficePCategoryView;

        /// <summary>
        /// Office code used in the product_d join and the event filter; falls back to 1 when the
        /// parameters carry no positive office.
        /// </summary>
        private static int m_iOcode;

        /// <summary>
        /// True once a single product has been resolved, even if m_ReturnTable ended up null;
        /// RefreshSheet returns at once when it is set.
        /// </summary>
        public static bool m_ReturnYn;
        #endregion

        #region GetProdFindTable() - 상품정보를 가져옴
        /// <summary>
        /// Runs the whole search and returns m_ReturnTable. The barcode pass is tried first; if it
        /// finds no row, or the user gives no valid choice among duplicates, the general search
        /// still runs on the same text.
        /// </summary>
        public static DataTable GetProdFindTable(object _parms)
        {
            // Both fields are static and would otherwise still hold the previous search's result.
            m_ReturnTable = null;
            m_ReturnYn = false;

            SetEnvironment(_parms);

            // The barcode pass runs only when the caller asks for it and there is text to match.
            if (m_parms.IsGetByBarCode && m_parms.FindText != string.Empty)
            {
                GetProdByBarCode();
            }

            // Always called: it returns at once when the barcode pass set m_ReturnYn, and
            // otherwise runs the general search.
            RefreshSheet();

            return m_ReturnTable;
        }

        #endregion

        #region _parms에 따른 환경 설정
        /// <summary>_parms에 따른 환경 설정</summary>
        private static void SetEnvironment(object _parms)
        {
            // Loaded on every call, so changes to the user's saved settings apply to the next
            // search.
            m_cfgForm = GMod.GetUserConfig("ProductInformalFindWindow", 1);


            // The find setup configuration id is derived from the window configuration id plus
            // "_FindSetup".
            m_FindSetupWindow = new FindSetupWindow(GVar.Db.DataBaseKind, GMod.GetUserConfig(m_cfgForm.GetID() + "_FindSetup", 1));

            m_bSetUseYn = GVar.ConfigDB.AddonProductSet;
            m_bBoxUseYn = GVar.ConfigDB.AddonBoxManage2;
            // bool.Parse accepts only "True" or "False" in any letter case; the default "False"
            // applies when the key is absent, and any other stored text throws FormatException.
            m_bCustProdView = bool.Parse(GVar.ConfigDB.GetValue("거래처별지정상품만검색", "False", false));
            m_bCustPCategoryView = bool.Parse(GVar.ConfigDB.GetValue("거래처별지정상품소분류만검색", "False", false));
            m_bOfficeProdView = bool.Parse(GVar.ConfigDB.GetValue("사업장별지정상품만검색", "False", false));
            m_bOfficePCategoryView = bool.Parse(GVar.ConfigDB.GetValue("사업장별지정상품소분류만검색", "False", false));

            // The limit box reads its checked state and row count from the window configuration.
            searchLimitBox = new SearchLimitBox();
            searchLimitBox.Name = "searchLimitBox";
            searchLimitBox.Setting(m_cfgForm);

            // With no parameters, a default Params built from an empty string is used.
            if (_parms == null)
            {
                m_parms = new ProductInformalFindWindow.Params("");
            }
            else
            {
                // Any object that is not a ProductInformalFindWindow.Params throws
                // InvalidCastException here.
                m_parms = (ProductInformalFindWindow.Params)_parms;
            }

            if (m_parms.Ocode > 0)
            {
                m_iOcode = m_parms.Ocode;
            }
            else
            {
                m_iOcode = 1;
            }

            // Code and barcode columns use the Text operator, while name, spec and remarks use
            // TextContain; GetSQL in RefreshSheet turns the selected columns into the text
            // condition.
            m_FindSetupWindow.AddA("a.code1", "상품코드", FindSetupWindow.OperatorType.Text, true);
            m_FindSetupWindow.AddA("a.code2", "관리코드", FindSetupWindow.OperatorType.Text, true);
            m_FindSetupWindow.AddA("a.name", "상품명", FindSetupWindow.OperatorType.TextContain, true);
            m_FindSetupWindow.AddA("a.norm", "규격", FindSetupWindow.OperatorType.TextContain, true);
            m_FindSetupWindow.AddA("a.remarks", "비고", FindSetupWindow.OperatorType.TextContain, true);
            m_FindSetupWindow.AddA("a.pce_bcode1", "낱개바코드1", FindSetupWindow.OperatorType.Text, true);
            m_FindSetupWindow.AddA("a.pce_bcode2", "낱개바코드2", FindSetupWindow.OperatorType.Text, true);
            m_FindSetupWindow.AddA("a.pce_bcode3", "낱개바코드3", FindSetupWindow.OperatorType.Text, true);
            m_FindSetupWindow.AddA("a.box_bcode1", "박스바코드1", FindSetupWindow.OperatorType.Text, true);
            m_FindSetupWindow.AddA("a.box_bcode2", "박스바코드2", FindSetupWindow.OperatorType.Text, true);
            m_FindSetupWindow.AddA("a.box_bcode3", "박스바코드3", FindSetupWindow.OperatorType.Text, true);

            // Bowl barcode columns exist only when bowl use is enabled, which matches the column
            // list in GetProdByBarCode.
            if (GVar.IsBowlUse)
            {
                m_FindSetupWindow.AddA("a.bowl_bcode1", "볼바코드1", FindSetupWindow.OperatorType.Text, true);
                m_FindSetupWindow.AddA("a.bowl_bcode2", "볼바코드2", FindSetupWindow.OperatorType.Text, true);
                m_FindSetupWindow.AddA("a.bowl_bcode3", "볼바코드3", FindSetupWindow.OperatorType.Text, true);
            }

            // Called after every AddA, so the full column list exists when the recent settings are
            // loaded.
            m_FindSetupWindow.LoadRecentSetting();
        }
        #endregion

        #region GetProdByBarCode() - 바코드로 상품을 가져옴
        /// <summary>
        /// 바코드로 상품을 가져옴
        /// </summary>
        private static void GetProdByBarCode()
        {
            string strSql;
            string strWhere = string.Empty;
            int iSelect = 0;
            bool isSelected = false;


            DataTable _table = null;

            // Every condition starts with " AND"; the first one is stripped later by Substring(4).
            // Product code 1 is always excluded.
            strWhere += " AND a.code <> 1";

            if (m_parms.IsShowHiddenData == false)
            {
                strWhere += " AND a.hidden = 0";
            }

            // Alias b is the product_d row for the office, joined in GetSqlSelect.
            if (m_bOfficeProdView)
            {
                strWhere += " AND b.hidden = 0";
            }

            // Rows with set_yn 1 are shown only when the set feature is on and the caller allows
            // set data; if chkSetOnly is also "True", only those rows remain.
            if (m_bSetUseYn)
            {
                if (m_parms.IsShowSetData == false)
                {
                    strWhere += " AND a.set_yn <> 1";
                }
                else if (m_cfgForm.GetValue("chkSetOnly", bool.FalseString) == bool.TrueString)
                {
                    strWhere += " AND a.set_yn = 1";
                }
            }
            else
            {
                strWhere += " AND a.set_yn <> 1";
            }


            // Rows with set_yn 2 are kept only when the box feature is on and the caller allows
            // box data.
            if (!m_bBoxUseYn)
            {
                strWhere += " AND a.set_yn <> 2";
            }
            else if (!m_parms.IsShowBoxData)
            {
                strWhere += " AND a.set_yn <> 2";
            }

            // An Event_Nidx of -1 means no event filter. Otherwise the search excludes products
            // already in that event, plus products in other non-hidden events of the same office.
            // Inside the subquery, the aliases a and b refer to the event tables.
            if (m_parms.Event_Nidx != -1)
            {
                strWhere += " AND a.code not in (";
                strWhere += " SELECT b.pcode ";
                strWhere += " FROM event_price AS a ";
                strWhere += " INNER JOIN event_x_product AS b ON a.nidx = b.nidx ";
                strWhere += " WHERE ";
                strWhere += " a.nidx = " + m_parms.Event_Nidx.ToString();
                strWhere += " UNION ALL ";
                strWhere += " SELECT b.pcode ";
                strWhere += " FROM event_price AS a ";
                strWhere += " INNER JOIN event_x_product AS b ON a.nidx = b.nidx ";
                strWhere += " WHERE ";
                strWhere += " a.nidx <> " + m_parms.Event_Nidx.ToString();
                strWhere += " AND a.ocode = " + m_iOcode.ToString();
                strWhere += " AND a.hidden = 0) ";
            }



            // Called without arguments, so it builds the SELECT from the current m_parms and
            // m_iOcode.
            strSql = GetSqlSelect();

            if (m_parms.FindText != string.Empty)
            {
                // The barcode condition is added only when at least one find column is selected.
                // Without it, every product that passes the other filters is returned. The columns
                // compared are fixed here and do not follow the user's selection.
                if (m_FindSetupWindow.SelCount() > 0)
                {
                    // Doubles single quotes for the SQL literal, so O'K becomes O''K.
                    string findText = m_parms.FindText.Replace("'", "''");

                    if (!GVar.IsBowlUse)
                    {
                        strWhere += " AND ( a.pce_bcode1 = '" + findText + "'";
                        strWhere += " OR a.pce_bcode2 = '" + findText + "'";
                        strWhere += " OR a.pce_bcode3 = '" + findText + "'";
                        strWhere += " OR a.box_bcode1 = '" + findText + "'";
                        strWhere += " OR a.box_bcode2 = '" + findText + "'";
                        strWhere += " OR a.box_bcode3 = '" + findText + "'";
                        strWhere += ")";
                    }
                    else
                    {
                        strWhere += " AND ( a.pce_bcode1 = '" + findText + "'";
                        strWhere += " OR a.pce_bcode2 = '" + findText + "'";
                        strWhere += " OR a.pce_bcode3 = '" + findText + "'";
                        strWhere += " OR a.box_bcode1 = '" + findText + "'";
                        strWhere += " OR a.box_bcode2 = '" + findText + "'";
                        strWhere += " OR a.box_bcode3 = '" + findText + "'";
                        strWhere += " OR a.bowl_bcode1 = '" + findText + "'";
                        strWhere += " OR a.bowl_bcode2 = '" + findText + "'";
                        strWhere += " OR a.bowl_bcode3 = '" + findText + "'";
                        strWhere += ")";
                    }
                }
            }

            // strWhere always holds at least the code filter. Substring(4) drops the leading "
            // AND", so " AND a.code <> 1 AND …" becomes "WHERE a.code <> 1 AND …".
            if (!string.IsNullOrEmpty(strWhere))
            {
                strSql = strSql + " WHERE" + strWhere.Substring(4);
            }

            // Ordering by code makes the numbering in the duplicate prompt follow product code
            // order.
            strSql += " ORDER BY a.code";

            if (searchLimitBox != null && searchLimitBox.IsChecked)
            {
                strSql = GVar.Db.MakeSqlLimit(strSql, searchLimitBox.GetIntValue());
            }

            if (_table != null)
            {
                _table.Dispose();
            }
            _table = GVar.Db.GetDataTable(strSql, true,false);

            // qty, bowl, box and piece start at 0, so the qty check below reads "0" for every
            // fresh row.
            if (_table != null)
            {
                DataColumn col_qty = new DataColumn("qty", typeof(double));
                col_qty.DefaultValue = 0;
                _table.Columns.Add(col_qty);

                DataColumn col_bowl = new DataColumn("bowl", typeof(double));
                col_bowl.DefaultValue = 0;
                _table.Columns.Add(col_bowl);

                DataColumn col_box = new DataColumn("box", typeof(double));
                col_box.DefaultValue = 0;
                _table.Columns.Add(col_box);

                DataColumn col_piece = new DataColumn("piece", typeof(double));
                col_piece.DefaultValue = 0;
                _table.Columns.Add(col_piece);

            }

            // The primary key on code is what lets Rows.Find(code) locate the chosen row further
            // down.
            GVar.Db.CreateTablePrimaryKey(_table, "code");

            // Several products share the barcode, so the user is asked to type the 1-based number
            // of one of them from a listed menu.
            if (_table.Rows.Count > 1)
            {
                string msg = "동일한 바코드(" + m_parms.FindText + ")가 발견되었습니다.\n";
                msg += "선택할 상품 번호를 입력하세요.\n\n";
                msg += "------------------------------------------\n";
                msg += "  (상품코드) (관리코드) 상품명(규격)\n";
                msg += "------------------------------------------\n";

                int iCount = 1;

                foreach (DataRow row in _table.Rows)
                {
                    string sName = row["name"].ToString();
                    if (row["norm"].ToString() != string.Empty)
                    {
                        sName = sName + "(" + row["norm"].ToString() + ")";
                    }

                    // Each line reads like "2. (code1) (code2) name(norm)", and the spec is added
                    // only when norm is not empty.
                    msg = msg + iCount.ToString() + ". (" + row["code1"].ToString() + ") (" + row["code2"].ToString() + ") " + sName + "\n";

                    iCount++;
                }

                string sReturnValue = MjWpfForms.InputBox.Show((MainWindow)System.Windows.Application.Current.MainWindow, msg, "", "");


                int intOut;
                // Only an integer from 1 to Rows.Count counts as a choice. For example, with three
                // rows, "2" gives iSelect 1, while "4", "abc" or an empty reply leave isSelected
                // false, and nothing is resolved here.
                isSelected = int.TryParse(sReturnValue, out intOut) && intOut >= 1 && intOut <= _table.Rows.Count;
                if (isSelected)
                {
                    iSelect = intOut - 1;
                }
            }

            // With zero rows neither test holds, so the method ends with m_ReturnYn still false.
            if (_table.Rows.Count == 1 || isSelected)
            {
                // The default quantity depends on which barcode matched: a piece barcode gives 1,
                // and a box or bowl barcode gives packqty or bowlpackqty when that feature is on
                // and the pack size is non-zero, otherwise 1. For example, a box barcode with
                // packqty 12 and box use on gives qty 12. If no barcode column equals FindText,
                // qty stays 0.
                if (!m_parms.IsQtyDefaultZero && int.Parse(_table.Rows[iSelect]["qty"].ToString()) == 0)
                {
                    if ((_table.Rows[iSelect]["pce_bcode1"].ToString() == m_parms.FindText) ||

                    (_table.Rows[iSelect]["pce_bcode2"].ToString() == m_parms.FindText) ||

                    (_table.Rows[iSelect]["pce_bcode3"].ToString() == m_parms.FindText))
                    {
                        _table.Rows[iSelect]["qty"] = 1;
                    }
                    else if ((_table.Rows[iSelect]["box_bcode1"].ToString() == m_parms.FindText) ||

                       (_table.Rows[iSelect]["box_bcode2"].ToString() == m_parms.FindText) ||

                       (_table.Rows[iSelect]["box_bcode3"].ToString() == m_parms.FindText))
                    {
                        if (double.Parse(_table.Rows[iSelect]["packqty"].ToString()) != 0)
                        {
                            if (GVar.IsBoxUse)
                            {
                                _table.Rows[iSelect]["qty"] = 1 * double.Parse(_table.Rows[iSelect]["packqty"].ToString());
                            }
                            else
                            {
                                _table.Rows[iSelect]["qty"] = 1;
                            }
                        }
                        else
                        {
                            _table.Rows[iSelect]["qty"] = 1;
                        }
                    }
                    else if ((_table.Rows[iSelect]["bowl_bcode1"].ToString() == m_parms.FindText) ||

                       (_table.Rows[iSelect]["bowl_bcode2"].ToString() == m_parms.FindText) ||

                       (_table.Rows[iSelect]["bowl_bcode3"].ToString() == m_parms.FindText))
                    {
                        if (double.Parse(_table.Rows[iSelect]["bowlpackqty"].ToString()) != 0)
                        {
                            if (GVar.IsBowlUse)
                            {
                                _table.Rows[iSelect]["qty"] = 1 * double.Parse(_table.Rows[iSelect]["bowlpackqty"].ToString());
                            }
                            else
                            {
                                _table.Rows[iSelect]["qty"] = 1;
                            }
                        }
                        else
                        {
                            _table.Rows[iSelect]["qty"] = 1;
                        }
                    }
                }
                // Commits the qty edit, so the copy made by ImportRow carries Unchanged state.
                _table.AcceptChanges();

                string code = _table.Rows[iSelect]["code"].ToString();
                // This quantity becomes the multiplier for child quantities when a set is
                // expanded.
                int qty = int.Parse(_table.Rows[iSelect]["qty"].ToString());

                // Clone copies only the schema, including the added columns, so the result starts
                // empty.
                m_ReturnTable = _table.Clone();

                // A set_yn of "0" is imported as is. For "1", IsProdSetMulti switches to child
                // expansion, which IsProdSetNoSelect forbids. Without IsProdSetMulti the set row
                // itself is returned. Any other value, such as a box product, is also imported
                // unchanged.
                if (_table.Rows[iSelect]["set_yn"].ToString() == "0")
                {
                    m_ReturnTable.ImportRow(_table.Rows.Find(code));
                }
                else if (_table.Rows[iSelect]["set_yn"].ToString() == "1")
                {
                    if (m_parms.IsProdSetMulti)
                    {
                        if (m_parms.IsProdSetNoSelect)
                        {
                            // The refusal is shown to the user, and the caller receives null.
                            System.Windows.MessageBox.Show("세트상품을 입력할 수 없습니다\n\n전표의 마지막줄만 세트상품 입력이 가능합니다.", "확인");

                            m_ReturnTable = null;
                        }
                        else
                        {
                            // DataSelectSet writes the child rows straight into m_ReturnTable,
                            // which must already be the clone made above.
                            if (!DataSelectSet(code, qty))
                            {
                                m_ReturnTable = null;
                            }
                        }
                    }
                    else
                    {
                        m_ReturnTable.ImportRow(_table.Rows.Find(code));
                    }
                }
                else
                {
                    m_ReturnTable.ImportRow(_table.Rows.Find(code));
                }
                // Set even when m_ReturnTable was nulled above, so RefreshSheet does not search
                // again and the caller gets null.
                m_ReturnYn = true;
            }
        }
        #endregion

        #region RefreshSheet() - 상품검색 결과를 시트로 표시
        /// <summary>
        /// 상품검색 결과를 시트로 표시
        /// </summary>
        private static void RefreshSheet()
        {
            // A barcode match already resolved the product, and m_ReturnTable must not be
            // replaced.
            if (m_ReturnYn)
            {
                return;
            }

            DataTable _table = null;
            string strSql;
            string strWhere = string.Empty;

            strWhere += " AND a.code <> 1";

            if (m_parms.IsShowHiddenData == false)
            {
                strWhere += " AND a.hidden = 0";
            }

            if (m_bOfficeProdView)
            {
                strWhere += " AND b.hidden = 0";
            }


            // With empty text and a positive saved cmbProduct value, results are limited to
            // categories whose code2 starts with that number; for example "3" adds c.code2 LIKE
            // '3%'. The default "-1" skips this filter.
            if (m_parms.FindText == "" && int.Parse(m_cfgForm.GetValue("cmbProduct", "-1")) > 0)
            {
                strWhere += " AND c.code2 LIKE '" + int.Parse(m_cfgForm.GetValue("cmbProduct", "-1")).ToString() + "%'";
            }


            if (m_bSetUseYn)
            {
                if (m_parms.IsShowSetData == false)
                {
                    strWhere += " AND a.set_yn <> 1";
                }
                else if (m_cfgForm.GetValue("chkSetOnly", bool.FalseString) == bool.TrueString)
                {
                    strWhere += " AND a.set_yn = 1";
                }
            }
            else
            {
                strWhere += " AND a.set_yn <> 1";
            }


            if (!m_bBoxUseYn)
            {
                strWhere += " AND a.set_yn <> 2";
            }
            else if (!m_parms.IsShowBoxData)
            {
                strWhere += " AND a.set_yn <> 2";
            }

            if (m_parms.Event_Nidx != -1)
            {
                strWhere += " AND a.code not in (";
                strWhere += " SELECT b.pcode ";
                strWhere += " FROM event_price AS a ";
                strWhere += " INNER JOIN event_x_product AS b ON a.nidx = b.nidx ";
                strWhere += " WHERE ";
                strWhere += " a.nidx = " + m_parms.Event_Nidx.ToString();
                strWhere += " UNION ALL ";
                strWhere += " SELECT b.pcode ";
                strWhere += " FROM event_price AS a ";
                strWhere += " INNER JOIN event_x_product AS b ON a.nidx = b.nidx ";
                strWhere += " WHERE ";
                strWhere += " a.nidx <> " + m_parms.Event_Nidx.ToString();
                strWhere += " AND a.ocode = " + m_iOcode.ToString();
                strWhere += " AND a.hidden = 0) ";
            }

            strSql = GetSqlSelect();

            if (m_parms.FindText != string.Empty)
            {
                if (m_FindSetupWindow.SelCount() > 0)
                {
                    // GetSQL combines the selected columns; the parentheses keep its internal ORs
                    // from mixing with the preceding ANDs.
                    strWhere += " AND (" + m_FindSetupWindow.GetSQL(m_parms.FindText, false, false) + ")";
                }
            }

            if (!string.IsNullOrEmpty(strWhere))
            {
                strSql = strSql + " WHERE" + strWhere.Substring(4);
            }

            strSql += " ORDER BY a.code";

            if (searchLimitBox != null && searchLimitBox.IsChecked)
            {
                strSql = GVar.Db.MakeSqlLimit(strSql, searchLimitBox.GetIntValue());
            }

            if (_table != null)
            {
                _table.Dispose();
            }
            _table = GVar.Db.GetDataTable(strSql, true,false);

            // Only qty is added here, unlike the four columns in the barcode pass.
            if (_table != null)
            {
                DataColumn col_qty = new DataColumn("qty", typeof(double));
                col_qty.DefaultValue = 0;
                _table.Columns.Add(col_qty);
            }

            GVar.Db.CreateTablePrimaryKey(_table, "code");

            // A single match is resolved automatically. Its quantity comes from packqty when box
            // use is on and packqty is non-zero, and is 1 otherwise; bowl pack sizes are not
            // considered on this path.
            if (_table.Rows.Count == 1)
            {
                if (!m_parms.IsQtyDefaultZero && int.Parse(_table.Rows[0]["qty"].ToString()) == 0)
                {
                    if (double.Parse(_table.Rows[0]["packqty"].ToString()) != 0)
                    {
                        if (GVar.IsBoxUse)
                        {
                            _table.Rows[0]["qty"] = 1 * double.Parse(_table.Rows[0]["packqty"].ToString());
                        }
                        else
                        {
                            _table.Rows[0]["qty"] = 1;
                        }
                    }
                    else
                    {
                        _table.Rows[0]["qty"] = 1;
                    }
                }
                _table.AcceptChanges();

                string code = _table.Rows[0]["code"].ToString();
                int qty = int.Parse(_table.Rows[0]["qty"].ToString());

                m_ReturnTable = _table.Clone();

                if (_table.Rows[0]["set_yn"].ToString() == "0")
                {
                    m_ReturnTable.ImportRow(_table.Rows.Find(code));
                }
                else if (_table.Rows[0]["set_yn"].ToString() == "1")
                {
                    if (m_parms.IsProdSetMulti)
                    {
                        if (m_parms.IsProdSetNoSelect)
                        {
                            System.Windows.MessageBox.Show("세트상품을 입력할 수 없습니다\n\n전표의 마지막줄만 세트상품 입력이 가능합니다.", "확인");

                            m_ReturnTable = null;
                        }
                        else
                        {
                            if (!DataSelectSet(code, qty))
                            {
                                m_ReturnTable = null;
                            }
                        }
                    }
                    else
                    {
                        m_ReturnTable.ImportRow(_table.Rows.Find(code));
                    }
                }
                else
                {
                    m_ReturnTable.ImportRow(_table.Rows.Find(code));
                }
                // Marks the search as resolved; the caller receives the single row or the set's
                // children, or null when the set was refused or had no children.
                m_ReturnYn = true;
                return;
            }
            else
                m_ReturnTable = _table;
        }
        #endregion

        #region GetSqlSelect() - 상품검색용 Select Sql 문
        /// <summary>
        /// 상품검색용 Select Sql 문
        /// </summary>
        /// <returns></returns>
        public static string GetSqlSelect(ProductInformalFindWindow.Params _parms = null, int ocode = -1)
        {
            if (_parms != null) m_parms = _parms;
            if (ocode != -1) m_iOcode = ocode;

            string strSql = string.Empty;

            // The inner join on product_d limits results to products with a row for the current
            // office. The stock join uses the parameters' Scode, and ifnull makes jqty 0 when
            // there is no stock row. lastdate, lastqnt and lastyn are constant placeholder
            // columns.
            strSql = @"SELECT a.*, 
                               b.pcode, b.ocode, b.buyprice, b.saleprice, b.baseprice, 
                               b.min_optimum_qty AS min_optimum_qty, b.max_optimum_qty AS max_optimum_qty, 
                               b.loadplace as loadplace, b.sale_charge_code, 
		                       b.pointrate, b.data_updated, b.data_updater, 
		                       c.lv, 
		                       d.comp_name as cust_buy_name, 
                               ifnull(e.qty,0) as jqty,
                               h.name as tax_name, 
                                '' as lastdate, 
                                '' as lastqnt , 
                                '0' as lastyn,
                                j.name as maker_code_name
                        FROM product_m as a 
                        INNER JOIN product_d as b ON a.code = b.pcode AND b.ocode = " + m_iOcode.ToString() + @"
                        INNER JOIN product_category as c on a.prod_cate_code = c.code 
                        INNER JOIN code_dictionary as h on a.tax_yn = h.code and h.cate_code = 4 
                        INNER JOIN product_maker as j on a.maker_code = j.code 
                        LEFT JOIN customers as d on b.cust_buy_code_d = d.code 
                        LEFT JOIN stock_current as e on a.code = e.pcode and b.ocode = e.ocode and e.scode = " + m_parms.Scode.ToString();

            // 거래처별 지정등록상품
            if (m_parms.BizMode != BizMode.BOTH
                && m_bCustProdView && m_parms.Ccode != 0 && IsCustProdYN(m_parms.Ccode))
            {
                // Limits results to the customer's assigned products. This applies only outside
                // BOTH mode, with a non-zero customer who has at least one assignment, so a
                // customer with none still sees all products.
                strSql += " INNER JOIN customer_x_product as f ON f.pcode = a.code and f.ccode = " + m_parms.Ccode.ToString();
            }



            // 거래처별 지정등록상품 > 소분류
            if (m_bCustPCategoryView && IsCustProdCateYN(m_parms.Ccode))
            {
                // Keeps only level-2 categories assigned to the customer for the current business
                // type. It is skipped when the customer has no category rows at all.
                strSql += " INNER JOIN customer_x_product_category as g on " +
                           " c.code = g.prod_cate_code and c.lv = 2 and g.ccode =" + m_parms.Ccode.ToString() +
                           " and g.biztype = " + ((int)m_parms.BizMode).ToString();
            }


            // 사업장별 지정등록상품 > 소분류
            if (m_bOfficePCategoryView && ProductCategoryTable.GetOfficeXProudctCateogry(m_iOcode))
            {
                // Limits results to the office's assigned categories when that flag is on and
                // GetOfficeXProudctCateogry reports true for the office.
                strSql += " INNER JOIN office_x_product_category as i on " +
                          " c.code = i.prod_cate_code and i.ocode = " + m_iOcode.ToString();
            }

            return strSql;
        }
        #endregion

        #region IsCustProdYN() - 거래처별 지정상품 테이블에 입력된 상품인지 확인
        /// <summary>
        /// 거래처별 지정상품 테이블에 입력된 상품인지 확인
        /// </summary>
        /// <param name="_Ccode"></param>
        /// <returns></returns>
        private static bool IsCustProdYN(int _Ccode)
        {
            string strSql = @"select ccode 
                              from customer_x_product 
                              where ccode = " + _Ccode.ToString();

            if (GVar.Db.GetDataTable(strSql, true, false).Rows.Count == 0) return false;

            return true;

        }
        #endregion

        #region IsCustProdCateYN() - 거래처별 지정상품 소분류 테이블에 입력된 상품인지 확인
        /// <summary>
        /// 거래처별 지정상품 소분류 테이블에 입력된 상품인지 확인
        /// </summary>
        /// <param name="_Ccode"></param>
        /// <returns></returns>
        private static bool IsCustProdCateYN(int _Ccode)
        {
            string strSql = @"select nidx 
                              from customer_x_product_category
                              where ccode = " + _Ccode.ToString();

            if (GVar.Db.GetDataTable(strSql, true, false).Rows.Count == 0) return false;

            return true;

        }
        #endregion


        #region DataSelectSet() - 세트상품 조회
        /// <summary>
        /// 세트상품 조회
        /// </summary>
        /// <param name="_sCode"></param>
        /// <param name="_iqty"></param>
        /// <returns></returns>
        private static bool DataSelectSet(string _sCode, int _iqty)
        {
            string strSql = GetSqlSelect();
            DataTable _table;

            // GetSqlSelect ends without a WHERE, so this clause starts one. The hidden, set, box
            // and event filters of the search are not applied to child products.
            strSql = strSql + " where a.code in (select ps.child_pcode from product_set as ps where ps.parent_pcode = " + _sCode + ")";

            // Restricts the office directly from the parameters, falling back to 1 just as
            // SetEnvironment does.
            if (m_parms.Ocode > 0)
            {
                strSql = strSql + " AND b.ocode = " + m_parms.Ocode.ToString();
            }
            else
            {
                strSql += " AND b.ocode = 1";
            }

            _table = GVar.Db.GetDataTable(strSql, true,false);


            if (_table != null)
            {
                DataColumn col_qty = new DataColumn("qty", typeof(double));
                col_qty.DefaultValue = 0;
                _table.Columns.Add(col_qty);
            }

            if (_table.Rows.Count == 0)
            {
                return false;
            }

            for (int cnt = 0; cnt < _table.Rows.Count; cnt++)
            {
                string strChildQty = string.Empty;
                DataRow _NewRow = _table.Rows[cnt];

                // The child code goes through int.Parse before being placed in the SQL, so it must
                // be numeric.
                strSql = "select ps.child_qty from product_set as ps where ps.parent_pcode = " + _sCode + " and child_pcode = " + int.Parse(_NewRow["code"].ToString()).ToString();

                strChildQty = GVar.Db.ExecuteScalar(strSql,false).ToString();


                // An empty child_qty is treated as 1.
                if (strChildQty == "")
                {
                    strChildQty = "1";
                }


                // For example, a parent quantity of 2 and a child_qty of 3 give 6.
                _NewRow["qty"] = _iqty * double.Parse(strChildQty);

                // ImportRow copies the row with its qty into the result, so the caller receives
                // children and not the set row itself.
                m_ReturnTable.ImportRow(_NewRow);

            }

            return true;
        }
        #endregion



    }
}
