-- IxnoRia database schema (MariaDB/MySQL): the service/account tables and the customer data tables, no account rows.
-- Load with: mariadb -u root < ixnoria.sql   (the program connects as the user below; see Config/IxnoRia.Default.xml <DATABASE>)

CREATE DATABASE IF NOT EXISTS `ixnoria` DEFAULT CHARACTER SET utf8mb4 COLLATE utf8mb4_general_ci;
USE `ixnoria`;

-- ---------------------------------------------------------------- service / account tables

-- login accounts: password is EncryptDecrypt.EncryptString(plain); locked (blocked) after five failures
CREATE TABLE IF NOT EXISTS `users` (
  `seq`            INT NOT NULL AUTO_INCREMENT,
  `customer_id`    VARCHAR(50)  NOT NULL,
  `id`             VARCHAR(50)  NOT NULL,
  `password`       VARCHAR(255) NOT NULL DEFAULT '',
  `master`         TINYINT(1)   NOT NULL DEFAULT 0,
  `failed_count`   INT          NOT NULL DEFAULT 0,
  `blocked`        TINYINT(1)   NOT NULL DEFAULT 0,
  `client`         VARCHAR(255) NOT NULL DEFAULT '',
  `client_version` VARCHAR(50)  NOT NULL DEFAULT '',
  `login_time`     DATETIME     NULL,
  PRIMARY KEY (`seq`),
  UNIQUE KEY `ux_users` (`customer_id`, `id`)
) ENGINE=InnoDB DEFAULT CHARSET=utf8mb4;

-- the customer's licence and service settings
CREATE TABLE IF NOT EXISTS `user_service` (
  `customer_id`               VARCHAR(50)  NOT NULL,
  `approved`                  TINYINT(1)   NOT NULL DEFAULT 0,
  `expired_date`              DATE         NOT NULL,
  `service_code`              VARCHAR(50)  NOT NULL DEFAULT '',
  `service_plan`              VARCHAR(100) NOT NULL DEFAULT '',
  `max_users_count`           INT          NOT NULL DEFAULT 1,
  `max_product_count`         INT          NOT NULL DEFAULT 0,
  `max_order_count`           INT          NOT NULL DEFAULT 0,
  `max_packing_count`         INT          NOT NULL DEFAULT 0,
  `max_storage_size`          DOUBLE       NOT NULL DEFAULT 0,
  `use_sqlite_db`             TINYINT(1)   NOT NULL DEFAULT 0,
  `use_local_db`              TINYINT(1)   NOT NULL DEFAULT 0,
  `db_server`                 VARCHAR(255) NOT NULL DEFAULT '127.0.0.1',
  `db_port`                   VARCHAR(10)  NOT NULL DEFAULT '3306',
  `database`                  VARCHAR(64)  NOT NULL DEFAULT 'ixnoria',
  `db_id`                     VARCHAR(64)  NOT NULL DEFAULT '',
  `db_password`               VARCHAR(255) NOT NULL DEFAULT '',
  `use_product_db`            TINYINT(1)   NOT NULL DEFAULT 0,
  `replace_name_with_db`      TINYINT(1)   NOT NULL DEFAULT 0,
  `use_order_db`              TINYINT(1)   NOT NULL DEFAULT 0,
  `use_finish_when_check_all` TINYINT(1)   NOT NULL DEFAULT 0,
  `use_video_server`          TINYINT(1)   NOT NULL DEFAULT 0,
  `video_server`              VARCHAR(255) NOT NULL DEFAULT '',
  `video_server_api_key`      VARCHAR(255) NOT NULL DEFAULT '',
  `use_wms`                   TINYINT(1)   NOT NULL DEFAULT 0,
  `wms_enable`                TINYINT(1)   NOT NULL DEFAULT 0,
  `wms_code`                  VARCHAR(50)  NOT NULL DEFAULT '',
  `wms_id`                    VARCHAR(100) NOT NULL DEFAULT '',
  `use_edge`                  TINYINT(1)   NOT NULL DEFAULT 0,
  PRIMARY KEY (`customer_id`)
) ENGINE=InnoDB DEFAULT CHARSET=utf8mb4;

-- one open login per customer/user (double-login check)
CREATE TABLE IF NOT EXISTS `user_session` (
  `seq`         INT NOT NULL AUTO_INCREMENT,
  `customer_id` VARCHAR(50)  NOT NULL,
  `user_id`     VARCHAR(50)  NOT NULL,
  `session_id`  VARCHAR(64)  NOT NULL DEFAULT '',
  `ip_address`  VARCHAR(64)  NOT NULL DEFAULT '',
  `pc_name`     VARCHAR(255) NOT NULL DEFAULT '',
  `mac_address` VARCHAR(64)  NOT NULL DEFAULT '',
  `login_time`  DATETIME     NULL,
  PRIMARY KEY (`seq`),
  KEY `ix_user_session` (`customer_id`, `user_id`)
) ENGINE=InnoDB DEFAULT CHARSET=utf8mb4;

CREATE TABLE IF NOT EXISTS `user_login_log` (
  `seq`         INT NOT NULL AUTO_INCREMENT,
  `customer_id` VARCHAR(50)  NOT NULL DEFAULT '',
  `user_id`     VARCHAR(50)  NOT NULL DEFAULT '',
  `client`      VARCHAR(255) NOT NULL DEFAULT '',
  `session_id`  VARCHAR(64)  NOT NULL DEFAULT '',
  `version`     VARCHAR(50)  NOT NULL DEFAULT '',
  `login_time`  DATETIME     NULL,
  `success`     TINYINT(1)   NOT NULL DEFAULT 0,
  `message`     VARCHAR(255) NOT NULL DEFAULT '',
  PRIMARY KEY (`seq`),
  KEY `ix_user_login_log` (`customer_id`, `user_id`)
) ENGINE=InnoDB DEFAULT CHARSET=utf8mb4;

-- Edge browser page from which the mini packing screens read the tracking number
CREATE TABLE IF NOT EXISTS `user_edge_xpath` (
  `customer_id` VARCHAR(50)   NOT NULL,
  `url`         VARCHAR(1024) NOT NULL DEFAULT '',
  `xpath`       VARCHAR(1024) NOT NULL DEFAULT '',
  `node`        VARCHAR(255)  NOT NULL DEFAULT '',
  `attribute`   VARCHAR(255)  NOT NULL DEFAULT '',
  PRIMARY KEY (`customer_id`)
) ENGINE=InnoDB DEFAULT CHARSET=utf8mb4;

-- released versions (seq orders them; max_seq 0 = any newer one)
CREATE TABLE IF NOT EXISTS `upgrade2` (
  `seq`             INT          NOT NULL,
  `version`         VARCHAR(50)  NOT NULL,
  `allow_upgrade`   TINYINT(1)   NOT NULL DEFAULT 0,
  `max_seq`         INT          NOT NULL DEFAULT 0,
  `download_url`    VARCHAR(1024) NOT NULL DEFAULT '',
  `releasenote_url` VARCHAR(1024) NOT NULL DEFAULT '',
  PRIMARY KEY (`seq`),
  UNIQUE KEY `ux_upgrade2_version` (`version`)
) ENGINE=InnoDB DEFAULT CHARSET=utf8mb4;

-- user details (find ID / reset password mail, settings user tab, additional users)
CREATE TABLE IF NOT EXISTS `user_data` (
  `customer_id`     VARCHAR(50)  NOT NULL,
  `user_id`         VARCHAR(50)  NOT NULL,
  `comp_name`       VARCHAR(255) NOT NULL DEFAULT '',
  `user_name`       VARCHAR(100) NOT NULL DEFAULT '',
  `user_phone_desk` VARCHAR(50)  NOT NULL DEFAULT '',
  `user_phone_cell` VARCHAR(50)  NOT NULL DEFAULT '',
  `user_email`      VARCHAR(255) NOT NULL DEFAULT '',
  PRIMARY KEY (`customer_id`, `user_id`)
) ENGINE=InnoDB DEFAULT CHARSET=utf8mb4;

CREATE TABLE IF NOT EXISTS `user_company` (
  `customer_id`     VARCHAR(50)  NOT NULL,
  `biz_number`      VARCHAR(50)  NOT NULL DEFAULT '',
  `name`            VARCHAR(255) NOT NULL DEFAULT '',
  `owner`           VARCHAR(100) NOT NULL DEFAULT '',
  `zipcode`         VARCHAR(20)  NOT NULL DEFAULT '',
  `address`         VARCHAR(512) NOT NULL DEFAULT '',
  `phone`           VARCHAR(50)  NOT NULL DEFAULT '',
  `fax`             VARCHAR(50)  NOT NULL DEFAULT '',
  `biz_type`        VARCHAR(100) NOT NULL DEFAULT '',
  `biz_type2`       VARCHAR(100) NOT NULL DEFAULT '',
  `tax_admin_name`  VARCHAR(100) NOT NULL DEFAULT '',
  `tax_admin_phone` VARCHAR(50)  NOT NULL DEFAULT '',
  `tax_admin_email` VARCHAR(255) NOT NULL DEFAULT '',
  PRIMARY KEY (`customer_id`)
) ENGINE=InnoDB DEFAULT CHARSET=utf8mb4;

-- ---------------------------------------------------------------- customer data tables
-- (the same tables are created in the local SQLite file %APPDATA%\IxnoRia\{customer_id}.dat by IxnoRia.RayMySQL.SQLite)

-- one row per packing ('포장') or return ('반품') video
CREATE TABLE IF NOT EXISTS `packing_record` (
  `seq`             INT NOT NULL AUTO_INCREMENT,
  `customer_id`     VARCHAR(50)   NOT NULL DEFAULT '',
  `user_id`         VARCHAR(50)   NOT NULL DEFAULT '',
  `type`            VARCHAR(10)   NOT NULL DEFAULT '',
  `carrier_name`    VARCHAR(100)  NOT NULL DEFAULT '',
  `tracking_number` VARCHAR(100)  NOT NULL DEFAULT '',
  `order_number`    VARCHAR(255)  NOT NULL DEFAULT '',
  `customer_name`   VARCHAR(100)  NOT NULL DEFAULT '',
  `customer_phone`  VARCHAR(50)   NOT NULL DEFAULT '',
  `file_name`       VARCHAR(255)  NOT NULL DEFAULT '',
  `file_size`       BIGINT        NOT NULL DEFAULT 0,
  `file_duration`   VARCHAR(20)   NOT NULL DEFAULT '',
  `short_path`      VARCHAR(255)  NOT NULL DEFAULT '',
  `path`            VARCHAR(1024) NOT NULL DEFAULT '',
  `user_url`        VARCHAR(1024) NOT NULL DEFAULT '',
  `record_time`     DATETIME      NULL,
  `upload_time`     DATETIME      NULL,
  `upload_result`   VARCHAR(255)  NOT NULL DEFAULT '',
  `serial`          TEXT          NULL,
  PRIMARY KEY (`seq`),
  KEY `ix_packing_record_tracking` (`customer_id`, `tracking_number`),
  KEY `ix_packing_record_time` (`customer_id`, `record_time`)
) ENGINE=InnoDB DEFAULT CHARSET=utf8mb4;

-- orders (one row per order line)
CREATE TABLE IF NOT EXISTS `sales_record` (
  `seq`              INT NOT NULL AUTO_INCREMENT,
  `customer_id`      VARCHAR(50)   NOT NULL DEFAULT '',
  `order_number`     VARCHAR(255)  NOT NULL DEFAULT '',
  `carrier_name`     VARCHAR(100)  NOT NULL DEFAULT '',
  `tracking_number`  VARCHAR(100)  NOT NULL DEFAULT '',
  `product_code`     VARCHAR(100)  NOT NULL DEFAULT '',
  `product_barcode`  VARCHAR(100)  NOT NULL DEFAULT '',
  `product_name`     VARCHAR(255)  NOT NULL DEFAULT '',
  `option_name`      VARCHAR(255)  NOT NULL DEFAULT '',
  `quantity`         INT           NOT NULL DEFAULT 1,
  `customer_name`    VARCHAR(100)  NOT NULL DEFAULT '',
  `customer_phone1`  VARCHAR(50)   NOT NULL DEFAULT '',
  `customer_phone2`  VARCHAR(50)   NOT NULL DEFAULT '',
  `customer_address` VARCHAR(512)  NOT NULL DEFAULT '',
  `delivery_message` VARCHAR(512)  NOT NULL DEFAULT '',
  PRIMARY KEY (`seq`),
  KEY `ix_sales_record_tracking` (`customer_id`, `tracking_number`)
) ENGINE=InnoDB DEFAULT CHARSET=utf8mb4;

-- product master
CREATE TABLE IF NOT EXISTS `product_list` (
  `seq`         INT NOT NULL AUTO_INCREMENT,
  `customer_id` VARCHAR(50)  NOT NULL DEFAULT '',
  `code`        VARCHAR(100) NOT NULL DEFAULT '',
  `extra_code`  VARCHAR(100) NOT NULL DEFAULT '',
  `barcode`     VARCHAR(100) NOT NULL DEFAULT '',
  `name`        VARCHAR(255) NOT NULL DEFAULT '',
  `maker`       VARCHAR(100) NOT NULL DEFAULT '',
  PRIMARY KEY (`seq`),
  KEY `ix_product_list_code` (`customer_id`, `code`)
) ENGINE=InnoDB DEFAULT CHARSET=utf8mb4;

-- order-excel formats per market
CREATE TABLE IF NOT EXISTS `user_order_excel` (
  `seq`            INT NOT NULL AUTO_INCREMENT,
  `customer_id`    VARCHAR(50)  NOT NULL DEFAULT '',
  `default_format` VARCHAR(100) NOT NULL DEFAULT '',
  `market_name`    VARCHAR(100) NOT NULL DEFAULT '',
  `format`         VARCHAR(255) NOT NULL DEFAULT '',
  `order_date`     VARCHAR(100) NOT NULL DEFAULT '',
  `order_number`   VARCHAR(100) NOT NULL DEFAULT '',
  PRIMARY KEY (`seq`),
  KEY `ix_user_order_excel` (`customer_id`)
) ENGINE=InnoDB DEFAULT CHARSET=utf8mb4;

-- ---------------------------------------------------------------- the program's SQL user
CREATE USER IF NOT EXISTS 'ixnoria'@'localhost' IDENTIFIED BY 'ixnoria';
CREATE USER IF NOT EXISTS 'ixnoria'@'127.0.0.1' IDENTIFIED BY 'ixnoria';
GRANT SELECT, INSERT, UPDATE, DELETE ON `ixnoria`.* TO 'ixnoria'@'localhost';
GRANT SELECT, INSERT, UPDATE, DELETE ON `ixnoria`.* TO 'ixnoria'@'127.0.0.1';
FLUSH PRIVILEGES;
