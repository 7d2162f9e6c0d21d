-- 프로그램(본사)과 지점 DB 의 테이블: 프로그램이 읽고 쓰는 열만.
-- 이관 테이블(*_trans)은 CustomersTransTableValid 가 만듦.

CREATE TABLE `options` (
  `optname` VARCHAR(100) NOT NULL,
  `optvalue` VARCHAR(255) NOT NULL DEFAULT '',
  PRIMARY KEY (`optname`)
) ENGINE=InnoDB DEFAULT CHARSET=utf8;

CREATE TABLE `agency` (
  `agency_id` INT(11) NOT NULL,
  `agency_name` VARCHAR(50) NOT NULL DEFAULT '',
  `agency_dbip` VARCHAR(50) NOT NULL DEFAULT '',
  `agency_dbname` VARCHAR(50) NOT NULL DEFAULT '',
  PRIMARY KEY (`agency_id`)
) ENGINE=InnoDB DEFAULT CHARSET=utf8;

CREATE TABLE `offices` (
  `code` INT(11) NOT NULL,
  PRIMARY KEY (`code`)
) ENGINE=InnoDB DEFAULT CHARSET=utf8;

CREATE TABLE `customers` (
  `code` INT(11) NOT NULL AUTO_INCREMENT,
  `cust_cate_code` INT(11) NOT NULL DEFAULT '0',
  `cust_cate2_code` INT(11) NOT NULL DEFAULT '0',
  `cust_cate3_code` INT(11) NOT NULL DEFAULT '0',
  `biztype` TINYINT(4) NOT NULL DEFAULT '0',
  `code1` VARCHAR(20) NOT NULL DEFAULT '',
  `code2` VARCHAR(20) NOT NULL DEFAULT '',
  `ocode` INT(11) NOT NULL DEFAULT '1',
  `charge_code` INT(11) NOT NULL DEFAULT '0',
  `charge_code2` INT(11) NOT NULL DEFAULT '0',
  `comp_name` VARCHAR(100) NOT NULL DEFAULT '',
  `comp_alias` VARCHAR(100) NOT NULL DEFAULT '',
  `ceo_name` VARCHAR(50) NOT NULL DEFAULT '',
  `comp_sn` VARCHAR(20) NOT NULL DEFAULT '',
  `sub_comp_sn` VARCHAR(20) NOT NULL DEFAULT '',
  `opendate` DATE NULL DEFAULT NULL,
  `zipcode` VARCHAR(10) NOT NULL DEFAULT '',
  `addr_m` VARCHAR(200) NOT NULL DEFAULT '',
  `addr_d` VARCHAR(200) NOT NULL DEFAULT '',
  `biz_status` VARCHAR(50) NOT NULL DEFAULT '',
  `biz_item` VARCHAR(50) NOT NULL DEFAULT '',
  `telno` VARCHAR(20) NOT NULL DEFAULT '',
  `telno2` VARCHAR(20) NOT NULL DEFAULT '',
  `telno3` VARCHAR(20) NOT NULL DEFAULT '',
  `telno4` VARCHAR(20) NOT NULL DEFAULT '',
  `hpno` VARCHAR(20) NOT NULL DEFAULT '',
  `faxno` VARCHAR(20) NOT NULL DEFAULT '',
  `email` VARCHAR(100) NOT NULL DEFAULT '',
  `hidden` TINYINT(1) NOT NULL DEFAULT '0',
  `remarks` VARCHAR(200) NOT NULL DEFAULT '',
  `memo` TEXT NULL,
  `tax_charge_name` VARCHAR(50) NOT NULL DEFAULT '',
  `tax_charge_hpno` VARCHAR(20) NOT NULL DEFAULT '',
  `tax_charge_email` VARCHAR(100) NOT NULL DEFAULT '',
  `tax_charge_name2` VARCHAR(50) NOT NULL DEFAULT '',
  `tax_charge_hpno2` VARCHAR(20) NOT NULL DEFAULT '',
  `tax_charge_email2` VARCHAR(100) NOT NULL DEFAULT '',
  `tradestop_yn` TINYINT(1) NOT NULL DEFAULT '0',
  `custshare` TINYINT(1) NOT NULL DEFAULT '0',
  `vattype` TINYINT(4) NOT NULL DEFAULT '0',
  `buy_price_no` TINYINT(4) NOT NULL DEFAULT '0',
  `buy_dcrate` DOUBLE NOT NULL DEFAULT '0',
  `sale_price_no` TINYINT(4) NOT NULL DEFAULT '0',
  `sale_dcrate` DOUBLE NOT NULL DEFAULT '0',
  `limit_amt` DOUBLE NOT NULL DEFAULT '0',
  `limit_amt_off_yn` TINYINT(1) NOT NULL DEFAULT '0',
  `settlement_day` TINYINT(4) NOT NULL DEFAULT '0',
  `print_recvbl` TINYINT(1) NOT NULL DEFAULT '0',
  `cur_arrear` DOUBLE NOT NULL DEFAULT '0',
  `cur_recvbl` DOUBLE NOT NULL DEFAULT '0',
  `cur_pt` DOUBLE NOT NULL DEFAULT '0',
  `pt_index` TINYINT(4) NOT NULL DEFAULT '0',
  `pt_cash` DOUBLE NOT NULL DEFAULT '0',
  `pt_card` DOUBLE NOT NULL DEFAULT '0',
  `login_id` VARCHAR(50) NOT NULL DEFAULT '',
  `login_passwd` VARCHAR(100) NULL DEFAULT NULL,
  `data_created` DATETIME NULL DEFAULT NULL,
  `data_creator` INT(11) NOT NULL DEFAULT '0',
  `data_updater` INT(11) NOT NULL DEFAULT '0',
  `user_define1` VARCHAR(100) NOT NULL DEFAULT '',
  `user_define2` VARCHAR(100) NOT NULL DEFAULT '',
  `user_define3` VARCHAR(100) NOT NULL DEFAULT '',
  `user_define4` VARCHAR(100) NOT NULL DEFAULT '',
  `user_define5` VARCHAR(100) NOT NULL DEFAULT '',
  `user_define6` VARCHAR(100) NOT NULL DEFAULT '',
  `user_define7` VARCHAR(100) NOT NULL DEFAULT '',
  `user_define8` VARCHAR(100) NOT NULL DEFAULT '',
  `bankbook_code_sale` INT(11) NULL DEFAULT NULL,
  `bankbook_code_buy` INT(11) NULL DEFAULT NULL,
  `cust_bankbook` VARCHAR(100) NOT NULL DEFAULT '',
  PRIMARY KEY (`code`)
) ENGINE=InnoDB DEFAULT CHARSET=utf8;

CREATE TABLE `customer_begin_balance` (
  `yyyymm` INT(11) NOT NULL,
  `ccode` INT(11) NOT NULL,
  `begin_arrear` DOUBLE NOT NULL DEFAULT '0',
  `begin_recvbl` DOUBLE NOT NULL DEFAULT '0',
  `begin_pt` DOUBLE NOT NULL DEFAULT '0',
  `data_created` DATETIME NULL DEFAULT NULL,
  `data_creator` INT(11) NOT NULL DEFAULT '0',
  `data_updater` INT(11) NOT NULL DEFAULT '0',
  PRIMARY KEY (`yyyymm`, `ccode`)
) ENGINE=InnoDB DEFAULT CHARSET=utf8;

CREATE TABLE `account_cust` (
  `code` VARCHAR(20) NOT NULL,
  `ocode` INT(11) NOT NULL DEFAULT '1',
  `co_name` VARCHAR(100) NOT NULL DEFAULT '',
  `comp_sn` VARCHAR(20) NOT NULL DEFAULT '',
  `ps_name` VARCHAR(50) NOT NULL DEFAULT '',
  `biztype` TINYINT(4) NOT NULL DEFAULT '0',
  `hidden` TINYINT(1) NOT NULL DEFAULT '0',
  `ccode_type` TINYINT(4) NOT NULL DEFAULT '0',
  `ccode` INT(11) NOT NULL DEFAULT '0',
  PRIMARY KEY (`code`)
) ENGINE=InnoDB DEFAULT CHARSET=utf8;

CREATE TABLE `sale_m` (
  `midx` INT(11) NOT NULL AUTO_INCREMENT,
  `ccode` INT(11) NOT NULL,
  `dealdate` DATE NOT NULL,
  `dealseq` INT(11) NOT NULL DEFAULT '0',
  `dealnum` VARCHAR(30) NOT NULL DEFAULT '',
  `input_type` TINYINT(4) NOT NULL DEFAULT '0',
  `receipt_yn` TINYINT(1) NOT NULL DEFAULT '0',
  `receipt_date` DATETIME NULL DEFAULT NULL,
  `email_send_date` DATETIME NULL DEFAULT NULL,
  `remarks` VARCHAR(100) NOT NULL DEFAULT '',
  `pos_close_key` INT(11) NOT NULL DEFAULT '0',
  PRIMARY KEY (`midx`)
) ENGINE=InnoDB DEFAULT CHARSET=utf8;

CREATE TABLE `sale_d` (
  `midx` INT(11) NOT NULL,
  `seq` INT(11) NOT NULL,
  `slip_type` TINYINT(4) NOT NULL DEFAULT '0',
  `pcode` INT(11) NOT NULL,
  `pname` VARCHAR(100) NOT NULL DEFAULT '',
  `pnorm` VARCHAR(100) NOT NULL DEFAULT '',
  `qty` DOUBLE NOT NULL DEFAULT '0',
  `price` DOUBLE NOT NULL DEFAULT '0',
  `sup_amt` DOUBLE NOT NULL DEFAULT '0',
  `vat` DOUBLE NOT NULL DEFAULT '0',
  `dc` DOUBLE NOT NULL DEFAULT '0',
  `tot_amt` DOUBLE NOT NULL DEFAULT '0',
  `tax_type` TINYINT(4) NOT NULL DEFAULT '1',
  `box_qty` DOUBLE NOT NULL DEFAULT '0',
  `pce_qty` DOUBLE NOT NULL DEFAULT '0',
  `cost_amt` DOUBLE NOT NULL DEFAULT '-1',
  `remarks` VARCHAR(100) NOT NULL DEFAULT '',
  `input_type` TINYINT(4) NOT NULL DEFAULT '0',
  `savepoint` DOUBLE NOT NULL DEFAULT '0',
  `origin_midx` INT(11) NOT NULL DEFAULT '0',
  `origin_seq` INT(11) NOT NULL DEFAULT '0',
  `bowl_qty` DOUBLE NOT NULL DEFAULT '0',
  PRIMARY KEY (`midx`, `seq`)
) ENGINE=InnoDB DEFAULT CHARSET=utf8;

CREATE TABLE `sale_d_set` (
  `midx` INT(11) NOT NULL,
  `seq` INT(11) NOT NULL,
  `pcode` INT(11) NOT NULL,
  `qty` DOUBLE NOT NULL DEFAULT '0',
  `unitqty` DOUBLE NOT NULL DEFAULT '0',
  `cost_amt` DOUBLE NOT NULL DEFAULT '-1',
  PRIMARY KEY (`midx`, `seq`, `pcode`)
) ENGINE=InnoDB DEFAULT CHARSET=utf8;

CREATE TABLE `receive` (
  `nidx` INT(11) NOT NULL AUTO_INCREMENT,
  `ccode` INT(11) NOT NULL,
  `dealdate` DATE NOT NULL,
  `dealtype` TINYINT(4) NOT NULL DEFAULT '0',
  `amount` DOUBLE NOT NULL DEFAULT '0',
  `dc` DOUBLE NOT NULL DEFAULT '0',
  `total` DOUBLE NOT NULL DEFAULT '0',
  `fee` DOUBLE NOT NULL DEFAULT '0',
  `savepoint` DOUBLE NOT NULL DEFAULT '0',
  `usepoint` DOUBLE NOT NULL DEFAULT '0',
  `changemoney` DOUBLE NOT NULL DEFAULT '0',
  `subcode` VARCHAR(20) NOT NULL DEFAULT '',
  `submemo` VARCHAR(30) NOT NULL DEFAULT '',
  `remarks` VARCHAR(100) NOT NULL DEFAULT '',
  `dealidx` INT(11) NULL DEFAULT '0',
  `input_type` TINYINT(4) NOT NULL DEFAULT '0',
  `cancel_flag` TINYINT(4) NOT NULL DEFAULT '0',
  `ret_pair_nidx` INT(11) NOT NULL DEFAULT '0',
  `approvaltype` TINYINT(4) NOT NULL DEFAULT '0',
  `pos_close_key` INT(11) NOT NULL DEFAULT '0',
  `complexnum` VARCHAR(30) NOT NULL DEFAULT '',
  `dealidx2` INT(11) NOT NULL DEFAULT '0',
  `b_logcode` INT(11) NOT NULL DEFAULT '0',
  `userstype` VARCHAR(50) NOT NULL DEFAULT '',
  `dealnum_recv` VARCHAR(30) NULL DEFAULT NULL,
  PRIMARY KEY (`nidx`)
) ENGINE=InnoDB DEFAULT CHARSET=utf8;

CREATE TABLE `buy_m` (
  `midx` INT(11) NOT NULL AUTO_INCREMENT,
  `ccode` INT(11) NOT NULL,
  `dealdate` DATE NOT NULL,
  `dealseq` INT(11) NOT NULL DEFAULT '0',
  `dealnum` VARCHAR(30) NOT NULL DEFAULT '',
  `input_type` TINYINT(4) NOT NULL DEFAULT '0',
  `receipt_yn` TINYINT(1) NOT NULL DEFAULT '0',
  `receipt_date` DATETIME NULL DEFAULT NULL,
  `remarks` VARCHAR(100) NOT NULL DEFAULT '',
  PRIMARY KEY (`midx`)
) ENGINE=InnoDB DEFAULT CHARSET=utf8;

CREATE TABLE `buy_d` LIKE `sale_d`;

CREATE TABLE `buy_d_set` LIKE `sale_d_set`;

CREATE TABLE `payment` (
  `nidx` INT(11) NOT NULL AUTO_INCREMENT,
  `ccode` INT(11) NOT NULL,
  `dealdate` DATE NOT NULL,
  `dealtype` TINYINT(4) NOT NULL DEFAULT '0',
  `amount` DOUBLE NOT NULL DEFAULT '0',
  `dc` DOUBLE NOT NULL DEFAULT '0',
  `total` DOUBLE NOT NULL DEFAULT '0',
  `fee` DOUBLE NOT NULL DEFAULT '0',
  `savepoint` DOUBLE NOT NULL DEFAULT '0',
  `usepoint` DOUBLE NOT NULL DEFAULT '0',
  `subcode` VARCHAR(20) NOT NULL DEFAULT '',
  `submemo` VARCHAR(30) NOT NULL DEFAULT '',
  `remarks` VARCHAR(100) NOT NULL DEFAULT '',
  `dealidx` INT(11) NULL DEFAULT '0',
  `input_type` TINYINT(4) NOT NULL DEFAULT '0',
  `complexnum` VARCHAR(30) NOT NULL DEFAULT '',
  `dealidx2` INT(11) NOT NULL DEFAULT '0',
  `b_logcode` INT(11) NOT NULL DEFAULT '0',
  `userstype` VARCHAR(50) NOT NULL DEFAULT '',
  `dealnum_recv` VARCHAR(30) NULL DEFAULT NULL,
  PRIMARY KEY (`nidx`)
) ENGINE=InnoDB DEFAULT CHARSET=utf8;

CREATE TABLE `product_m` (
  `code` INT(11) NOT NULL AUTO_INCREMENT,
  `code1` VARCHAR(20) NOT NULL DEFAULT '',
  `code2` VARCHAR(20) NOT NULL DEFAULT '',
  `name` VARCHAR(100) NOT NULL DEFAULT '',
  `norm` VARCHAR(100) NOT NULL DEFAULT '',
  `remarks` VARCHAR(100) NOT NULL DEFAULT '',
  `prod_cate_code` INT(11) NOT NULL DEFAULT '0',
  `tax_yn` TINYINT(4) NOT NULL DEFAULT '1',
  `maker_code` INT(11) NOT NULL DEFAULT '0',
  `set_yn` TINYINT(4) NOT NULL DEFAULT '0',
  `hidden` TINYINT(1) NOT NULL DEFAULT '0',
  `packqty` DOUBLE NOT NULL DEFAULT '0',
  `bowlpackqty` DOUBLE NOT NULL DEFAULT '0',
  `pce_bcode1` VARCHAR(30) NOT NULL DEFAULT '',
  `pce_bcode2` VARCHAR(30) NOT NULL DEFAULT '',
  `pce_bcode3` VARCHAR(30) NOT NULL DEFAULT '',
  `box_bcode1` VARCHAR(30) NOT NULL DEFAULT '',
  `box_bcode2` VARCHAR(30) NOT NULL DEFAULT '',
  `box_bcode3` VARCHAR(30) NOT NULL DEFAULT '',
  `bowl_bcode1` VARCHAR(30) NOT NULL DEFAULT '',
  `bowl_bcode2` VARCHAR(30) NOT NULL DEFAULT '',
  `bowl_bcode3` VARCHAR(30) NOT NULL DEFAULT '',
  PRIMARY KEY (`code`)
) ENGINE=InnoDB DEFAULT CHARSET=utf8;

CREATE TABLE `product_d` (
  `pcode` INT(11) NOT NULL,
  `ocode` INT(11) NOT NULL,
  `buyprice` DOUBLE NOT NULL DEFAULT '0',
  `saleprice` DOUBLE NOT NULL DEFAULT '0',
  `baseprice` DOUBLE NOT NULL DEFAULT '0',
  `min_optimum_qty` DOUBLE NOT NULL DEFAULT '0',
  `max_optimum_qty` DOUBLE NOT NULL DEFAULT '0',
  `loadplace` VARCHAR(50) NOT NULL DEFAULT '',
  `sale_charge_code` INT(11) NOT NULL DEFAULT '0',
  `pointrate` DOUBLE NOT NULL DEFAULT '0',
  `cust_buy_code_d` INT(11) NOT NULL DEFAULT '0',
  `hidden` TINYINT(1) NOT NULL DEFAULT '0',
  `data_updated` TIMESTAMP NOT NULL DEFAULT CURRENT_TIMESTAMP ON UPDATE CURRENT_TIMESTAMP,
  `data_updater` INT(11) NOT NULL DEFAULT '0',
  PRIMARY KEY (`pcode`, `ocode`)
) ENGINE=InnoDB DEFAULT CHARSET=utf8;

CREATE TABLE `product_category` (
  `code` INT(11) NOT NULL,
  `code2` VARCHAR(20) NOT NULL DEFAULT '',
  `lv` TINYINT(4) NOT NULL DEFAULT '0',
  PRIMARY KEY (`code`)
) ENGINE=InnoDB DEFAULT CHARSET=utf8;

CREATE TABLE `code_dictionary` (
  `cate_code` INT(11) NOT NULL,
  `code` INT(11) NOT NULL,
  `name` VARCHAR(50) NOT NULL DEFAULT '',
  PRIMARY KEY (`cate_code`, `code`)
) ENGINE=InnoDB DEFAULT CHARSET=utf8;

CREATE TABLE `product_maker` (
  `code` INT(11) NOT NULL,
  `name` VARCHAR(100) NOT NULL DEFAULT '',
  PRIMARY KEY (`code`)
) ENGINE=InnoDB DEFAULT CHARSET=utf8;

CREATE TABLE `stock_current` (
  `pcode` INT(11) NOT NULL,
  `ocode` INT(11) NOT NULL,
  `scode` INT(11) NOT NULL,
  `qty` DOUBLE NOT NULL DEFAULT '0',
  PRIMARY KEY (`pcode`, `ocode`, `scode`)
) ENGINE=InnoDB DEFAULT CHARSET=utf8;

CREATE TABLE `product_set` (
  `parent_pcode` INT(11) NOT NULL,
  `child_pcode` INT(11) NOT NULL,
  `child_qty` DOUBLE NOT NULL DEFAULT '1',
  PRIMARY KEY (`parent_pcode`, `child_pcode`)
) ENGINE=InnoDB DEFAULT CHARSET=utf8;

CREATE TABLE `event_price` (
  `nidx` INT(11) NOT NULL AUTO_INCREMENT,
  `ocode` INT(11) NOT NULL DEFAULT '1',
  `hidden` TINYINT(1) NOT NULL DEFAULT '0',
  PRIMARY KEY (`nidx`)
) ENGINE=InnoDB DEFAULT CHARSET=utf8;

CREATE TABLE `event_x_product` (
  `nidx` INT(11) NOT NULL,
  `pcode` INT(11) NOT NULL,
  PRIMARY KEY (`nidx`, `pcode`)
) ENGINE=InnoDB DEFAULT CHARSET=utf8;

CREATE TABLE `customer_x_product` (
  `ccode` INT(11) NOT NULL,
  `pcode` INT(11) NOT NULL,
  PRIMARY KEY (`ccode`, `pcode`)
) ENGINE=InnoDB DEFAULT CHARSET=utf8;

CREATE TABLE `customer_x_product_category` (
  `nidx` INT(11) NOT NULL AUTO_INCREMENT,
  `ccode` INT(11) NOT NULL,
  `prod_cate_code` INT(11) NOT NULL,
  `biztype` TINYINT(4) NOT NULL DEFAULT '0',
  PRIMARY KEY (`nidx`)
) ENGINE=InnoDB DEFAULT CHARSET=utf8;

CREATE TABLE `office_x_product_category` (
  `ocode` INT(11) NOT NULL,
  `prod_cate_code` INT(11) NOT NULL,
  PRIMARY KEY (`ocode`, `prod_cate_code`)
) ENGINE=InnoDB DEFAULT CHARSET=utf8;
