/*
 * Stores, finds and updates registration code rows in the tbCode table through OleDb queries built
 * with named placeholders and sent to DbUser. The row state is 0 while a code is in service, 1
 * once it is used and 2 once it is voided. Read queries return either DataTables for display or
 * CodeInfo objects built by DataRowToModel. AddCode is the one multi-step path. It opens a
 * transaction, charges the user for a paid code by writing a deduction record and lowering the
 * balance, then inserts the code, and it commits only if every step succeeds.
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
	/// CodeMng
	/// </summary>
	public class CodeMng
	{
		public CodeMng()
		{}
		#region  BasicMethod

		/// <summary>
		/// 是否存在该记录
		/// </summary>
		public bool Exists(int id)
		{
			StringBuilder strSql=new StringBuilder();
			strSql.Append("select id from tbCode");
			strSql.Append(" where id=@id and state=0");
			OleDbParameter[] parameters = {
					new OleDbParameter("@id", OleDbType.Integer,4)			};
			parameters[0].Value = id;

			return DbUser.ExistsData(strSql.ToString(),parameters);
		}
        /// <summary>
        /// Matches the code text and the type together, so the same text under another type is not
        /// found. OleDb binds parameters by position, so the array order must follow the
        /// placeholder order in the SQL.
        /// </summary>
        public bool Exists(string regCode, int cType)
        {
            StringBuilder strSql = new StringBuilder();
            strSql.Append("select id from tbCode");
            strSql.Append(" where regCode=@regCode and cType=@cType and state=0");
            OleDbParameter[] parameters = {
					new OleDbParameter("@regCode", OleDbType.VarChar,50),
					new OleDbParameter("@cType", OleDbType.SmallInt)			};
            parameters[0].Value = regCode;
            parameters[1].Value = cType;

            return DbUser.ExistsData(strSql.ToString(), parameters);
        }
        /// <summary>
        /// Checks the code text alone across all types, among rows still at state 0.
        /// </summary>
        public bool Exists(string regCode)
        {
            StringBuilder strSql = new StringBuilder();
            strSql.Append("select id from tbCode");
            strSql.Append(" where regCode=@regCode and state=0");
            OleDbParameter[] parameters = {
					new OleDbParameter("@regCode", OleDbType.VarChar,50)			};
            parameters[0].Value = regCode;

            return DbUser.ExistsData(strSql.ToString(), parameters);
        }


        /// <summary>
        /// 增加一条数据
        /// </summary>
        public bool Add(CodeInfo model)
        {
            // Passes null for the transaction, so the insert runs as a single statement.
            return Add(model, null);
        }

		/// <summary>
		/// 增加一条数据
		/// </summary>
		public bool Add(CodeInfo model,OleDbTransaction trans)
		{
			StringBuilder strSql=new StringBuilder();
			strSql.Append("insert into tbCode(");
			strSql.Append("regCode,cType,cPrice,opTime,opUid,state,remark)");
			strSql.Append(" values (");
			strSql.Append("@regCode,@cType,@cPrice,@opTime,@opUid,@state,@remark)");
			OleDbParameter[] parameters = {
					new OleDbParameter("@regCode", OleDbType.VarChar,50),
					new OleDbParameter("@cType", OleDbType.SmallInt),
					new OleDbParameter("@cPrice", OleDbType.Integer,4),
					new OleDbParameter("@opTime", OleDbType.Date),
					new OleDbParameter("@opUid", OleDbType.VarChar,20),
                    new OleDbParameter("@state", OleDbType.SmallInt),
					new OleDbParameter("@remark", OleDbType.VarChar,255)};
			parameters[0].Value = model.regCode;
			parameters[1].Value = model.cType;
			parameters[2].Value = model.cPrice;
			parameters[3].Value = model.opTime;
			parameters[4].Value = model.opUid;
            parameters[5].Value = model.state;
			parameters[6].Value = model.remark;

			return DbUser.ExecuteSql(strSql.ToString(),trans,parameters);
		}
		/// <summary>
		/// 更新一条数据
		/// </summary>
		public bool Update(CodeInfo model, OleDbTransaction trans)
		{
			StringBuilder strSql=new StringBuilder();
			strSql.Append("update tbCode set ");
            strSql.Append("state=@state");
			strSql.Append(" where id=@id");
			OleDbParameter[] parameters = {
					new OleDbParameter("@state", OleDbType.SmallInt),
					new OleDbParameter("@id", OleDbType.Integer,4)};
            parameters[0].Value = model.state;
			parameters[1].Value = model.id;

			return DbUser.ExecuteSql(strSql.ToString(),trans,parameters);
		}

		/// <summary>
		/// 删除一条数据
		/// </summary>
		public bool Delete(int id)
		{
			
			StringBuilder strSql=new StringBuilder();
			strSql.Append("update tbCode set state=2");
			strSql.Append(" where id=@id");
			OleDbParameter[] parameters = {
					new OleDbParameter("@id", OleDbType.Integer,4)			};
			parameters[0].Value = id;

			return DbUser.ExecuteSql(strSql.ToString(),parameters);
		}

		/// <summary>
		/// 得到一个对象实体
		/// </summary>
		public CodeInfo GetModel(int id)
		{
			
			StringBuilder strSql=new StringBuilder();
			strSql.Append("select id,regCode,cType,cPrice,opTime,opUid,state,remark from tbCode ");
			strSql.Append(" where id=@id");
			OleDbParameter[] parameters = {
					new OleDbParameter("@id", OleDbType.Integer,4)			};
			parameters[0].Value = id;

			DataTable dt=DbUser.Query(strSql.ToString(),parameters);
			if(dt.Rows.Count>0)
			{
				return DataRowToModel(dt.Rows[0]);
			}
			else
			{
				return null;
			}
		}
		
        /// <summary>
        /// Looks up by code text whatever the state is. If several rows share the text, the first
        /// row the query returns is used.
        /// </summary>
        public CodeInfo GetCodeModel(string sCode)
        {

            StringBuilder strSql = new StringBuilder();
            strSql.Append("select id,regCode,cType,cPrice,opTime,opUid,state,remark from tbCode ");
            strSql.Append(" where regCode=@regCode");
            OleDbParameter[] parameters = {
					new OleDbParameter("@regCode", OleDbType.VarChar,50)	 };
            parameters[0].Value = sCode;

            DataTable dt = DbUser.Query(strSql.ToString(), parameters);
            if (dt.Rows.Count > 0)
            {
                return DataRowToModel(dt.Rows[0]);
            }
            else
            {
                return null;
            }
        }

		/// <summary>
		/// 得到一个对象实体
		/// </summary>
		public CodeInfo DataRowToModel(DataRow row)
		{
			CodeInfo model=new CodeInfo();
			if (row != null)
			{
				if(row["id"]!=null && row["id"].ToString()!="")
				{
					model.id= int.Parse(row["id"].ToString());
				}
				if(row["regCode"]!=null)
				{
					model.regCode=row["regCode"].ToString();
				}
				if(row["cType"]!=null && row["cType"].ToString()!="")
				{
					model.cType=int.Parse(row["cType"].ToString());
				}
				if(row["cPrice"]!=null && row["cPrice"].ToString()!="")
				{
					model.cPrice=int.Parse(row["cPrice"].ToString());
				}
				if(row["opTime"]!=null && row["opTime"].ToString()!="")
				{
					model.opTime=DateTime.Parse(row["opTime"].ToString());
				}
				if(row["opUid"]!=null)
				{
					model.opUid=row["opUid"].ToString();
				}
				if(row["state"]!=null && row["state"].ToString()!="")
				{
					model.state=int.Parse(row["state"].ToString());
				}
				if(row["remark"]!=null)
				{
					model.remark=row["remark"].ToString();
				}
			}
			return model;
		}

		/// <summary>
		/// 获得数据列表
		/// </summary>
        public DataTable GetList(string strKey, string strUid, int state, int type)
        {
            StringBuilder strSql = new StringBuilder();
            List<OleDbParameter> parameters = new List<OleDbParameter>();
            strSql.Append("select id,regCode,");
            strSql.Append(" iif(cType=1,'标准版','试用版') as scType, ");
            strSql.Append(" iif(cPrice=0,'免费',Cstr(cPrice)) as scPrice, ");
            strSql.Append(" format(opTime,'yyyy-mm-dd') as sopTime,");
            strSql.Append(" switch(state=1,'已使用',state=2,'作废',true,'正常') as sstate,");
            strSql.Append(" opUid");
            strSql.Append(" FROM tbCode where 1=1 ");
            // A blank or whitespace-only key adds no filter. Otherwise the key is wrapped in % so
            // it matches anywhere in the code. For example, "AB" matches "XXABYY".
            if (strKey.Trim() != "")
            {
                strSql.Append(" and regCode like @regCode");
                parameters.Add(new OleDbParameter("@regCode", "%" + strKey + "%"));
            }
            if (strUid.Trim() != "")
            {
                strSql.Append(" and opUid like @opUid");
                parameters.Add(new OleDbParameter("@opUid", "%" + strUid + "%"));
            }

            if (type != -1)
            {
                // The type and state numbers are appended straight into the SQL text rather than
                // bound, so they do not take parameter slots and the positional order of the
                // parameters is unaffected.
                strSql.Append(" and cType=" + type);
            }
            if (state != -1)
            {
                strSql.Append(" and state=" + state);
            }
            // Newest ids come first.
            strSql.Append(" order by id desc ");
            return DbUser.Query(strSql.ToString(), parameters.ToArray());
        }

        /// <summary>
        /// 获得用户已生成的授权码列表
        /// </summary>
        public DataTable GetUserCodeList(string uid, int cType, int state, string dtBegin, string dtEnd)
        {
            StringBuilder strSql = new StringBuilder();
            strSql.Append("select regCode,cType,cPrice,opTime,state,id,opUid ");
            strSql.Append(" FROM tbCode where opUid=@opUid");

            List<OleDbParameter> oP = new List<OleDbParameter>();
            OleDbParameter pUid = new OleDbParameter("@opUid", OleDbType.VarChar, 20);
            pUid.Value = uid;
            oP.Add(pUid);

            if (cType != -1)
            {
                strSql.Append(" and cType=" + cType);
            }
            if (state != -1)
            {
                strSql.Append(" and state=" + state);
            }
            // opTime is formatted as zero-padded year-month-day text and compared as a string.
            // That ordering matches date order only if dtBegin and dtEnd use the same format. An
            // empty string leaves that end of the range open.
            if (dtBegin.Length > 0)
            {
                strSql.Append(" and Format(opTime, \"yyyy-mm-dd\")>=@dtBegin");
                oP.Add(new OleDbParameter("@dtBegin", dtBegin));
            }
            if (dtEnd.Length > 0)
            {
                strSql.Append(" and Format(opTime, \"yyyy-mm-dd\")<=@dtEnd");
                oP.Add(new OleDbParameter("@dtEnd", dtEnd));
            }

            return DbUser.Query(strSql.ToString(), oP.ToArray());
        }
        /// <summary>
        /// Counts the free trial codes (type 0, price 0) a user created, optionally within a date
        /// range given in the same year-month-day text form as above.
        /// </summary>
        public int getUserFreeCodeCount(string uid, string dtBegin, string dtEnd)
        {
            StringBuilder strSql = new StringBuilder();
            strSql.Append("select count(id)");
            strSql.Append(" FROM tbCode where opUid=@opUid and cType=0 and cPrice=0 ");

            List<OleDbParameter> oP = new List<OleDbParameter>();
            OleDbParameter pUid = new OleDbParameter("@opUid", OleDbType.VarChar, 20);
            pUid.Value = uid;
            oP.Add(pUid);

            if (dtBegin.Length>0)
            {
                strSql.Append(" and Format(opTime, \"yyyy-mm-dd\")>=@dtBegin");
                oP.Add(new OleDbParameter("@dtBegin", dtBegin));
            }
            if (dtEnd.Length>0)
            {
                strSql.Append(" and Format(opTime, \"yyyy-mm-dd\")<=@dtEnd");
                oP.Add(new OleDbParameter("@dtEnd", dtEnd));
            }
            object obj = DbUser.ExecuteScalar(strSql.ToString(), oP.ToArray());
            // A count query normally returns a number. The value -1 is returned only when the
            // scalar comes back null, so callers can tell that case apart from a real count of 0.
            if (obj != null)
            {
                return Convert.ToInt32(obj);
            }
            else
            {
                return -1;
            }

        }
        #endregion  BasicMethod

        /// <summary>
        /// Every step shares one transaction, so a failure at any point undoes the deduction
        /// record, the balance change and the insert together.
        /// </summary>
        public bool AddCode(CodeInfo model)
        {
            OleDbTransaction trans = DbUser.BeginTrans();
            try
            {
                // Free codes skip the charging steps entirely and go straight to the insert.
                if (model.cPrice > 0)
                {
                    UserMng uMng = new UserMng();
                    int balance = uMng.GetUserBalance(model.opUid, trans);
                    // The new balance is worked out locally for the record. For example, a balance
                    // of 100 and a price of 30 record a balance of 70. The stored balance is
                    // changed by a separate call with -30.
                    int tmpbalance = balance - model.cPrice;

                    RecordMng rMng = new RecordMng();
                    RecordInfo rInfo = new RecordInfo();

                    //记录记录
                    rInfo.uId = model.opUid;
                    rInfo.amount = model.cPrice;
                    rInfo.balance = tmpbalance;
                    rInfo.opTime = model.opTime;
                    rInfo.remark = "生成授权码";
                    // The record is stored as a deduction made by the fixed operator id "admin".
                    rInfo.rType = (int)RecordInfo.EnumrType.减扣;
                    rInfo.sId = "admin";


                    if (!rMng.Add(rInfo, trans))
                    {
                        trans.Rollback();
                        return false;
                    }

                    // A negative amount is passed, so the call lowers the balance by the price.
                    if (!uMng.UpdateUserBalance(model.opUid, -model.cPrice, trans))
                    {
                        trans.Rollback();
                        return false;
                    }
                }
                // The code row is inserted last, after any charge, and the commit happens only
                // here once the insert succeeds.
                if (!Add(model, trans))
                {
                    trans.Rollback();
                    return false;
                }
                else
                {
                    trans.Commit();
                    return true;
                }

            }
            catch (Exception ex)
            {
                // The rollback is done before rethrowing so the transaction is not left open when
                // an exception escapes.
                trans.Rollback();
                throw ex;
            }

        }
    }
}
