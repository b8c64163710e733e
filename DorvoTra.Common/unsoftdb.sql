-- The user database unsoftdb.mdb: run once when DbUser first opens a new file.
CREATE TABLE tbAdmin (uid TEXT, pwd TEXT);
CREATE TABLE tbUser (uId TEXT, uName TEXT, uPwd TEXT, uType INTEGER, email TEXT, phone TEXT, qq TEXT,
  blog TEXT, sign TEXT, img TEXT, regCode TEXT, regTime DATETIME, inTime DATETIME, inCount INTEGER DEFAULT 0,
  inIp TEXT, balance INTEGER, isExp INTEGER, expLevel INTEGER, expType TEXT, pwdCode TEXT, vipEnd DATETIME,
  loginSession TEXT, state INTEGER);
CREATE TABLE tbCode (id INTEGER PRIMARY KEY AUTOINCREMENT, regCode TEXT, cType INTEGER, cPrice INTEGER,
  opTime DATETIME, opUid TEXT, state INTEGER, remark TEXT);
CREATE TABLE tbCard (id INTEGER PRIMARY KEY AUTOINCREMENT, cardCode TEXT, cPrice INTEGER, opTime DATETIME,
  opUid TEXT, state INTEGER, remark TEXT);
CREATE TABLE tbRecord (id INTEGER PRIMARY KEY AUTOINCREMENT, uId TEXT, rType INTEGER, opTime DATETIME,
  sId TEXT, amount INTEGER, balance INTEGER, remark TEXT);
CREATE TABLE tbCollect (uid TEXT, sid INTEGER, stype INTEGER, sname TEXT);
CREATE TABLE tbData (id INTEGER PRIMARY KEY AUTOINCREMENT, tid INTEGER, dtype INTEGER, dname TEXT,
  parid INTEGER, url TEXT, opTime DATETIME);
CREATE TABLE tbType (id INTEGER PRIMARY KEY AUTOINCREMENT, tName TEXT, tType INTEGER, pic TEXT,
  state INTEGER, isSoft INTEGER, isHard INTEGER);
CREATE TABLE tbQuestion (id INTEGER PRIMARY KEY AUTOINCREMENT, qname TEXT, qtype INTEGER, qdes TEXT,
  uid TEXT, qtime DATETIME, state INTEGER);
CREATE TABLE tbQAnswer (id INTEGER PRIMARY KEY AUTOINCREMENT, qid INTEGER, ades TEXT, auid TEXT,
  atime DATETIME, state INTEGER);
CREATE TABLE tbSet (sKey TEXT, sVal TEXT, sDes TEXT);
CREATE TABLE tbTools (id INTEGER PRIMARY KEY AUTOINCREMENT, dname TEXT, parid INTEGER, url TEXT, exe TEXT,
  opTime DATETIME, state INTEGER);
INSERT INTO tbSet (sKey, sVal) VALUES ('RegCode_N_N_Price', '0'), ('RegCode_N_T_Count', '0'),
  ('RegCode_N_T_Price', '0'), ('RegCode_V_N_Price', '0'), ('RegCode_V_T_Count', '0'),
  ('RegCode_V_T_Price', '0'), ('VIP_Price', '0');
