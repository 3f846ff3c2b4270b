-- Database and tables of the CMS module (MariaDB). Run as root: mariadb < db/schema.sql
DROP DATABASE IF EXISTS xfcms;
CREATE DATABASE xfcms CHARACTER SET utf8mb4 COLLATE utf8mb4_general_ci;
CREATE USER IF NOT EXISTS 'xfcms'@'localhost' IDENTIFIED BY 'xfcms';
CREATE USER IF NOT EXISTS 'xfcms'@'127.0.0.1' IDENTIFIED BY 'xfcms';
GRANT ALL PRIVILEGES ON xfcms.* TO 'xfcms'@'localhost';
GRANT ALL PRIVILEGES ON xfcms.* TO 'xfcms'@'127.0.0.1';
USE xfcms;

CREATE TABLE SYS_ResourceTree (
  ResourceTreeID INT NOT NULL AUTO_INCREMENT PRIMARY KEY,
  ParentID INT NOT NULL DEFAULT 0,
  Code VARCHAR(50) NOT NULL,
  Name VARCHAR(100) NOT NULL
);

CREATE TABLE CMS_FieldDefinition (
  FieldDefinitionID INT NOT NULL AUTO_INCREMENT PRIMARY KEY,
  ChannelID INT NOT NULL,
  FieldDisplayName VARCHAR(100) NOT NULL,
  FieldDbColumnName VARCHAR(50) NOT NULL,
  FieldDisplayTypeCode VARCHAR(20) NOT NULL,
  SubTypeCode VARCHAR(10) NOT NULL DEFAULT 'N/A',
  FieldSize INT NOT NULL DEFAULT 0,
  FieldHSize INT NOT NULL DEFAULT 0,
  FieldOrder INT NOT NULL DEFAULT 0,
  IsSearchable CHAR(1) NOT NULL DEFAULT 'N',
  IsSortable CHAR(1) NOT NULL DEFAULT 'N',
  IsShown CHAR(1) NOT NULL DEFAULT 'N',
  IsGenerated CHAR(1) NOT NULL DEFAULT 'N',
  RefData VARCHAR(200) NULL
);

CREATE TABLE CMS_FieldLookup (
  FieldLookupID INT NOT NULL AUTO_INCREMENT PRIMARY KEY,
  FieldDefinitionID INT NOT NULL,
  ParentID INT NOT NULL DEFAULT 0,
  LookupText VARCHAR(200) NOT NULL,
  LookupValue VARCHAR(200) NOT NULL,
  LookupOrder INT NOT NULL DEFAULT 0
);

CREATE TABLE CMS_ProcessNode (
  NodeCode VARCHAR(20) NOT NULL PRIMARY KEY,
  NodeName VARCHAR(50) NOT NULL,
  OrderNumber INT NOT NULL
);

-- Items: the text columns that field definitions map to (Dublin Core), and the
-- user/date pair that each process node writes (opUserName<OrderNumber+2>).
CREATE TABLE CMS_MetaData (
  MetaDataID INT NOT NULL AUTO_INCREMENT PRIMARY KEY,
  ChannelID INT NOT NULL,
  StatusCode VARCHAR(20) NULL,
  Title VARCHAR(500) NULL,
  Creator VARCHAR(200) NULL,
  Subject VARCHAR(200) NULL,
  Description TEXT NULL,
  Publisher VARCHAR(200) NULL,
  Contributor VARCHAR(200) NULL,
  Type VARCHAR(200) NULL,
  Format VARCHAR(200) NULL,
  Identifier VARCHAR(500) NULL,
  Source VARCHAR(200) NULL,
  Language VARCHAR(200) NULL,
  Relation VARCHAR(500) NULL,
  Coverage VARCHAR(200) NULL,
  Rights VARCHAR(200) NULL,
  opUserName1 VARCHAR(50) NULL, opDate1 DATETIME NULL,
  opUserName2 VARCHAR(50) NULL, opDate2 DATETIME NULL,
  opUserName3 VARCHAR(50) NULL, opDate3 DATETIME NULL,
  opUserName4 VARCHAR(50) NULL, opDate4 DATETIME NULL,
  opUserName5 VARCHAR(50) NULL, opDate5 DATETIME NULL
);
