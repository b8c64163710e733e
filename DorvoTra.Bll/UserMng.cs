/*
 * Reads and writes rows of the tbUser table through parameterized OleDb SQL, handing every
 * statement to the DbUser helper to run. Lookup methods build a select keyed on uId and pass it to
 * DbUser.ExistsData, ExecuteScalar or Query, while each update method rewrites its own small group
 * of columns. Methods that accept an OleDbTransaction let several writes share one transaction.
 * AddUser, UpdateUserNormal and UpdateUserVIP open one with DbUser.BeginTrans, chain writes here
 * with CodeMng or RecordMng writes, and reach Commit only when every step succeeded. Because OleDb
 * binds parameters by position rather than by name, each parameter array is filled in the order
 * its placeholders appear in the SQL.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Text;
using System.Data.OleDb;
using DorvoTra.Common;
using DorvoTra.Mdl;

namespace DorvoTra.Bll
{
	/// <summary>
	/// 数据访问类:UserMng
	/// </summary>
	public class UserMng
	{
		public UserMng()
		{}

        /// <summary>
        /// Passes a select on uId to DbUser.ExistsData and returns its answer unchanged; the other
        /// lookups below share this shape and differ only in the extra where conditions.
        /// </summary>
        public bool Exists(string uId)
        {
            StringBuilder strSql = new StringBuilder();
            strSql.Append("select uId from tbUser");
            strSql.Append(" where uId=@uId ");
            OleDbParameter[] parameters = {
					new OleDbParameter("@uId", OleDbType.VarChar,20)};
            parameters[0].Value = uId;
            return DbUser.ExistsData(strSql.ToString(), parameters);
        }
        /// <summary>
        /// Matches uId and uPwd together, so the stored password text must equal uPwd exactly as
        /// passed; the parameter order, uId then uPwd, mirrors the where clause.
        /// </summary>
        public bool Exists(string uId, string uPwd)
        {
            StringBuilder strSql = new StringBuilder();
            strSql.Append("select uId from tbUser");
            strSql.Append(" where uId=@uId and uPwd=@uPwd");
            OleDbParameter[] parameters = {
					new OleDbParameter("@uId", OleDbType.VarChar,20),
					new OleDbParameter("@uPwd", OleDbType.VarChar,50)};

            parameters[0].Value = uId;
            parameters[1].Value = uPwd;

            return DbUser.ExistsData(strSql.ToString(), parameters);
        }

        public bool IsAdmin(string uId)
        {
            StringBuilder strSql = new StringBuilder();
            strSql.Append("select uId from tbUser");
            // Gives true only when the row for uId has uType 8; any other uType value, or an
            // unknown uId, gives false.
            strSql.Append(" where uId=@uId and uType=8");
            OleDbParameter[] parameters = {
					new OleDbParameter("@uId", OleDbType.VarChar,20)};
            parameters[0].Value = uId;
            return DbUser.ExistsData(strSql.ToString(), parameters);
        }

        public bool IsStop(string uId)
        {
            StringBuilder strSql = new StringBuilder();
            strSql.Append("select uId from tbUser");
            // Only state 1 counts here; Add inserts state 0, so a newly added user gives false
            // until UpdateState writes 1.
            strSql.Append(" where uId=@uId and state=1");
            OleDbParameter[] parameters = {
					new OleDbParameter("@uId", OleDbType.VarChar,20)};
            parameters[0].Value = uId;
            return DbUser.ExistsData(strSql.ToString(), parameters);
        }

        public bool ExistsPwdCode(string uId, string pwdCode)
        {
            StringBuilder strSql = new StringBuilder();
            strSql.Append("select uId from tbUser");
            // The code must equal the value stored by UpdateUserPwdCode; UpdatePwd clears the
            // column, so a code saved before a password change stops matching afterwards.
            strSql.Append(" where uId=@uId and pwdCode=@pwdCode");
            OleDbParameter[] parameters = {
					new OleDbParameter("@uId", OleDbType.VarChar,20),
                    new OleDbParameter("@pwdCode", OleDbType.VarChar,20)};

            parameters[0].Value = uId;
            parameters[1].Value = pwdCode;

            return DbUser.ExistsData(strSql.ToString(), parameters);
        }

        public bool ExistsSession(string uId, string session)
        {
            StringBuilder strSql = new StringBuilder();
            strSql.Append("select uId from tbUser");
            // Compares against the loginSession value that UpdateLogin stores, so only the session
            // written by the most recent UpdateLogin call for this uId matches.
            strSql.Append(" where uId=@uId and loginSession=@loginSession");
            OleDbParameter[] parameters = {
					new OleDbParameter("@uId", OleDbType.VarChar,20),
					new OleDbParameter("@loginSession", OleDbType.VarChar,50)};
            parameters[0].Value = uId;
            parameters[1].Value = session;
            return DbUser.ExistsData(strSql.ToString(), parameters);
        }

        /// <summary>
        /// 增加一条数据
        /// </summary>
        public bool Add(UserInfo model)
        {
            // Delegates with a null transaction, so the insert is not tied to any caller's
            // transaction.
            return Add(model, null);
        }
        /// <summary>
        /// 增加一条数据
        /// </summary>
        public bool Add(UserInfo model,OleDbTransaction trans)
        {
            StringBuilder strSql = new StringBuilder();
            strSql.Append("insert into tbUser(");
            strSql.Append("uId,uName,uPwd,uType,email,phone,qq,blog,sign,img,regCode,regTime,balance,isExp,expLevel,state)");
            strSql.Append(" values (");
            // The state column gets the literal 0 rather than a parameter, so model.state is
            // ignored on insert; inTime, inCount, expType, pwdCode, vipEnd and loginSession are
            // not written here at all.
            strSql.Append("@uId,@uName,@uPwd,@uType,@email,@phone,@qq,@blog,@sign,@img,@regCode,@regTime,@balance,@isExp,@expLevel,0)");
            OleDbParameter[] parameters = {
					new OleDbParameter("@uId", OleDbType.VarChar,20),
					new OleDbParameter("@uName", OleDbType.VarChar,50),
					new OleDbParameter("@uPwd", OleDbType.VarChar,50),
					new OleDbParameter("@uType", OleDbType.SmallInt),
					new OleDbParameter("@email", OleDbType.VarChar,50),
					new OleDbParameter("@phone", OleDbType.VarChar,50),
					new OleDbParameter("@qq", OleDbType.VarChar,20),
					new OleDbParameter("@blog", OleDbType.VarChar,50),
					new OleDbParameter("@sign", OleDbType.VarChar,50),
					new OleDbParameter("@img", OleDbType.VarChar,50),
					new OleDbParameter("@regCode", OleDbType.VarChar,50),
					new OleDbParameter("@regTime", OleDbType.Date),
					new OleDbParameter("@balance", OleDbType.Integer,4),
					new OleDbParameter("@isExp", OleDbType.SmallInt),
					new OleDbParameter("@expLevel", OleDbType.SmallInt)};
            // Values are assigned by index, and that index order must match the placeholder order
            // in the values clause, because OleDb binds parameters by position.
            parameters[0].Value = model.uId;
            parameters[1].Value = model.uName;
            parameters[2].Value = model.uPwd;
            parameters[3].Value = model.uType;
            parameters[4].Value = model.email;
            parameters[5].Value = model.phone;
            parameters[6].Value = model.qq;
            parameters[7].Value = model.blog;
            parameters[8].Value = model.sign;
            parameters[9].Value = model.img;
            parameters[10].Value = model.regCode;
            parameters[11].Value = model.regTime;
            parameters[12].Value = model.balance;
            parameters[13].Value = model.isExp;
            parameters[14].Value = model.expLevel;
            // Returns whatever DbUser.ExecuteSql reports; AddUser treats false as a failure and
            // rolls back.
            return DbUser.ExecuteSql(strSql.ToString(), trans, parameters);
        }

		/// <summary>
		/// 更新一条数据
		/// </summary>
		public bool Update(UserInfo model)
		{
            StringBuilder strSql = new StringBuilder();
            strSql.Append("update tbUser set ");
            strSql.Append("uName=@uName,");
            strSql.Append("email=@email,");
            strSql.Append("phone=@phone,");
            strSql.Append("qq=@qq,");
            strSql.Append("blog=@blog,");
            // An empty img leaves the stored image untouched; any other value, including null,
            // adds the img assignment between blog and sign.
            if (model.img != "") { strSql.Append("img=@img,"); }
            strSql.Append("sign=@sign");
            strSql.Append(" where uId=@uId ");

            // The base array has no img parameter, so its order matches the SQL only when the img
            // clause was skipped.
            OleDbParameter[] parameters = {
					new OleDbParameter("@uName", OleDbType.VarChar,50),
					new OleDbParameter("@email", OleDbType.VarChar,50),
					new OleDbParameter("@phone", OleDbType.VarChar,50),
					new OleDbParameter("@qq", OleDbType.VarChar,20),
					new OleDbParameter("@blog", OleDbType.VarChar,50),
					new OleDbParameter("@sign", OleDbType.VarChar,50),
					new OleDbParameter("@uId", OleDbType.VarChar,20)};
            parameters[0].Value = model.uName;
            parameters[1].Value = model.email;
            parameters[2].Value = model.phone;
            parameters[3].Value = model.qq;
            parameters[4].Value = model.blog;
            parameters[5].Value = model.sign;
            parameters[6].Value = model.uId;
            // This must use the same test as the SQL builder above, so the parameter count always
            // equals the number of placeholders.
            if (model.img != "")
            {
                OleDbParameter imgParameter = new OleDbParameter("@img", OleDbType.VarChar);
                // A null img reaches this point because null != "" is true, and it is stored as an
                // empty string.
                imgParameter.Value = model.img ?? "";
                List<OleDbParameter> list = new List<OleDbParameter>(parameters);
                // Index 5 puts img right after blog (index 4) and before sign, matching the clause
                // order; the final order becomes uName, email, phone, qq, blog, img, sign, uId.
                list.Insert(5, imgParameter);
                parameters = list.ToArray();
            }
            return DbUser.ExecuteSql(strSql.ToString(), parameters);
        }

        /// <summary>
        /// Writes the three exp columns from the model; GetExpList filters on these same columns,
        /// isExp=1 and the expType pattern.
        /// </summary>
        public bool SetExp(UserInfo model)
        {
            StringBuilder strSql = new StringBuilder();
            strSql.Append("update tbUser set ");
            strSql.Append("isExp=@isExp,");
            strSql.Append("expLevel=@expLevel,");
            strSql.Append("expType=@expType");
            strSql.Append(" where uId=@uId ");

            OleDbParameter[] parameters = {
                    new OleDbParameter("@isExp", OleDbType.SmallInt),
					new OleDbParameter("@expLevel", OleDbType.SmallInt),
                    new OleDbParameter("@expType", OleDbType.VarChar,255),
					new OleDbParameter("@uId", OleDbType.VarChar,20)};
            parameters[0].Value = model.isExp;
            parameters[1].Value = model.expLevel;
            parameters[2].Value = model.expType;
            parameters[3].Value = model.uId;
            return DbUser.ExecuteSql(strSql.ToString(), parameters);
        }

        /// <summary>
        /// Sets uType and vipEnd together under the caller's transaction; UpdateUserNormal and
        /// UpdateUserVIP build a minimal model holding only uId, uType and vipEnd for it.
        /// </summary>
        public bool UpdateUserType(UserInfo model,OleDbTransaction trans)
        {
            StringBuilder strSql = new StringBuilder();
            strSql.Append("update tbUser set ");
            strSql.Append("uType=@uType,");
            strSql.Append("vipEnd=@vipEnd ");
            strSql.Append(" where uId=@uId ");

            OleDbParameter[] parameters = {
                    new OleDbParameter("@uType", OleDbType.SmallInt),
					new OleDbParameter("@vipEnd", OleDbType.Date),
					new OleDbParameter("@uId", OleDbType.VarChar,20)};
            parameters[0].Value = model.uType;
            parameters[1].Value = model.vipEnd;
            parameters[2].Value = model.uId;
            return DbUser.ExecuteSql(strSql.ToString(), trans,parameters);
        }

        /// <summary>
        /// Unlike Update, this writes img unconditionally, so an empty img clears the stored value.
        /// </summary>
        public bool UpdateImg(UserInfo model)
        {
            StringBuilder strSql = new StringBuilder();
            strSql.Append("update tbUser set ");
            strSql.Append("img=@img");
            strSql.Append(" where uId=@uId ");

            OleDbParameter[] parameters = {
                    new OleDbParameter("@img", OleDbType.VarChar,50),
					new OleDbParameter("@uId", OleDbType.VarChar,20)};

            parameters[0].Value = model.img;
            parameters[1].Value = model.uId;
         
            return DbUser.ExecuteSql(strSql.ToString(), parameters);
        }

        /// <summary>
        /// Writes model.state as given; IsStop reports true only after this has stored 1, and
        /// GetList can filter on the same column.
        /// </summary>
        public bool UpdateState(UserInfo model)
        {
            StringBuilder strSql = new StringBuilder();
            strSql.Append("update tbUser set ");
            strSql.Append("state=@state");
            strSql.Append(" where uId=@uId ");
            OleDbParameter[] parameters = { 
                    new OleDbParameter("@state", OleDbType.SmallInt),
					new OleDbParameter("@uId", OleDbType.VarChar,20)};
            parameters[0].Value = model.state;
            parameters[1].Value = model.uId;
            return DbUser.ExecuteSql(strSql.ToString(), parameters);
        }

        public bool UpdatePwd(UserInfo model)
        {
            StringBuilder strSql = new StringBuilder();
            strSql.Append("update tbUser set ");
            strSql.Append("uPwd=@uPwd,");
            strSql.Append("pwdCode=@pwdCode");
            strSql.Append(" where uId=@uId ");
            OleDbParameter[] parameters = {
					new OleDbParameter("@uPwd", OleDbType.VarChar,50),
                    new OleDbParameter("@pwdCode", OleDbType.VarChar,20),
					new OleDbParameter("@uId", OleDbType.VarChar,20)};
            parameters[0].Value = model.uPwd;
            // pwdCode is cleared along with every password change, whatever model.pwdCode holds,
            // so a code saved earlier by UpdateUserPwdCode stops matching in ExistsPwdCode.
            parameters[1].Value = "";
            parameters[2].Value = model.uId;
            return DbUser.ExecuteSql(strSql.ToString(), parameters);
        }

        public bool UpdateLogin(UserInfo model)
        {
            StringBuilder strSql = new StringBuilder();
            strSql.Append("update tbUser set ");
            // inCount is incremented in the database rather than taken from the model, so
            // model.inCount is ignored and each call adds one.
            strSql.Append("inCount=inCount+1,");
            strSql.Append("inTime=@inTime,");
            strSql.Append("loginSession=@loginSession,");
            strSql.Append("inIp=@inIp");
            strSql.Append(" where uId=@uId ");
            OleDbParameter[] parameters = {
					new OleDbParameter("@inTime", OleDbType.Date),
					new OleDbParameter("@loginSession", OleDbType.VarChar,50),
					new OleDbParameter("@inIp", OleDbType.VarChar,30),
					new OleDbParameter("@uId", OleDbType.VarChar,20)};
            parameters[0].Value = model.inTime;
            // The session stored here is what ExistsSession later compares against, so each call
            // replaces the previous session.
            parameters[1].Value = model.loginSession;
            parameters[2].Value = model.inIp;
            parameters[3].Value = model.uId;
            return DbUser.ExecuteSql(strSql.ToString(), parameters);
        }
		/// <summary>
		/// 删除一条数据
		/// </summary>
		public bool Delete(string uId)
		{
			
			StringBuilder strSql=new StringBuilder();
			strSql.Append("delete from tbUser ");
			strSql.Append(" where uId=@uId ");
			OleDbParameter[] parameters = {
					new OleDbParameter("@uId", OleDbType.VarChar,20)			};
			parameters[0].Value = uId;

            // The result comes straight from DbUser.ExecuteSql; this method touches no table other
            // than tbUser.
            return DbUser.ExecuteSql(strSql.ToString(), parameters);
		}
		/// <summary>
		/// 得到一个对象实体
		/// </summary>
		public DorvoTra.Mdl.UserInfo GetModel(string uId)
		{
			StringBuilder strSql=new StringBuilder();
			// Selects every column DataRowToModel reads; leaving a column out would make
			// DataRowToModel throw, because indexing a DataRow by an absent column name throws
			// ArgumentException.
			strSql.Append("select uId,uName,uPwd,uType,email,phone,qq,blog,sign,img,regCode,regTime,inTime,inCount,balance,isExp,expLevel,expType,pwdCode,vipEnd,loginSession,state from tbUser ");
            strSql.Append(" where uId=@uId ");
			OleDbParameter[] parameters = {
					new OleDbParameter("@uId", OleDbType.VarChar,20)			};
			parameters[0].Value = uId;

            DataTable ds = DbUser.Query(strSql.ToString(), parameters);
			// No matching row gives null, so callers must check the result before using it.
			if(ds.Rows.Count>0)
			{
				return DataRowToModel(ds.Rows[0]);
			}
			else
			{
				return null;
			}
		}

		/// <summary>
		/// 得到一个对象实体
		/// </summary>
		public DorvoTra.Mdl.UserInfo DataRowToModel(DataRow row)
		{
			DorvoTra.Mdl.UserInfo model=new DorvoTra.Mdl.UserInfo();
			// A null row yields a model with default field values rather than null.
			if (row != null)
			{
				// Database nulls come back as DBNull, which is not C# null, so these checks pass
				// and ToString turns such values into empty strings.
				if(row["uId"]!=null)
				{
					model.uId=row["uId"].ToString();
				}
				if(row["uName"]!=null)
				{
					model.uName=row["uName"].ToString();
				}
				if(row["uPwd"]!=null)
				{
					model.uPwd=row["uPwd"].ToString();
				}
				// Numeric and date columns also skip the empty text that DBNull.ToString produces
				// and keep the model's default; non-empty text that int.Parse or DateTime.Parse
				// cannot read throws.
				if(row["uType"]!=null && row["uType"].ToString()!="")
				{
					model.uType=int.Parse(row["uType"].ToString());
				}
				if(row["email"]!=null)
				{
					model.email=row["email"].ToString();
				}
				if(row["phone"]!=null)
				{
					model.phone=row["phone"].ToString();
				}
				if(row["qq"]!=null)
				{
					model.qq=row["qq"].ToString();
				}
				if(row["blog"]!=null)
				{
					model.blog=row["blog"].ToString();
				}
				if(row["sign"]!=null)
				{
					model.sign=row["sign"].ToString();
				}
				if(row["img"]!=null)
				{
					model.img=row["img"].ToString();
				}
				if(row["regCode"]!=null)
				{
					model.regCode=row["regCode"].ToString();
				}
				if(row["regTime"]!=null && row["regTime"].ToString()!="")
				{
					// DateTime.Parse reads the text produced by ToString under the current
					// culture, so this round trip relies on both steps using the same culture.
					model.regTime=DateTime.Parse(row["regTime"].ToString());
				}
				if(row["inTime"]!=null && row["inTime"].ToString()!="")
				{
					model.inTime=DateTime.Parse(row["inTime"].ToString());
				}
				if(row["inCount"]!=null && row["inCount"].ToString()!="")
				{
					model.inCount=int.Parse(row["inCount"].ToString());
				}
				if(row["balance"]!=null && row["balance"].ToString()!="")
				{
					model.balance=int.Parse(row["balance"].ToString());
				}
				if(row["isExp"]!=null && row["isExp"].ToString()!="")
				{
					model.isExp=int.Parse(row["isExp"].ToString());
				}
				if(row["expLevel"]!=null && row["expLevel"].ToString()!="")
				{
					model.expLevel=int.Parse(row["expLevel"].ToString());
				}
				if (row["expType"] != null)
				{
					model.expType=row["expType"].ToString();
				}
				if(row["pwdCode"]!=null)
				{
					model.pwdCode=row["pwdCode"].ToString();
				}
				if(row["vipEnd"]!=null && row["vipEnd"].ToString()!="")
				{
					model.vipEnd=DateTime.Parse(row["vipEnd"].ToString());
				}
				if(row["loginSession"]!=null)
				{
					model.loginSession=row["loginSession"].ToString();
				}
				if(row["state"]!=null && row["state"].ToString()!="")
				{
					model.state=int.Parse(row["state"].ToString());
				}
			}
			return model;
		}

        public DataTable GetList(string strKey, string strName, int state,int type)
        {
            StringBuilder strSql = new StringBuilder();
            List<OleDbParameter> parameters = new List<OleDbParameter>();
            strSql.Append("select uId,uName,");
            // Jet SQL functions turn codes into display text: switch maps uType 1 and 2 to their
            // own labels and any other value to a third label, format renders regTime as a date
            // string, and the two iif calls label isExp and state.
            strSql.Append(" switch(uType=1,'标准',uType=2,'VIP',true,'试用') as suType,");
            strSql.Append(" email,balance,");
            strSql.Append(" format(regTime,'yyyy-mm-dd') as sregTime,");
            strSql.Append(" iif(isExp=1,CStr(expLevel)+'星','') as sisExp, ");
            strSql.Append(" iif(state=1,'冻结','正常') as sstate ");
            // where 1=1 lets every optional filter below begin with "and", whether or not any
            // filter is added.
            strSql.Append(" FROM tbUser where 1=1 ");
            // A blank or whitespace-only strKey adds no filter, while a null strKey throws on
            // Trim; other text is wrapped in % so it matches anywhere in uId, for example ab
            // becomes %ab%.
            if (strKey.Trim() != "")
            {
                strSql.Append(" and uId like @strKey");
                OleDbParameter keyParameter = new OleDbParameter("@strKey", OleDbType.VarChar);
                keyParameter.Value = "%" + strKey + "%";
                parameters.Add(keyParameter);
            }
            // Parameters go into the list in the order their clauses are appended, which
            // positional binding relies on; the name @strUid plays no part in binding.
            if (strName.Trim() != "")
            {
                strSql.Append(" and uName like @strUid");
                OleDbParameter nameParameter = new OleDbParameter("@strUid", OleDbType.VarChar);
                nameParameter.Value = "%" + strName + "%";
                parameters.Add(nameParameter);
            }
            // A value of -1 for type or state means no filter; any other value is appended as
            // integer text directly into the SQL.
            if (type != -1) { strSql.Append(" and uType=" + type); }
            if (state != -1) { strSql.Append(" and state=" + state); }
            strSql.Append(" order by regTime desc");
            return DbUser.Query(strSql.ToString(), parameters.ToArray());
        }

        public DataTable GetExpList(string sType)
        {
            StringBuilder strSql = new StringBuilder();
            // expLevel 1 through 5 becomes a row of that many star characters, any other value
            // including null becomes an empty string, and the result keeps the column name
            // expLevel.
            strSql.Append("select uId,uName,uType,email,phone,qq,blog,sign,img,isExp,switch(expLevel=1,'★',expLevel=2,'★★',expLevel=3,'★★★',expLevel=4,'★★★★',expLevel=5,'★★★★★',true,'') as expLevel ");
            strSql.Append(" FROM tbUser ");
            strSql.Append(" where isExp=1");
            strSql.Append(" and  expType like @expType");
            OleDbParameter[] parameters = {
					new OleDbParameter("@expType", OleDbType.VarChar)};
            // The pattern requires sType followed by a comma somewhere in expType; for example,
            // sType 3 gives the pattern %3,%.
            parameters[0].Value = "%" + sType + ",%";
            return DbUser.Query(strSql.ToString(), parameters);
        }

        public DataTable GetList()
        {
            StringBuilder strSql = new StringBuilder();
            // Returns every column and every row, with no filter or ordering.
            strSql.Append("select * from tbUser");
            return DbUser.Query(strSql.ToString());
        }

        public string ConnectionString()
        {
            return DbUser.GetConnectionString();
        }

        public int GetUserBalance(string uid)
        {
            // Reads outside any transaction by passing null.
            return GetUserBalance(uid, null);
        }
        public int GetUserBalance(string uid, OleDbTransaction trans)
        {
            StringBuilder strSql = new StringBuilder();
            strSql.Append("select balance ");
            strSql.Append(" FROM tbUser ");
            strSql.Append(" where uId=@uId ");
            OleDbParameter[] parameters = { new OleDbParameter("@uId", OleDbType.VarChar, 20) };
            parameters[0].Value = uid;

            // Taking trans lets UpdateUserVIP read the balance inside the same transaction that
            // later changes it.
            object obj = DbUser.ExecuteScalar(strSql.ToString(),trans, parameters);
            // Returns -1 when ExecuteScalar gives null; a non-null value goes through
            // Convert.ToInt32.
            if (obj != null)
            { return Convert.ToInt32(obj); }
            else
            { return -1; }
        }

        public bool UpdateUserBalance(string uid, int rPrice, OleDbTransaction trans)
        {
            StringBuilder strSql = new StringBuilder();
            strSql.Append("update tbUser ");
            // rPrice is added, so a negative value deducts; the parentheses keep the SQL valid for
            // negative values, so -30 gives balance+(-30) and takes a balance of 100 to 70.
            strSql.Append(" set balance=balance+(" + rPrice + ")");
            strSql.Append(" where uId=@uId ");
            OleDbParameter[] parameters = {
					new OleDbParameter("@uId", OleDbType.VarChar,20)};
            parameters[0].Value = uid;
            return DbUser.ExecuteSql(strSql.ToString(), trans, parameters);
        }

        /// <summary>
        /// Registers a user only if model.regCode names a code that CodeMng can find; with no such
        /// code it returns false before any transaction is opened.
        /// </summary>
        public bool AddUser(UserInfo model)
        {
            CodeMng cManage = new CodeMng();
            CodeInfo cModel = cManage.GetCodeModel(model.regCode);
            if (cModel == null) { return false; }
            OleDbTransaction trans = DbUser.BeginTrans();
            try
            {
                // The user's type comes from the code's cType, overriding whatever uType the
                // caller set.
                model.uType = cModel.cType;
                // The user is inserted before the code is marked; a failure in either step rolls
                // back both, so the code row is left unchanged when the user is not added.
                if (!Add(model, trans)) { trans.Rollback(); return false; }

                // state 1 is written to the code row inside the same transaction as the insert, so
                // both commit together.
                cModel.state = 1;
                if (!cManage.Update(cModel, trans)) { trans.Rollback(); return false; }

                trans.Commit();
                return true;
            }
            catch (Exception ex) { trans.Rollback(); throw ex; }
        }

        public string GetUserEmail(string uid)
        {
            StringBuilder strSql = new StringBuilder();
            strSql.Append("select email ");
            strSql.Append(" FROM tbUser ");
            strSql.Append(" where uId=@uId ");
            OleDbParameter[] parameters = { new OleDbParameter("@uId", OleDbType.VarChar, 20) };
            parameters[0].Value = uid;
            object obj = DbUser.ExecuteScalar(strSql.ToString(), parameters);
            // Returns the literal text err when ExecuteScalar gives null, so callers must compare
            // against that text rather than test for null.
            if (obj != null)
            { return obj.ToString(); }
            else
            { return "err"; }
        }

        /// <summary>
        /// Stores the code that ExistsPwdCode later checks; UpdatePwd clears it again.
        /// </summary>
        public bool UpdateUserPwdCode(string uid, string pwdCode)
        {
            StringBuilder strSql = new StringBuilder();
            strSql.Append("update tbUser ");
            strSql.Append(" set pwdCode=@pwdCode");
            strSql.Append(" where uId=@uId ");
            OleDbParameter[] parameters = {
                     new OleDbParameter("@pwdCode", OleDbType.VarChar,20),
					new OleDbParameter("@uId", OleDbType.VarChar,20)};
            parameters[0].Value = pwdCode;
            parameters[1].Value = uid;
            return DbUser.ExecuteSql(strSql.ToString(), parameters);
        }

        public UserType GetUserType(string uid)
        {
            // Try is the fallback: it stays in place when ExecuteScalar gives null and is also
            // chosen for any uType other than Normal, VIP or Admin.
            UserType retType = UserType.Try;
            StringBuilder strSql = new StringBuilder();
            strSql.Append("select uType ");
            strSql.Append(" FROM tbUser ");
            strSql.Append(" where uId=@uId ");
            OleDbParameter[] parameters = { new OleDbParameter("@uId", OleDbType.VarChar, 20) };
            parameters[0].Value = uid;
            object obj = DbUser.ExecuteScalar(strSql.ToString(), parameters);
            if (obj != null)
            {
                switch (Convert.ToInt32(obj))
                {
                    case (int)UserType.Normal:
                        retType = UserType.Normal;
                        break;
                    case (int)UserType.VIP:
                        retType = UserType.VIP;
                        break;
                    case (int)UserType.Admin:
                        retType = UserType.Admin;
                        break;
                    default:
                        retType = UserType.Try;
                        break;
                }
            }
            return retType;
        }

        /// <summary>
        /// Works like AddUser but for an existing user: a found code switches uid to Normal and
        /// marks the code in one transaction, returning false without a transaction when the code
        /// is not found.
        /// </summary>
        public bool UpdateUserNormal(string uid,string regCode)
        {
            CodeMng cManage = new CodeMng();
            CodeInfo cModel = cManage.GetCodeModel(regCode);
            if (cModel == null) { return false; }

            OleDbTransaction trans = DbUser.BeginTrans();
            try
            {
                UserInfo uModel = new UserInfo();
                uModel.uId = uid;
                uModel.uType = (int)UserType.Normal;
                // Formatting to yyyy-MM-dd and parsing the text back drops the time of day, so
                // vipEnd becomes today at midnight.
                uModel.vipEnd = DateTime.Parse(DateTime.Now.ToString("yyyy-MM-dd"));
                if (!UpdateUserType(uModel, trans)) { trans.Rollback(); return false; }

                cModel.state = 1;
                // The code row is updated only after the user type change succeeded, and either
                // failure rolls back both.
                if (!cManage.Update(cModel, trans)) { trans.Rollback(); return false; }

                trans.Commit();
                return true;
            }
            catch (Exception ex)
            { trans.Rollback(); throw ex; }
        }



        /// <summary>
        /// Charges cPrice from the balance when it is positive, logs a record of the charge, and
        /// sets VIP type with vipEnd iMonth months ahead, all in one transaction.
        /// </summary>
        public bool UpdateUserVIP(string uid, int cPrice, int iMonth)
        {
            OleDbTransaction trans = DbUser.BeginTrans();
            try
            {
                //写入余额
                if (cPrice > 0)
                {
                    // The balance is read inside the transaction, so the logged value follows from
                    // the balance being changed; for example, a balance of 500 and a cPrice of 120
                    // give a logged balance of 380.
                    int NBalance = GetUserBalance(uid, trans);
                    int balance = NBalance - cPrice;
                    RecordMng rManage = new RecordMng();
                    RecordInfo rModel = new RecordInfo();
                    rModel.uId = uid;
                    rModel.amount = cPrice;
                    rModel.balance = balance;
                    rModel.opTime = DateTime.Now;
                    rModel.remark = "升级VIP[" + iMonth.ToString() + "个月]";
                    rModel.rType = (int)RecordInfo.EnumrType.减扣;
                    rModel.sId = "admin";
                    // The record is written before the balance is deducted; a failure in either
                    // step rolls back both.
                    if (!rManage.Add(rModel, trans)) { trans.Rollback(); return false; }
                    // Passing -cPrice makes UpdateUserBalance subtract, matching the balance
                    // already computed for the record.
                    if (!UpdateUserBalance(uid, -cPrice, trans)) { trans.Rollback(); return false; }
                }


                UserInfo uModel = new UserInfo();
                uModel.uId = uid;
                uModel.uType = (int)UserType.VIP;
                // vipEnd counts iMonth months from today rather than from any existing vipEnd, and
                // drops the time of day; for example, iMonth 3 gives midnight on the same day
                // three months from now.
                uModel.vipEnd = DateTime.Parse(DateTime.Now.AddMonths(iMonth).ToString("yyyy-MM-dd"));
                if (!UpdateUserType(uModel, trans)) { trans.Rollback(); return false; }
                // Reached only when the charge steps (if any) and the type update all returned
                // true.
                trans.Commit();
                return true;
            }
            catch (Exception ex)
            { trans.Rollback(); throw ex; }
        }
	}
}
