-- Tables of the MM module and the rows its jobs need. The apemodn<no>h, ...i and ...hist tables
-- of each form model are made by the module itself (Vammmodset.FlowFunc, Vammconnectset.CopyItem).
CREATE TABLE asymod1 (
  moduno varchar(20) NOT NULL PRIMARY KEY,
  modudesc nvarchar(100) NOT NULL DEFAULT (''),
  e_modudesc nvarchar(100) NULL,
  c_modudesc nvarchar(100) NULL,
  sortno int NOT NULL DEFAULT (0),
  createby varchar(20) NOT NULL DEFAULT (''),
  createdt datetime NOT NULL DEFAULT (getdate()),
  lasteditby varchar(20) NOT NULL DEFAULT (''),
  lasteditdt datetime NOT NULL DEFAULT (getdate()));
CREATE TABLE asymod2 (
  moduno varchar(20) NOT NULL,
  sectno varchar(50) NOT NULL PRIMARY KEY,
  sectdesc nvarchar(100) NOT NULL DEFAULT (''),
  e_sectdesc nvarchar(100) NULL,
  c_sectdesc nvarchar(100) NULL,
  sortno int NOT NULL DEFAULT (0),
  createby varchar(20) NOT NULL DEFAULT (''),
  createdt datetime NOT NULL DEFAULT (getdate()),
  lasteditby varchar(20) NOT NULL DEFAULT (''),
  lasteditdt datetime NOT NULL DEFAULT (getdate()));
CREATE TABLE asymod3 (
  moduno varchar(20) NOT NULL,
  sectno varchar(50) NOT NULL,
  funcno varchar(50) NOT NULL PRIMARY KEY,
  sortno int NOT NULL DEFAULT (0),
  funcdesc nvarchar(100) NOT NULL DEFAULT (''),
  e_funcdesc nvarchar(100) NULL,
  c_funcdesc nvarchar(100) NULL,
  webpage varchar(200) NOT NULL DEFAULT (''),
  isworkflow char(1) NOT NULL DEFAULT ('0'),
  modtype char(1) NOT NULL DEFAULT ('0'),
  createby varchar(20) NOT NULL DEFAULT (''),
  createdt datetime NOT NULL DEFAULT (getdate()),
  lasteditby varchar(20) NOT NULL DEFAULT (''),
  lasteditdt datetime NOT NULL DEFAULT (getdate()));
CREATE TABLE apemodseth (
  modset_no varchar(50) NOT NULL PRIMARY KEY,
  modset_no1 varchar(20) NOT NULL DEFAULT (''),
  c_desc nvarchar(100) NOT NULL DEFAULT (''),
  curmodu varchar(20) NOT NULL DEFAULT (''),
  curmodu1 varchar(20) NOT NULL DEFAULT (''),
  curmodu_desc nvarchar(100) NOT NULL DEFAULT (''),
  cursect varchar(50) NOT NULL DEFAULT (''),
  cursect1 varchar(20) NOT NULL DEFAULT (''),
  cursect_desc nvarchar(100) NOT NULL DEFAULT (''),
  modtype char(1) NOT NULL DEFAULT ('0'),
  spname varchar(100) NULL,
  remark nvarchar(500) NOT NULL DEFAULT (''),
  createby varchar(20) NOT NULL DEFAULT (''),
  createdt datetime NOT NULL DEFAULT (getdate()),
  lasteditby varchar(20) NOT NULL DEFAULT (''),
  lasteditdt datetime NOT NULL DEFAULT (getdate()));
CREATE TABLE apemodsethi (
  modset_no varchar(50) NOT NULL,
  sortno int NOT NULL DEFAULT (0),
  seqno uniqueidentifier NOT NULL DEFAULT (newid()),
  dataname nvarchar(50) NOT NULL DEFAULT (''),
  readonly bit NOT NULL DEFAULT (0),
  datatype int NOT NULL DEFAULT (1),
  data_length int NOT NULL DEFAULT (20),
  formula nvarchar(500) NOT NULL DEFAULT (''),
  remark nvarchar(500) NOT NULL DEFAULT (''),
  colid varchar(20) NOT NULL DEFAULT (''),
  createby varchar(20) NOT NULL DEFAULT (''),
  createdt datetime NOT NULL DEFAULT (getdate()),
  lasteditby varchar(20) NOT NULL DEFAULT (''),
  lasteditdt datetime NOT NULL DEFAULT (getdate()));
CREATE TABLE apemodsetii (
  modset_no varchar(50) NOT NULL,
  sortno int NOT NULL DEFAULT (0),
  seqno uniqueidentifier NOT NULL DEFAULT (newid()),
  dataname nvarchar(50) NOT NULL DEFAULT (''),
  readonly bit NOT NULL DEFAULT (0),
  datawidth int NOT NULL DEFAULT (80),
  datatype int NOT NULL DEFAULT (1),
  data_length int NOT NULL DEFAULT (20),
  formula nvarchar(500) NOT NULL DEFAULT (''),
  colid varchar(20) NOT NULL DEFAULT (''),
  createby varchar(20) NOT NULL DEFAULT (''),
  createdt datetime NOT NULL DEFAULT (getdate()),
  lasteditby varchar(20) NOT NULL DEFAULT (''),
  lasteditdt datetime NOT NULL DEFAULT (getdate()));
CREATE TABLE apemodseachi (
  modset_no varchar(50) NOT NULL,
  sortno int NOT NULL DEFAULT (0),
  seqno uniqueidentifier NOT NULL DEFAULT (newid()),
  dataname nvarchar(50) NOT NULL DEFAULT (''),
  readonly bit NOT NULL DEFAULT (0),
  datatype int NOT NULL DEFAULT (1),
  data_length int NOT NULL DEFAULT (20),
  remark nvarchar(500) NOT NULL DEFAULT (''),
  colid varchar(20) NOT NULL DEFAULT (''),
  formula nvarchar(500) NOT NULL DEFAULT (''),
  dbid varchar(50) NOT NULL DEFAULT (''),
  createby varchar(20) NOT NULL DEFAULT (''),
  createdt datetime NOT NULL DEFAULT (getdate()),
  lasteditby varchar(20) NOT NULL DEFAULT (''),
  lasteditdt datetime NOT NULL DEFAULT (getdate()));
CREATE TABLE asyseqno (
  seqnoname varchar(60) NOT NULL PRIMARY KEY,
  seqno varchar(20) NOT NULL DEFAULT ('1'),
  seqdesc nvarchar(100) NOT NULL DEFAULT (''),
  e_seqdesc nvarchar(100) NULL,
  c_seqdesc nvarchar(100) NULL,
  digits int NOT NULL DEFAULT (0),
  mindata int NULL,
  maxdata int NULL,
  headstr varchar(20) NOT NULL DEFAULT (''),
  seqtable varchar(50) NOT NULL DEFAULT (''),
  seqfld varchar(50) NOT NULL DEFAULT (''),
  createby varchar(20) NOT NULL DEFAULT (''),
  createdt datetime NOT NULL DEFAULT (getdate()));
CREATE TABLE asyrpth (
  rptno varchar(20) NOT NULL PRIMARY KEY,
  rptdesc nvarchar(100) NOT NULL DEFAULT (''),
  e_rptdesc nvarchar(100) NULL,
  c_rptdesc nvarchar(100) NULL,
  remark nvarchar(200) NOT NULL DEFAULT (''));
CREATE TABLE asyrpti (
  rptno varchar(20) NOT NULL,
  rptfile nvarchar(100) NOT NULL DEFAULT (''),
  rptname nvarchar(100) NOT NULL DEFAULT (''),
  e_rptname nvarchar(100) NULL,
  sortno int NOT NULL DEFAULT (0),
  doby varchar(20) NOT NULL DEFAULT (''),
  remark nvarchar(200) NOT NULL DEFAULT (''),
  used bit NOT NULL DEFAULT (1),
  subpath nvarchar(100) NOT NULL DEFAULT (''),
  rptview nvarchar(100) NOT NULL DEFAULT (''),
  testpage nvarchar(100) NOT NULL DEFAULT (''),
  testpara nvarchar(100) NOT NULL DEFAULT (''));
CREATE TABLE ammselset (
  datatype int NOT NULL PRIMARY KEY,
  tablename varchar(50) NOT NULL DEFAULT (''),
  seldesc nvarchar(100) NOT NULL DEFAULT (''),
  searchset nvarchar(500) NOT NULL DEFAULT (''),
  remark nvarchar(500) NOT NULL DEFAULT (''),
  createdt datetime NOT NULL DEFAULT (getdate()),
  lasteditby varchar(20) NOT NULL DEFAULT (''),
  lasteditdt datetime NOT NULL DEFAULT (getdate()));
CREATE TABLE asypara (
  parano varchar(20) NOT NULL,
  pvalue varchar(20) NOT NULL,
  pvaluedesc nvarchar(100) NOT NULL DEFAULT (''),
  e_pvaluedesc nvarchar(100) NULL,
  c_pvaluedesc nvarchar(100) NULL,
  PRIMARY KEY (parano, pvalue));
CREATE TABLE asyalert (
  refno varchar(30) NOT NULL,
  funcno varchar(50) NOT NULL,
  reffld varchar(30) NOT NULL DEFAULT (''),
  dotype varchar(10) NOT NULL DEFAULT (''),
  refby varchar(20) NOT NULL DEFAULT (''),
  refcreateby varchar(20) NOT NULL DEFAULT (''),
  remark nvarchar(200) NOT NULL DEFAULT (''),
  createdt datetime NOT NULL DEFAULT (getdate()));
CREATE TABLE asyuser (
  userno varchar(20) NOT NULL PRIMARY KEY,
  lname nvarchar(50) NOT NULL DEFAULT (''));
CREATE TABLE apedept (
  dept_no varchar(20) NOT NULL PRIMARY KEY,
  c_desc nvarchar(100) NOT NULL DEFAULT (''));

INSERT INTO asymod1 (moduno, modudesc, sortno) VALUES ('MM', N'Form designer', 1);
INSERT INTO asymod2 (moduno, sectno, sectdesc, sortno) VALUES ('MM', 'MM_BA', N'Settings', 1);
INSERT INTO asymod3 (moduno, sectno, funcno, sortno, funcdesc, webpage) VALUES ('MM', 'MM_BA', 'MM_BA_SELSET', 1, N'Selection settings', '../MM/ammsetsellist.aspx');
INSERT INTO asymod3 (moduno, sectno, funcno, sortno, funcdesc, webpage) VALUES ('MM', 'MM_BA', 'MM_BA_SE', 2, N'Search settings', '../MM/ammsetseachlist.aspx');
INSERT INTO asymod3 (moduno, sectno, funcno, sortno, funcdesc, webpage) VALUES ('MM', 'MM_BA', 'MM_BA_BA', 3, N'Form models', '../MM/ammsetlist.aspx');
INSERT INTO asymod3 (moduno, sectno, funcno, sortno, funcdesc, webpage) VALUES ('MM', 'MM_BA', 'MM_BA_COPY', 4, N'Copy settings', '../MM/ammcopylist.aspx');
INSERT INTO asyseqno (seqnoname, seqno, seqdesc, digits, headstr, seqtable, seqfld) VALUES ('MODSET_NO', '01', N'Module no.', 2, 'ZZ', 'asymod1', 'moduno');
INSERT INTO asyseqno (seqnoname, seqno, seqdesc, digits, headstr, seqtable, seqfld) VALUES ('SECSET_NO', '001', N'Section no.', 3, 'ZZ', 'apemodseth', 'cursect1');
INSERT INTO asyseqno (seqnoname, seqno, seqdesc, digits, headstr, seqtable, seqfld) VALUES ('FUCSET_NO', '00001', N'Function no.', 5, 'ZZ', 'apemodseth', 'modset_no1');
INSERT INTO asypara (parano, pvalue, pvaluedesc) VALUES ('RDCHK', '0', N'No');
INSERT INTO asypara (parano, pvalue, pvaluedesc) VALUES ('RDCHK', '1', N'Yes');
INSERT INTO asypara (parano, pvalue, pvaluedesc) VALUES ('DATATP', '0', N'Number');
INSERT INTO asypara (parano, pvalue, pvaluedesc) VALUES ('DATATP', '1', N'Text');
INSERT INTO asypara (parano, pvalue, pvaluedesc) VALUES ('DATATP', '2', N'Date');
INSERT INTO asypara (parano, pvalue, pvaluedesc) VALUES ('DATATP', '13', N'Note 1 label');
INSERT INTO asypara (parano, pvalue, pvaluedesc) VALUES ('DATATP', '14', N'Note 2 label');
INSERT INTO asypara (parano, pvalue, pvaluedesc) VALUES ('DATATP', '15', N'Note 3 label');
INSERT INTO asypara (parano, pvalue, pvaluedesc) VALUES ('DATATP', '16', N'Note 4 label');
INSERT INTO asypara (parano, pvalue, pvaluedesc) VALUES ('DATATP', '17', N'Customer');
INSERT INTO asypara (parano, pvalue, pvaluedesc) VALUES ('DATATP', '18', N'Vendor');
INSERT INTO asypara (parano, pvalue, pvaluedesc) VALUES ('DATATP', '19', N'Remark');
INSERT INTO asypara (parano, pvalue, pvaluedesc) VALUES ('DATATP', '20', N'User');
INSERT INTO asypara (parano, pvalue, pvaluedesc) VALUES ('DATATP', '21', N'Department');
INSERT INTO asypara (parano, pvalue, pvaluedesc) VALUES ('DATATP', '100', N'List');
INSERT INTO asypara (parano, pvalue, pvaluedesc) VALUES ('DATA1TP', '0', N'Number');
INSERT INTO asypara (parano, pvalue, pvaluedesc) VALUES ('DATA1TP', '1', N'Text');
INSERT INTO asypara (parano, pvalue, pvaluedesc) VALUES ('DATA1TP', '2', N'Date');
INSERT INTO asypara (parano, pvalue, pvaluedesc) VALUES ('DATA1TP', '3', N'Attachment');
INSERT INTO asypara (parano, pvalue, pvaluedesc) VALUES ('DATA1TP', '4', N'Part');
INSERT INTO asypara (parano, pvalue, pvaluedesc) VALUES ('DATA1TP', '5', N'Customer');
INSERT INTO asypara (parano, pvalue, pvaluedesc) VALUES ('DATA1TP', '6', N'Vendor');
INSERT INTO asypara (parano, pvalue, pvaluedesc) VALUES ('DATA1TP', '7', N'Remark');
INSERT INTO asypara (parano, pvalue, pvaluedesc) VALUES ('DATA1TP', '8', N'User');
INSERT INTO asypara (parano, pvalue, pvaluedesc) VALUES ('DATA1TP', '9', N'Department');
INSERT INTO asyuser (userno, lname) VALUES ('supervisor', N'Supervisor');
INSERT INTO apedept (dept_no, c_desc) VALUES ('D01', N'Head office');
