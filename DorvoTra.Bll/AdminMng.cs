/*
 * Reads and writes tbAdmin rows, each holding a uid and a pwd, by building parameterised SQL and
 * passing it to DbUser's ExistsData, ExecuteSql or Query helpers. The checks, insert, password
 * updates and delete are all keyed on uid. GetModel fetches one row and converts it through
 * DataRowToModel. GetList returns a DataTable, narrowed by an optional condition that the caller
 * writes. The class holds no state, so its methods can be called in any order.
 */
using System;
using System.Data;
using System.Text;
using System.Data.OleDb;
using DorvoTra.Common;
using DorvoTra.Mdl;
namespace DorvoTra.Bll
{
	/// <summary>
	/// 数据访问类:tbAdmin
	/// </summary>
	public class AdminMng 
	{
		public AdminMng()
		{}
		#region  BasicMethod
		/// <summary>
		/// 是否存在该记录
		/// </summary>
		public bool Exists(string uid)
		{
			StringBuilder strSql=new StringBuilder();
			strSql.Append("select uid from tbAdmin");
			strSql.Append(" where uid=@uid ");
			// OleDb binds parameters by position, not by name, so each array lists its parameters
			// in the order the placeholders appear in the SQL text.
			OleDbParameter[] parameters = {
					new OleDbParameter("@uid", OleDbType.VarChar,10)			};
			parameters[0].Value = uid;

			return DbUser.ExistsData(strSql.ToString(),parameters);
		}
        /// <summary>
        /// Matches only when a row has both this uid and this pwd. Add, UpPwd and Update store pwd
        /// exactly as given, so pwd must be passed here in the same form it was stored in.
        /// </summary>
        public bool Exists(string uid,string pwd)
        {
            StringBuilder strSql = new StringBuilder();
            strSql.Append("select uid from tbAdmin");
            strSql.Append(" where uid=@uid and pwd=@pwd");
            OleDbParameter[] parameters = {
					new OleDbParameter("@uid", OleDbType.VarChar,10),
					new OleDbParameter("@pwd", OleDbType.VarChar,50)   };
            parameters[0].Value = uid;
            parameters[1].Value = pwd;

            return DbUser.ExistsData(strSql.ToString(), parameters);
        }
        public bool UpPwd(string uid,string pwd)
        {
            StringBuilder strSql = new StringBuilder();
            strSql.Append("update tbAdmin set pwd=@pwd");
            strSql.Append(" where uid=@uid");
            // @pwd comes first because it is the first placeholder in the statement; swapping the
            // array order would write the uid into pwd. The statement is the same as Update's but
            // takes plain strings instead of a model.
            OleDbParameter[] parameters = {
					new OleDbParameter("@pwd", OleDbType.VarChar,50),
					new OleDbParameter("@uid", OleDbType.VarChar,10)  };
            parameters[0].Value = pwd;
            parameters[1].Value = uid;
            return DbUser.ExecuteSql(strSql.ToString(), parameters);
        }
        /// <summary>
		/// 增加一条数据
		/// </summary>
		public bool Add(AdminInfo model)
		{
			StringBuilder strSql=new StringBuilder();
			strSql.Append("insert into tbAdmin(");
			strSql.Append("uid,pwd)");
			strSql.Append(" values (");
			strSql.Append("@uid,@pwd)");
			OleDbParameter[] parameters = {
					new OleDbParameter("@uid", OleDbType.VarChar,10),
					new OleDbParameter("@pwd", OleDbType.VarChar,50)};
			parameters[0].Value = model.uid;
			parameters[1].Value = model.pwd;

			return DbUser.ExecuteSql(strSql.ToString(),parameters);
		}
		/// <summary>
		/// 更新一条数据
		/// </summary>
		public bool Update(AdminInfo model)
		{
			StringBuilder strSql=new StringBuilder();
			strSql.Append("update tbAdmin set ");
            strSql.Append("pwd=@pwd");
			strSql.Append(" where uid=@uid ");
			OleDbParameter[] parameters = {
					new OleDbParameter("@pwd", OleDbType.VarChar,50),
					new OleDbParameter("@uid", OleDbType.VarChar,10)};
			parameters[0].Value = model.pwd;
			parameters[1].Value = model.uid;

			return DbUser.ExecuteSql(strSql.ToString(),parameters);
		}

		/// <summary>
		/// 删除一条数据
		/// </summary>
		public bool Delete(string uid)
		{
			
			StringBuilder strSql=new StringBuilder();
			strSql.Append("delete from tbAdmin ");
			strSql.Append(" where uid=@uid ");
			OleDbParameter[] parameters = {
					new OleDbParameter("@uid", OleDbType.VarChar,10)			};
			parameters[0].Value = uid;

			return DbUser.ExecuteSql(strSql.ToString(),parameters);
		}


		/// <summary>
		/// 得到一个对象实体
		/// </summary>
		public DorvoTra.Mdl.AdminInfo GetModel(string uid)
		{
			
			StringBuilder strSql=new StringBuilder();
			strSql.Append("select uid,pwd from tbAdmin ");
			strSql.Append(" where uid=@uid ");
			OleDbParameter[] parameters = {
					new OleDbParameter("@uid", OleDbType.VarChar,10)			};
			parameters[0].Value = uid;

			// With no matching row the method returns null rather than an empty model; if several
			// rows share the uid, only the first is converted.
			DataTable dt = DbUser.Query(strSql.ToString(),parameters);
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
		/// 得到一个对象实体
		/// </summary>
		public DorvoTra.Mdl.AdminInfo DataRowToModel(DataRow row)
		{
			// A null row gives a model whose fields keep their defaults. A database null arrives
			// as DBNull, which passes the null test and becomes an empty string. The indexer
			// throws if the row lacks a uid or pwd column.
			DorvoTra.Mdl.AdminInfo model=new DorvoTra.Mdl.AdminInfo();
			if (row != null)
			{
				if(row["uid"]!=null)
				{
					model.uid=row["uid"].ToString();
				}
				if(row["pwd"]!=null)
				{
					model.pwd=row["pwd"].ToString();
				}
			}
			return model;
		}

		/// <summary>
		/// 获得数据列表
		/// </summary>
		public DataTable GetList(string strWhere)
		{
			StringBuilder strSql=new StringBuilder();
			strSql.Append("select uid,pwd ");
			strSql.Append(" FROM tbAdmin ");
			// strWhere is appended verbatim after ' where ', so it must be a complete condition on
			// tbAdmin columns, such as "uid='a1'". A blank or whitespace-only value returns every
			// row, and null throws at Trim.
			if(strWhere.Trim()!="")
			{
				strSql.Append(" where "+strWhere);
			}
			return DbUser.Query(strSql.ToString());
		}

		#endregion  BasicMethod
	}
}
