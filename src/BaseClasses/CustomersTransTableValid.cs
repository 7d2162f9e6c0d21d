/*
 * Makes sure one agency's MySQL database holds the tables that store transferred-customer data:
 * opening balances, sale and purchase masters, details and set components, and receipts and
 * payments. TableValid is the only public entry point. It stores the agency row, opens a
 * connection from that row's address, database name and derived user id, runs CreateTransTable,
 * and then closes the connection. CreateTransTable sends CREATE TABLE only for tables that do not
 * exist yet, in an order where every referenced parent table is created before its child. The
 * connection and the row live in static fields that the three steps share.
 */
namespace VALSALIN.BaseClasses
{
    using System.Data;
    using MjLib.DB;

    /// <summary>
    /// Static, so it has no per-call instance: every call works through the two static fields
    /// below, and two overlapping calls would overwrite each other's row and connection.
    /// </summary>
    public static class CustomersTransTableValid
    {
        /// <summary>
        /// Agency row passed to TableValid; DB_Open reads the server address, database name and
        /// login id from it.
        /// </summary>
        static DataRow m_nRow;
        /// <summary>
        /// Connection opened by DB_Open, used by CreateTransTable and closed by DB_Close. It is
        /// replaced with a new DbMySQL on each open.
        /// </summary>
        static Database m_db = null;

        /// <summary>
        /// Returns false only when the connection cannot be opened, and in that case nothing is
        /// created or closed. Otherwise it returns true after CreateTransTable has run, whether the
        /// tables were created now or already existed. The row must carry the agency_dbip,
        /// agency_id and agency_dbname columns; the DataRow indexer throws if any of them is
        /// missing.
        /// </summary>
        public static bool TableValid(DataRow nRow)
        {
            // Must be stored before DB_Open, which reads the connection settings from this field
            // and not from a parameter.
            m_nRow = nRow;

            // Stops early on a failed open. DB_Close is skipped here because there is no open
            // connection to close.
            if (!DB_Open()) { return false; }

            // Needs the open connection in m_db, so it can only run between DB_Open and DB_Close.
            CreateTransTable();

            // Closes only after every CREATE TABLE has been sent.
            DB_Close();
            return true;
        }

        /// <summary>
        /// DB Open
        /// </summary>
        static bool DB_Open()
        {
            // p holds the password, first in encrypted form and then decrypted; t holds the extra
            // connection options.
            string p;
            string t;

            string ip = m_nRow["agency_dbip"].ToString();
            // The login user is the agency id with the "_sg" suffix added, not the agency id
            // itself.
            string id = m_nRow["agency_id"].ToString() + "_sg";
            string name = m_nRow["agency_dbname"].ToString();

            // A new connection object is built on every open, so no state from an earlier call is
            // reused.
            m_db = new DbMySQL();

            // The stored password is kept encrypted and is decrypted with the application-wide key
            // in GVar before it is used to log in.
            p = "<ENCRYPTED_DB_PASSWORD>";
            p = MjLib.Crypto.DecryptAES128(p, GVar.CRYPT_KEY);
            // Options string handed to OpenDB with the other settings. With the MySQL connector
            // these turn on user variables, set the character set to utf8 to match the tables
            // created below, and set the command timeout to 0, meaning no time limit, so long DDL
            // statements are not cut off.
            t = ";allow user variables=true;CharSet=utf8;default command timeout=0;";

            // The parameters go in this order: server address, database name, user, password,
            // options. The method returns OpenDB's result as is.
            if (m_db.OpenDB(ip, name, id, p, t) == false) { return false; }

            return true;
        }

        /// <summary>
        /// DB Close
        /// </summary>
        static void DB_Close()
        {
            // Only reached after a successful DB_Open, so m_db is set here.
            m_db.CloseDB(true);
        }

        /// <summary>
        /// Creates each of the nine transfer tables only when IsExistTable reports it missing, so
        /// repeated calls are harmless. A table that already exists is never altered, so column
        /// changes made in these strings only reach databases where the table is still absent. The
        /// order matters for the foreign keys: sale_m_trans comes before sale_d_trans, which comes
        /// before sale_d_set_trans, and the buy tables follow the same chain. The customers and
        /// offices tables must already exist in the database.
        /// </summary>
        static void CreateTransTable()
        {
            // One string is reused for every statement and reset with "=" at the start of each
            // block, so no text carries over from one table to the next.
            string q = string.Empty;

            // Opening balances per transfer number, year-month and customer.
            if (!m_db.IsExistTable("customer_begin_balance_trans"))
            {
                q = " CREATE TABLE `customer_begin_balance_trans` (";
                q += " `transnum` INT(11) NOT NULL COMMENT '이관순번',";
                q += " `yyyymm` INT(11) NOT NULL COMMENT '년월',";
                q += " `ccode` INT(11) NOT NULL COMMENT '업체코드',";
                q += " `begin_arrear` DOUBLE NOT NULL DEFAULT '0' COMMENT '기초 미불금',";
                q += " `begin_recvbl` DOUBLE NOT NULL DEFAULT '0' COMMENT '기초 미수금',";
                q += " `begin_pt` DOUBLE NOT NULL DEFAULT '0' COMMENT '기초 포인트',";
                q += " `data_created` DATETIME NOT NULL COMMENT '자료등록일시',";
                q += " `data_creator` INT(11) NOT NULL DEFAULT '0' COMMENT '자료등록자',";
                // MySQL fills data_updated on insert and refreshes it on every update.
                // data_created has no default, so every insert must supply it.
                q += " `data_updated` TIMESTAMP NOT NULL DEFAULT CURRENT_TIMESTAMP ON UPDATE CURRENT_TIMESTAMP COMMENT '자료수정일시',";
                q += " `data_updater` INT(11) NOT NULL DEFAULT '0' COMMENT '자료수정자',";
                // transnum leads every primary key in these tables, so the same customer and month
                // can be held once for each transfer. For example, (1, 202401, 10) and (2, 202401,
                // 10) can both exist.
                q += " PRIMARY KEY (`transnum`, `yyyymm`, `ccode`),";
                q += " INDEX `fk_customer_begin_balance_trans__ccode` (`ccode`),";
                // If a customer's code changes, the change is carried into its rows here. If the
                // customer is deleted, its balance rows are deleted with it.
                q += " CONSTRAINT `fk_customer_begin_balance_trans__ccode` FOREIGN KEY (`ccode`) REFERENCES `customers` (`code`) ON UPDATE CASCADE ON DELETE CASCADE";
                q += " )";
                // Table options are appended after the closing parenthesis. InnoDB is required for
                // the foreign keys to be enforced.
                q += " COMMENT='거래처 기초 잔액[이관거래처 자료] - 가온주문개발'";
                q += " CHARSET=utf8";
                q += " ENGINE=InnoDB";

                m_db.ExecuteNonQuery(q);
            }

            // Sales master, one row per transfer, customer and master number. It must exist before
            // sale_d_trans, which references it.
            if (!m_db.IsExistTable("sale_m_trans"))
            {
                q = " CREATE TABLE `sale_m_trans` (";
                q += " `transnum` INT(11) NOT NULL COMMENT '이관순번',";
                q += " `ccode` INT(11) NOT NULL COMMENT '업체코드',";
                q += " `midx` INT(11) NOT NULL COMMENT '마스터번호',";
                q += " `dealdate` DATE NOT NULL COMMENT '거래일자',";
                q += " `dealseq` INT(11) NOT NULL COMMENT '일별 사업장별 거래순번',";
                // dealnum defaults to an empty string and is indexed, but it is not unique, so
                // duplicate values are allowed.
                q += " `dealnum` VARCHAR(30) NOT NULL DEFAULT '' COMMENT '거래번호(영수증번호):총12자=일자(6)-순번(4)-유저코드(2)',";
                q += " `ocode` INT(11) NOT NULL DEFAULT '1' COMMENT '사업장코드',";
                q += " `input_type` TINYINT(4) NOT NULL DEFAULT '0' COMMENT '입력 구분[CAT:7]{0:미정, 1:기본화면, 10:POS, 20:PDA...}',";
                q += " `receipt_yn` TINYINT(1) NOT NULL DEFAULT '0' COMMENT '거래명세서(영수증) 발행여부',";
                q += " `receipt_date` DATETIME NULL DEFAULT NULL COMMENT '거래명세서 발행일시',";
                q += " `email_send_date` DATETIME NULL DEFAULT NULL COMMENT '이메일 발송일시',";
                q += " `remarks` VARCHAR(100) NOT NULL DEFAULT '' COMMENT '비고',";
                q += " `pos_close_key` INT(11) NOT NULL DEFAULT '0' COMMENT 'POS마감키값',";
                q += " `data_created` DATETIME NOT NULL COMMENT '자료등록일시',";
                q += " `data_creator` INT(11) NOT NULL DEFAULT '0' COMMENT '자료등록자',";
                q += " `data_updated` TIMESTAMP NOT NULL DEFAULT CURRENT_TIMESTAMP ON UPDATE CURRENT_TIMESTAMP COMMENT '자료수정일시',";
                q += " `data_updater` INT(11) NOT NULL DEFAULT '0' COMMENT '자료수정자',";
                // The key matches the columns referenced by the sale_d_trans foreign key.
                q += " PRIMARY KEY (`transnum`, `ccode`, `midx`),";
                q += " INDEX `idx_sale_m_trans__dealdate` (`dealdate`),";
                q += " INDEX `idx_sale_m_trans__dealnum` (`dealnum`),";
                q += " INDEX `fk_sale_m_trans__ccode` (`ccode`),";
                q += " INDEX `fk_sale_m_trans__ocode` (`ocode`),";
                // Deleting a customer deletes its sales masters, and those deletions cascade on to
                // the detail and set tables.
                q += " CONSTRAINT `fk_sale_m_trans__ccode` FOREIGN KEY (`ccode`) REFERENCES `customers` (`code`) ON UPDATE CASCADE ON DELETE CASCADE,";
                // There is no ON DELETE clause, so InnoDB refuses to delete an office while any
                // sales master still refers to it. Only code updates cascade.
                q += " CONSTRAINT `fk_sale_m_trans__ocode` FOREIGN KEY (`ocode`) REFERENCES `offices` (`code`) ON UPDATE CASCADE";
                q += " )";
                q += " COMMENT='매출 마스터[이관거래처 자료] - 가온주문개발'";
                q += " CHARSET=utf8";
                q += " ENGINE=InnoDB";

                m_db.ExecuteNonQuery(q);
            }

            // Sales detail lines, keyed by their master's key plus a line number seq.
            if (!m_db.IsExistTable("sale_d_trans"))
            {
                q = " CREATE TABLE `sale_d_trans` (";
                q += " `transnum` INT(11) NOT NULL COMMENT '이관순번',";
                q += " `ccode` INT(11) NOT NULL COMMENT '업체코드',";
                q += " `midx` INT(11) NOT NULL COMMENT '마스터번호',";
                q += " `seq` INT(11) NOT NULL DEFAULT '0' COMMENT '순번',";
                q += " `slip_type` TINYINT(4) NOT NULL DEFAULT '0' COMMENT '전표구분[CAT:23]{0:일반, 10:반품, 11:폐기, 20:덤, 21:증정, 22:샘플}',";
                q += " `pcode` INT(11) NOT NULL COMMENT '상품코드',";
                q += " `pname` VARCHAR(100) NOT NULL DEFAULT '' COMMENT '상품명',";
                q += " `pnorm` VARCHAR(100) NOT NULL DEFAULT '' COMMENT '상품규격',";
                q += " `qty` DOUBLE NOT NULL DEFAULT '0' COMMENT '수량',";
                q += " `price` DOUBLE NOT NULL DEFAULT '0' COMMENT '단가',";
                q += " `sup_amt` DOUBLE NOT NULL DEFAULT '0' COMMENT '공급가액',";
                q += " `vat` DOUBLE NOT NULL DEFAULT '0' COMMENT '부가세',";
                q += " `dc` DOUBLE NOT NULL DEFAULT '0' COMMENT '할인액',";
                q += " `tot_amt` DOUBLE NOT NULL DEFAULT '0' COMMENT '합계금액',";
                q += " `tax_type` TINYINT(4) NOT NULL DEFAULT '1' COMMENT '과세구분[CAT:4]{0:면세, 1:과세, 2:영세}',";
                q += " `scode` INT(11) NOT NULL DEFAULT '1' COMMENT '창고코드',";
                q += " `charge_code` INT(11) NOT NULL DEFAULT '0' COMMENT '담당자코드',";
                q += " `gcode` INT(11) NOT NULL DEFAULT '0' COMMENT '프로젝트 코드',";
                q += " `box_qty` DOUBLE NOT NULL DEFAULT '0' COMMENT '박스 수량',";
                q += " `pce_qty` DOUBLE NOT NULL DEFAULT '0' COMMENT '낱개 수량',";
                // cost_amt defaults to -1 and not 0, so a line whose cost has not been filled in
                // can be told apart from a cost of zero.
                q += " `cost_amt` DOUBLE NOT NULL DEFAULT '-1' COMMENT '원가금액',";
                q += " `remarks` VARCHAR(100) NOT NULL DEFAULT '' COMMENT '비고',";
                q += " `input_type` TINYINT(4) NOT NULL DEFAULT '0' COMMENT '입력 구분[CAT:7]{0:미정, 1:기본화면, 10:POS, 20:PDA...}',";
                q += " `savepoint` DOUBLE NOT NULL DEFAULT '0' COMMENT '적립포인트',";
                q += " `taxno` INT(11) NULL DEFAULT NULL COMMENT '세금계산서번호',";
                q += " `origin_midx` INT(11) NOT NULL DEFAULT '0' COMMENT '반품 원 전표번호',";
                q += " `origin_seq` INT(11) NOT NULL DEFAULT '0' COMMENT '반품 원 순번',";
                q += " `data_created` DATETIME NOT NULL COMMENT '자료등록일시',";
                q += " `data_creator` INT(11) NOT NULL DEFAULT '0' COMMENT '자료등록자',";
                q += " `data_updated` TIMESTAMP NOT NULL DEFAULT CURRENT_TIMESTAMP ON UPDATE CURRENT_TIMESTAMP COMMENT '자료수정일시',";
                q += " `data_updater` INT(11) NOT NULL DEFAULT '0' COMMENT '자료수정자',";
                q += " `bowl_qty` DOUBLE NOT NULL DEFAULT '0' COMMENT '볼 수량',";
                // Each line is unique within its master. For example, (3, 10, 5, 1) and (3, 10, 5,
                // 2) are two lines of master (3, 10, 5).
                q += " PRIMARY KEY (`transnum`, `ccode`, `midx`, `seq`),";
                q += " INDEX `idx_sale_d_trans__taxno` (`taxno`),";
                q += " INDEX `idx_sale_d_trans__origin_midx` (`origin_midx`),";
                q += " INDEX `idx_sale_d_trans__pcode` (`pcode`),";
                q += " INDEX `idx_sale_d_trans__scode` (`scode`),";
                q += " INDEX `idx_sale_d_trans__charge_code` (`charge_code`),";
                q += " INDEX `fk_sale_d_trans__ccode` (`ccode`),";
                // Composite key to the sales master. A line for (3, 10, 5) can only be inserted
                // after master (3, 10, 5) exists, and deleting that master removes all of its
                // lines.
                q += " CONSTRAINT `fk_sale_d_trans__ccode_midx` FOREIGN KEY (`transnum`, `ccode`, `midx`) REFERENCES `sale_m_trans` (`transnum`, `ccode`, `midx`) ON UPDATE CASCADE ON DELETE CASCADE,";
                q += " CONSTRAINT `fk_sale_d_trans__ccode` FOREIGN KEY (`ccode`) REFERENCES `customers` (`code`) ON UPDATE CASCADE ON DELETE CASCADE";
                q += " )";
                q += " COMMENT='매출 디테일[이관거래처 자료] - 가온주문개발'";
                q += " CHARSET=utf8";
                q += " ENGINE=InnoDB";

                m_db.ExecuteNonQuery(q);
            }

            // Components of set items on sales lines, one row per component product of each detail
            // line.
            if (!m_db.IsExistTable("sale_d_set_trans"))
            {
                q = " CREATE TABLE `sale_d_set_trans` (";
                q += " `transnum` INT(11) NOT NULL COMMENT '이관순번',";
                q += " `ccode` INT(11) NOT NULL COMMENT '업체코드',";
                q += " `midx` INT(11) NOT NULL COMMENT '마스터번호',";
                // seq has no default here, unlike in sale_d_trans, because it must name an
                // existing detail line.
                q += " `seq` INT(11) NOT NULL COMMENT '디테일순번',";
                q += " `pcode` INT(11) NOT NULL COMMENT '구성품 상품코드',";
                q += " `qty` DOUBLE NOT NULL DEFAULT '0' COMMENT '구성품 총수량',";
                q += " `unitqty` DOUBLE NOT NULL DEFAULT '0' COMMENT '구성품 단위 수량(세트 1개당 소요수량)',";
                q += " `cost_amt` DOUBLE NOT NULL DEFAULT '-1' COMMENT '원가금액',";
                q += " `data_created` DATETIME NOT NULL COMMENT '자료등록일시',";
                // pcode in the key lets one detail line hold several component products, each only
                // once. For example, (3, 10, 5, 1, 200) and (3, 10, 5, 1, 201).
                q += " PRIMARY KEY (`transnum`, `ccode`, `midx`, `seq`, `pcode`),";
                q += " INDEX `fk_sale_d_set_trans__ccode` (`ccode`),";
                // The chain is set row to detail line to master. Deleting master (3, 10, 5)
                // cascades through line (3, 10, 5, 1) down to its set rows.
                q += " CONSTRAINT `fk_sale_d_set_trans__ccode_midx_seq` FOREIGN KEY (`transnum`, `ccode`, `midx`, `seq`) REFERENCES `sale_d_trans` (`transnum`, `ccode`, `midx`, `seq`) ON UPDATE CASCADE ON DELETE CASCADE,";
                q += " CONSTRAINT `fk_sale_d_set_trans__ccode` FOREIGN KEY (`ccode`) REFERENCES `customers` (`code`) ON UPDATE CASCADE ON DELETE CASCADE";
                q += " )";
                q += " COMMENT='매출 세트 내역[이관거래처 자료] - 가온주문개발'";
                q += " CHARSET=utf8";
                q += " ENGINE=InnoDB";

                m_db.ExecuteNonQuery(q);
            }

            // Receipts per transfer, customer and auto number nidx. This table has no foreign key
            // to the sales tables.
            if (!m_db.IsExistTable("receive_trans"))
            {
                q = " CREATE TABLE `receive_trans` (";
                q += " `transnum` INT(11) NOT NULL COMMENT '이관순번',";
                q += " `ccode` INT(11) NOT NULL COMMENT '업체코드',";
                q += " `nidx` INT(11) NOT NULL COMMENT '자동번호',";
                q += " `ocode` INT(11) NOT NULL DEFAULT '1' COMMENT '사업장코드',";
                q += " `dealdate` DATE NOT NULL COMMENT '거래일자',";
                // dealtype is NOT NULL with no default, so every insert must give a payment
                // method.
                q += " `dealtype` TINYINT(4) NOT NULL COMMENT '결제방법[CAT:6]{0:현금, 1:카드, 2:통장, 3:어음, 4:상계}',";
                q += " `amount` DOUBLE NOT NULL DEFAULT '0' COMMENT '결제금액',";
                q += " `dc` DOUBLE NOT NULL DEFAULT '0' COMMENT '할인액',";
                q += " `total` DOUBLE NOT NULL DEFAULT '0' COMMENT '합계금액',";
                q += " `fee` DOUBLE NOT NULL DEFAULT '0' COMMENT '카드수수료, 송금수수료등',";
                q += " `savepoint` DOUBLE NOT NULL DEFAULT '0' COMMENT '적립 포인트',";
                q += " `usepoint` DOUBLE NOT NULL DEFAULT '0' COMMENT '사용 포인트',";
                q += " `changemoney` DOUBLE NOT NULL DEFAULT '0' COMMENT '거스름돈',";
                q += " `subcode` VARCHAR(20) NOT NULL DEFAULT '' COMMENT '어음번호코드, 계좌코드, 신용카드코드등',";
                q += " `submemo` VARCHAR(30) NOT NULL DEFAULT '' COMMENT '(내부용)신용카드명등의 결제정보를 저장',";
                q += " `billnote_code` VARCHAR(20) NULL DEFAULT NULL COMMENT '어음번호',";
                q += " `card_code` INT(11) NULL DEFAULT NULL COMMENT '법인카드(신용카드)코드',";
                q += " `bankbook_code` INT(11) NULL DEFAULT NULL COMMENT '계좌코드',";
                q += " `expiredate` DATE NULL DEFAULT NULL COMMENT '만기일자(카드일 경우 결제일)',";
                q += " `charge_code` INT(11) NOT NULL DEFAULT '0' COMMENT '담당자코드',";
                q += " `remarks` VARCHAR(100) NOT NULL DEFAULT '' COMMENT '비고',";
                // dealidx points to a sales master number only by value; it is indexed but not
                // enforced by a foreign key.
                q += " `dealidx` INT(11) NULL DEFAULT '0' COMMENT '매출 전표번호',";
                q += " `taxno` INT(11) NULL DEFAULT NULL COMMENT '세금계산서번호',";
                q += " `gcode` INT(11) NOT NULL DEFAULT '0' COMMENT '프로젝트 코드',";
                q += " `input_type` TINYINT(4) NOT NULL DEFAULT '0' COMMENT '입력 구분[CAT:7]{0:미정, 1:기본화면, 10:POS, 20:PDA...}',";
                // cancel_flag tells a completed payment apart from the two sides of a cancellation
                // pair, as its own comment lists.
                q += " `cancel_flag` TINYINT(4) NOT NULL DEFAULT '0' COMMENT '0:결제완료, 1:결제취소 From, 2:결제취소 To, 3:0원입금에 대한 결제취소',";
                q += " `accountbook_code` INT(11) NULL DEFAULT NULL COMMENT '회계전표코드',";
                q += " `ret_pair_nidx` INT(11) NOT NULL DEFAULT '0' COMMENT 'POS반품건 코드',";
                q += " `approvaltype` TINYINT(4) NOT NULL DEFAULT '0' COMMENT 'POS승인구분{0:기본, 1:지출증빙, 2:소득공제, 3:자진발급, 4:신용승인...}',";
                q += " `pos_close_key` INT(11) NOT NULL DEFAULT '0' COMMENT 'POS마감키값',";
                q += " `complexnum` VARCHAR(30) NOT NULL DEFAULT '' COMMENT '복합결재번호:총12자 = 일자(6)-순번(4)-유저코드(2)',";
                q += " `dealidx2` INT(11) NOT NULL DEFAULT '0' COMMENT '매출 전표번호(거래명세표 발행시 입금 연결)',";
                q += " `data_created` DATETIME NOT NULL COMMENT '자료등록일시',";
                q += " `data_creator` INT(11) NOT NULL DEFAULT '0' COMMENT '자료등록자',";
                q += " `data_updated` TIMESTAMP NOT NULL DEFAULT CURRENT_TIMESTAMP ON UPDATE CURRENT_TIMESTAMP COMMENT '자료수정일시',";
                q += " `data_updater` INT(11) NOT NULL DEFAULT '0' COMMENT '자료수정자',";
                q += " `b_logcode` INT(11) NOT NULL DEFAULT '0' COMMENT '은행계좌사용log code',";
                q += " `userstype` VARCHAR(50) NOT NULL DEFAULT '' COMMENT '관리구분',";
                q += " `dealnum_recv` VARCHAR(30) NULL DEFAULT NULL COMMENT '입출금 명세서 번호',";
                // The key has the same shape as payment_trans, with nidx in place of midx.
                q += " PRIMARY KEY (`transnum`, `ccode`, `nidx`),";
                q += " INDEX `idx_receive_trans__dealdate` (`dealdate`),";
                q += " INDEX `idx_receive_trans_poskey` (`pos_close_key`),";
                q += " INDEX `idx_receive_trans_dealidx` (`dealidx`),";
                q += " INDEX `idx_receive_trans_complexnum` (`complexnum`),";
                q += " INDEX `idx_receive_trans__taxno` (`taxno`),";
                q += " INDEX `idx_receive_trans__accountbook_code` (`accountbook_code`),";
                q += " INDEX `fk_receive_trans__ccode` (`ccode`),";
                q += " INDEX `fk_receive_trans__ocode` (`ocode`),";
                q += " CONSTRAINT `fk_receive_trans__ccode` FOREIGN KEY (`ccode`) REFERENCES `customers` (`code`) ON UPDATE CASCADE ON DELETE CASCADE,";
                // As with the sales master, an office in use here cannot be deleted, and only its
                // code changes cascade.
                q += " CONSTRAINT `fk_receive_trans__ocode` FOREIGN KEY (`ocode`) REFERENCES `offices` (`code`) ON UPDATE CASCADE";
                q += " )";
                q += " COMMENT='입금[이관거래처 자료] - 가온주문개발'";
                q += " CHARSET=utf8";
                q += " ENGINE=InnoDB";

                m_db.ExecuteNonQuery(q);
            }

            // Purchase master, built like sale_m_trans without the email date and POS key columns.
            // It must come before buy_d_trans.
            if (!m_db.IsExistTable("buy_m_trans"))
            {
                q = " CREATE TABLE `buy_m_trans` (";
                q += " `transnum` INT(11) NOT NULL COMMENT '이관순번',";
                q += " `ccode` INT(11) NOT NULL COMMENT '업체코드',";
                q += " `midx` INT(11) NOT NULL COMMENT '마스터번호',";
                q += " `dealdate` DATE NOT NULL COMMENT '거래일자',";
                // dealseq is NOT NULL with no default, so inserts must supply it even though its
                // comment says purchases do not use it.
                q += " `dealseq` INT(11) NOT NULL COMMENT '일별 거래순번:사용안함(매출만 사용)',";
                q += " `dealnum` VARCHAR(30) NOT NULL DEFAULT '' COMMENT '거래번호(영수증번호):사용안함(매출만 사용)',";
                q += " `ocode` INT(11) NOT NULL DEFAULT '1' COMMENT '사업장코드',";
                q += " `input_type` TINYINT(4) NOT NULL DEFAULT '0' COMMENT '입력 구분[CAT:7]{0:미정, 1:기본화면, 10:POS, 20:PDA...}',";
                q += " `receipt_yn` TINYINT(1) NOT NULL DEFAULT '0' COMMENT '거래명세서(영수증) 발행여부',";
                q += " `receipt_date` DATETIME NULL DEFAULT NULL COMMENT '거래명세서 발행일시',";
                q += " `remarks` VARCHAR(100) NOT NULL DEFAULT '' COMMENT '비고',";
                q += " `data_created` DATETIME NOT NULL COMMENT '자료등록일시',";
                q += " `data_creator` INT(11) NOT NULL DEFAULT '0' COMMENT '자료등록자',";
                q += " `data_updated` TIMESTAMP NOT NULL DEFAULT CURRENT_TIMESTAMP ON UPDATE CURRENT_TIMESTAMP COMMENT '자료수정일시',";
                q += " `data_updater` INT(11) NOT NULL DEFAULT '0' COMMENT '자료수정자',";
                q += " PRIMARY KEY (`transnum`, `ccode`, `midx`),";
                q += " INDEX `idx_buy_m_trans__dealdate` (`dealdate`),";
                q += " INDEX `idx_buy_m_trans__dealnum` (`dealnum`),";
                q += " INDEX `fk_buy_m_trans__ccode` (`ccode`),";
                q += " INDEX `fk_buy_m_trans__ocode` (`ocode`),";
                q += " CONSTRAINT `fk_buy_m_trans__ccode` FOREIGN KEY (`ccode`) REFERENCES `customers` (`code`) ON UPDATE CASCADE ON DELETE CASCADE,";
                q += " CONSTRAINT `fk_buy_m_trans__ocode` FOREIGN KEY (`ocode`) REFERENCES `offices` (`code`) ON UPDATE CASCADE";
                q += " )";
                q += " COMMENT='매입 마스터[이관거래처 자료] - 가온주문개발'";
                q += " CHARSET=utf8";
                q += " ENGINE=InnoDB";

                m_db.ExecuteNonQuery(q);
            }

            // Purchase detail lines. Their columns and keys mirror sale_d_trans, so changes to one
            // usually need the same change in the other.
            if (!m_db.IsExistTable("buy_d_trans"))
            {
                q = " CREATE TABLE `buy_d_trans` (";
                q += " `transnum` INT(11) NOT NULL COMMENT '이관순번',";
                q += " `ccode` INT(11) NOT NULL COMMENT '업체코드',";
                q += " `midx` INT(11) NOT NULL COMMENT '마스터번호',";
                q += " `seq` INT(11) NOT NULL DEFAULT '0' COMMENT '순번',";
                q += " `slip_type` TINYINT(4) NOT NULL DEFAULT '0' COMMENT '전표구분[CAT:23]{0:일반, 10:반품, 11:폐기, 20:덤, 21:증정, 22:샘플}',";
                q += " `pcode` INT(11) NOT NULL COMMENT '상품코드',";
                q += " `pname` VARCHAR(100) NOT NULL DEFAULT '' COMMENT '상품명',";
                q += " `pnorm` VARCHAR(100) NOT NULL DEFAULT '' COMMENT '상품규격',";
                q += " `qty` DOUBLE NOT NULL DEFAULT '0' COMMENT '수량',";
                q += " `price` DOUBLE NOT NULL DEFAULT '0' COMMENT '단가',";
                q += " `sup_amt` DOUBLE NOT NULL DEFAULT '0' COMMENT '공급가액',";
                q += " `vat` DOUBLE NOT NULL DEFAULT '0' COMMENT '부가세',";
                q += " `dc` DOUBLE NOT NULL DEFAULT '0' COMMENT '할인액',";
                q += " `tot_amt` DOUBLE NOT NULL DEFAULT '0' COMMENT '합계금액',";
                q += " `tax_type` TINYINT(4) NOT NULL DEFAULT '1' COMMENT '과세구분[CAT:4]{0:면세, 1:과세, 2:영세}',";
                q += " `scode` INT(11) NOT NULL DEFAULT '1' COMMENT '창고코드',";
                q += " `charge_code` INT(11) NOT NULL DEFAULT '0' COMMENT '담당자코드',";
                q += " `gcode` INT(11) NOT NULL DEFAULT '0' COMMENT '프로젝트 코드',";
                q += " `box_qty` DOUBLE NOT NULL DEFAULT '0' COMMENT '박스 수량',";
                q += " `pce_qty` DOUBLE NOT NULL DEFAULT '0' COMMENT '낱개 수량',";
                q += " `cost_amt` DOUBLE NOT NULL DEFAULT '-1' COMMENT '원가금액',";
                q += " `remarks` VARCHAR(100) NOT NULL DEFAULT '' COMMENT '비고',";
                q += " `input_type` TINYINT(4) NOT NULL DEFAULT '0' COMMENT '입력 구분[CAT:7]{0:미정, 1:기본화면, 10:POS, 20:PDA...}',";
                // Kept for the same layout as the sales detail table.
                q += " `savepoint` DOUBLE NOT NULL DEFAULT '0' COMMENT '적립포인트(사용은안함)',";
                q += " `taxno` INT(11) NULL DEFAULT NULL COMMENT '세금계산서번호',";
                q += " `origin_midx` INT(11) NOT NULL DEFAULT '0' COMMENT '반품 원 전표번호',";
                q += " `origin_seq` INT(11) NOT NULL DEFAULT '0' COMMENT '반품 원 순번',";
                q += " `data_created` DATETIME NOT NULL COMMENT '자료등록일시',";
                q += " `data_creator` INT(11) NOT NULL DEFAULT '0' COMMENT '자료등록자',";
                q += " `data_updated` TIMESTAMP NOT NULL DEFAULT CURRENT_TIMESTAMP ON UPDATE CURRENT_TIMESTAMP COMMENT '자료수정일시',";
                q += " `data_updater` INT(11) NOT NULL DEFAULT '0' COMMENT '자료수정자',";
                q += " `bowl_qty` DOUBLE NOT NULL DEFAULT '0' COMMENT '볼 수량',";
                q += " PRIMARY KEY (`transnum`, `ccode`, `midx`, `seq`),";
                q += " INDEX `idx_buy_d_trans_taxno` (`taxno`),";
                q += " INDEX `idx_buy_d_trans__origin_midx` (`origin_midx`),";
                q += " INDEX `idx_buy_d_trans__pcode` (`pcode`),";
                q += " INDEX `idx_buy_d_trans__scode` (`scode`),";
                q += " INDEX `idx_buy_d_trans__charge_code` (`charge_code`),";
                q += " INDEX `fk_buy_d_trans__ccode` (`ccode`),";
                // Ties each purchase line to its buy_m_trans master. Deleting the master removes
                // its lines and their set rows.
                q += " CONSTRAINT `fk_buy_d_trans__ccode_midx` FOREIGN KEY (`transnum`, `ccode`, `midx`) REFERENCES `buy_m_trans` (`transnum`, `ccode`, `midx`) ON UPDATE CASCADE ON DELETE CASCADE,";
                q += " CONSTRAINT `fk_buy_d_trans__ccode` FOREIGN KEY (`ccode`) REFERENCES `customers` (`code`) ON UPDATE CASCADE ON DELETE CASCADE";
                q += " )";
                q += " COMMENT='매입 디테일[이관거래처 자료] - 가온주문개발'";
                q += " CHARSET=utf8";
                q += " ENGINE=InnoDB";

                m_db.ExecuteNonQuery(q);
            }

            // Components of set items on purchase lines, the purchase counterpart of
            // sale_d_set_trans.
            if (!m_db.IsExistTable("buy_d_set_trans"))
            {
                q = " CREATE TABLE `buy_d_set_trans` (";
                q += " `transnum` INT(11) NOT NULL COMMENT '이관순번',";
                q += " `ccode` INT(11) NOT NULL COMMENT '업체코드',";
                q += " `midx` INT(11) NOT NULL COMMENT '마스터번호',";
                q += " `seq` INT(11) NOT NULL COMMENT '디테일순번',";
                q += " `pcode` INT(11) NOT NULL COMMENT '구성품 상품코드',";
                q += " `qty` DOUBLE NOT NULL DEFAULT '0' COMMENT '구성품 총수량',";
                q += " `unitqty` DOUBLE NOT NULL DEFAULT '0' COMMENT '구성품 단위 수량(세트 1개당 소요수량)',";
                q += " `cost_amt` DOUBLE NOT NULL DEFAULT '-1' COMMENT '원가금액',";
                q += " `data_created` DATETIME NOT NULL COMMENT '자료등록일시',";
                q += " PRIMARY KEY (`transnum`, `ccode`, `midx`, `seq`, `pcode`),";
                q += " INDEX `fk_buy_d_set_trans__ccode` (`ccode`),";
                // Requires the buy_d_trans line (transnum, ccode, midx, seq) to exist first, and
                // is deleted with it.
                q += " CONSTRAINT `fk_buy_d_set_trans__ccode_midx_seq` FOREIGN KEY (`transnum`, `ccode`, `midx`, `seq`) REFERENCES `buy_d_trans` (`transnum`, `ccode`, `midx`, `seq`) ON UPDATE CASCADE ON DELETE CASCADE,";
                q += " CONSTRAINT `fk_buy_d_set_trans__ccode` FOREIGN KEY (`ccode`) REFERENCES `customers` (`code`) ON UPDATE CASCADE ON DELETE CASCADE";
                q += " )";
                q += " COMMENT='매입 세트 내역[이관거래처 자료] - 가온주문개발'";
                q += " CHARSET=utf8";
                q += " ENGINE=InnoDB";

                m_db.ExecuteNonQuery(q);
            }

            // Payments out per transfer, customer and nidx, built like receive_trans without the
            // change-money, cancellation, POS return, approval and POS key columns.
            if (!m_db.IsExistTable("payment_trans"))
            {
                q = " CREATE TABLE `payment_trans` (";
                q += " `transnum` INT(11) NOT NULL COMMENT '이관순번',";
                q += " `ccode` INT(11) NOT NULL COMMENT '업체코드',";
                q += " `nidx` INT(11) NOT NULL COMMENT '자동번호',";
                q += " `ocode` INT(11) NOT NULL DEFAULT '1' COMMENT '사업장코드',";
                q += " `dealdate` DATE NOT NULL COMMENT '거래일자',";
                q += " `dealtype` TINYINT(4) NOT NULL COMMENT '결제방법[CAT:6]{0:현금, 1:카드, 2:통장, 3:어음, 4:상계}',";
                q += " `amount` DOUBLE NOT NULL DEFAULT '0' COMMENT '결제금액',";
                q += " `dc` DOUBLE NOT NULL DEFAULT '0' COMMENT '할인액',";
                q += " `total` DOUBLE NOT NULL DEFAULT '0' COMMENT '합계금액',";
                q += " `fee` DOUBLE NOT NULL DEFAULT '0' COMMENT '카드수수료, 송금수수료등',";
                q += " `savepoint` DOUBLE NOT NULL DEFAULT '0' COMMENT '적립 포인트',";
                q += " `usepoint` DOUBLE NOT NULL DEFAULT '0' COMMENT '사용 포인트',";
                q += " `subcode` VARCHAR(20) NOT NULL DEFAULT '' COMMENT '어음번호코드, 계좌코드, 신용카드코드등',";
                q += " `submemo` VARCHAR(30) NOT NULL DEFAULT '' COMMENT '(내부용)신용카드명등의 결제정보를 저장',";
                q += " `billnote_code` VARCHAR(20) NULL DEFAULT NULL COMMENT '어음번호',";
                q += " `card_code` INT(11) NULL DEFAULT NULL COMMENT '법인카드(신용카드)코드',";
                q += " `bankbook_code` INT(11) NULL DEFAULT NULL COMMENT '계좌코드',";
                q += " `expiredate` DATE NULL DEFAULT NULL COMMENT '만기일자(카드일 경우 결제일)',";
                q += " `charge_code` INT(11) NOT NULL DEFAULT '0' COMMENT '담당자코드',";
                q += " `remarks` VARCHAR(100) NOT NULL DEFAULT '' COMMENT '비고',";
                q += " `dealidx` INT(11) NULL DEFAULT '0' COMMENT '매입 전표번호',";
                q += " `taxno` INT(11) NULL DEFAULT NULL COMMENT '세금계산서번호',";
                q += " `gcode` INT(11) NOT NULL DEFAULT '0' COMMENT '프로젝트 코드',";
                q += " `input_type` TINYINT(4) NOT NULL DEFAULT '0' COMMENT '입력 구분[CAT:7]{0:미정, 1:기본화면, 10:POS, 20:PDA...}',";
                q += " `accountbook_code` INT(11) NULL DEFAULT NULL COMMENT '회계전표코드',";
                q += " `complexnum` VARCHAR(30) NOT NULL DEFAULT '' COMMENT '복합결재번호:총12자 = 일자(6)-순번(4)-유저코드(2)',";
                // dealidx2 has the same name and comment text as in receive_trans, and like
                // dealidx it is not linked by a foreign key.
                q += " `dealidx2` INT(11) NOT NULL DEFAULT '0' COMMENT '매출 전표번호(거래명세표 발행시 입금 연결)',";
                q += " `data_created` DATETIME NOT NULL COMMENT '자료등록일시',";
                q += " `data_creator` INT(11) NOT NULL DEFAULT '0' COMMENT '자료등록자',";
                q += " `data_updated` TIMESTAMP NOT NULL DEFAULT CURRENT_TIMESTAMP ON UPDATE CURRENT_TIMESTAMP COMMENT '자료수정일시',";
                q += " `data_updater` INT(11) NOT NULL DEFAULT '0' COMMENT '자료수정자',";
                q += " `b_logcode` INT(11) NOT NULL DEFAULT '0' COMMENT '은행계좌사용log code',";
                q += " `userstype` VARCHAR(50) NOT NULL DEFAULT '' COMMENT '관리구분',";
                q += " `dealnum_recv` VARCHAR(30) NULL DEFAULT NULL COMMENT '입출금 명세서 번호',";
                q += " PRIMARY KEY (`transnum`, `ccode`, `nidx`),";
                q += " INDEX `idx_payment_trans__dealdate` (`dealdate`),";
                q += " INDEX `idx_payment_trans_dealidx` (`dealidx`),";
                q += " INDEX `idx_payment_trans_complexnum` (`complexnum`),";
                q += " INDEX `idx_payment_trans__taxno` (`taxno`),";
                q += " INDEX `idx_payment_trans__accountbook_code` (`accountbook_code`),";
                q += " INDEX `fk_payment_trans__ccode` (`ccode`),";
                q += " INDEX `fk_payment_trans__ocode` (`ocode`),";
                // Customer rows cascade on update and delete. The office key below cascades only
                // on update.
                q += " CONSTRAINT `fk_payment_trans__ccode` FOREIGN KEY (`ccode`) REFERENCES `customers` (`code`) ON UPDATE CASCADE ON DELETE CASCADE,";
                q += " CONSTRAINT `fk_payment_trans__ocode` FOREIGN KEY (`ocode`) REFERENCES `offices` (`code`) ON UPDATE CASCADE";
                q += " )";
                q += " COMMENT='출금[이관거래처 자료] - 가온주문개발'";
                q += " CHARSET=utf8";
                q += " ENGINE=InnoDB";

                // Executed only in the branch where the table was missing. The return value of
                // ExecuteNonQuery is not checked, so TableValid still returns true.
                m_db.ExecuteNonQuery(q);
            }
        }
    }
}
