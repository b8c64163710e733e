/*
 * Manages questions in tbQuestion; each has a title, an integer type, a description, the asking
 * user's uid, a time and a state. Writes go through DbUser.ExecuteSql, with parameters bound in
 * placeholder order. GetMdl loads one row by id through DataRowToMdl. Three list queries return
 * id, qname and qtype with the highest ids first: a title keyword search, a search on a condition
 * the caller writes, and the four top rows of one type with qdes added.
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
	/// 数据访问类:tbQuestion
	/// </summary>
	public class QuestionMng 
	{
		public QuestionMng()
		{}
		#region  BasicMethod

		/// <summary>
		/// 增加一条数据
		/// </summary>
		public bool Add(QuestionInfo model)
		{
			StringBuilder strSql=new StringBuilder();
			strSql.Append("insert into tbQuestion(");
			strSql.Append("qname,qtype,qdes,uid,qtime,state)");
			strSql.Append(" values (");
			strSql.Append("@qname,@qtype,@qdes,@uid,@qtime,@state)");
			// The size of 0 on @qdes leaves OleDb to take the length from the value instead of a
			// fixed width.
			OleDbParameter[] parameters = {
					new OleDbParameter("@qname", OleDbType.VarChar,255),
					new OleDbParameter("@qtype", OleDbType.Integer,4),
					new OleDbParameter("@qdes", OleDbType.VarChar,0),
					new OleDbParameter("@uid", OleDbType.VarChar,20),
					new OleDbParameter("@qtime", OleDbType.Date),
					new OleDbParameter("@state", OleDbType.Integer,4)};
			parameters[0].Value = model.qname;
			parameters[1].Value = model.qtype;
			parameters[2].Value = model.qdes;
			parameters[3].Value = model.uid;
			parameters[4].Value = model.qtime;
			parameters[5].Value = model.state;

			return DbUser.ExecuteSql(strSql.ToString(),parameters);
		}
		/// <summary>
		/// 更新一条数据
		/// </summary>
		public bool Update(QuestionInfo model)
		{
			// Only qname, qtype and qdes change; uid, qtime and state keep their stored values
			// whatever the model holds.
			StringBuilder strSql=new StringBuilder();
			strSql.Append("update tbQuestion set ");
			strSql.Append("qname=@qname,");
			strSql.Append("qtype=@qtype,");
			strSql.Append("qdes=@qdes");
			strSql.Append(" where id=@id");
			OleDbParameter[] parameters = {
					new OleDbParameter("@qname", OleDbType.VarChar,255),
					new OleDbParameter("@qtype", OleDbType.Integer,4),
					new OleDbParameter("@qdes", OleDbType.VarChar,0),
					new OleDbParameter("@id", OleDbType.Integer,4)};
			parameters[0].Value = model.qname;
			parameters[1].Value = model.qtype;
			parameters[2].Value = model.qdes;
			parameters[3].Value = model.id;

			return DbUser.ExecuteSql(strSql.ToString(),parameters);
		}


		/// <summary>
		/// 删除一条数据
		/// </summary>
		public bool Delete(int id)
		{
			
			StringBuilder strSql=new StringBuilder();
			strSql.Append("delete from tbQuestion ");
			strSql.Append(" where id=@id");
			OleDbParameter[] parameters = {
					new OleDbParameter("@id", OleDbType.Integer,4)			};
			parameters[0].Value = id;

			return DbUser.ExecuteSql(strSql.ToString(),parameters);
		}
		/// <summary>
		/// 得到一个对象实体
		/// </summary>
		public QuestionInfo GetMdl(int id)
		{
			
			StringBuilder strSql=new StringBuilder();
			strSql.Append("select id,qname,qtype,qdes,uid,qtime,state from tbQuestion ");
			strSql.Append(" where id=@id");
			OleDbParameter[] parameters = {
					new OleDbParameter("@id", OleDbType.Integer,4)			};
			parameters[0].Value = id;

			// Returns null when no row has the id; otherwise only the first row is converted.
			DataTable dt = DbUser.Query(strSql.ToString(),parameters);
			if(dt.Rows.Count>0)
			{
				return DataRowToMdl(dt.Rows[0]);
			}
			else
			{
				return null;
			}
		}


		/// <summary>
		/// 得到一个对象实体
		/// </summary>
		public QuestionInfo DataRowToMdl(DataRow row)
		{
			// A null row gives a model left at defaults. Integer and date columns are parsed only
			// when their text is not empty, so database nulls (which print as "") leave the
			// defaults. Malformed text throws in int.Parse or DateTime.Parse.
			QuestionInfo model=new QuestionInfo();
			if (row != null)
			{
				if(row["id"]!=null && row["id"].ToString()!="")
				{
					model.id=int.Parse(row["id"].ToString());
				}
				if(row["qname"]!=null)
				{
					model.qname=row["qname"].ToString();
				}
				if(row["qtype"]!=null && row["qtype"].ToString()!="")
				{
					model.qtype=int.Parse(row["qtype"].ToString());
				}
				if(row["qdes"]!=null)
				{
					model.qdes=row["qdes"].ToString();
				}
				if(row["uid"]!=null)
				{
					model.uid=row["uid"].ToString();
				}
				if(row["qtime"]!=null && row["qtime"].ToString()!="")
				{
					model.qtime=DateTime.Parse(row["qtime"].ToString());
				}
				if(row["state"]!=null && row["state"].ToString()!="")
				{
					model.state=int.Parse(row["state"].ToString());
				}
			}
			return model;
		}


		#endregion  BasicMethod

        /// <summary>
        /// 获得问答数据列表
        /// </summary>
        public DataTable GetList(string strKey)
        {
            StringBuilder strSql = new StringBuilder();
            strSql.Append("select id,qname,qtype ");
            // 'where 1=1' lets the keyword clause be appended with 'and' without checking whether
            // a where already exists.
            strSql.Append(" FROM tbQuestion where 1=1 ");
            // A blank or whitespace-only key lists every question, and null throws at Trim. The
            // untrimmed key goes into the pattern, so ' abc ' searches for '% abc %'.
            if (strKey.Trim() != "")
            {
                strSql.Append(" and qname like @key");
                // order by is appended in each branch because this branch returns early with the
                // parameterised query.
                strSql.Append(" order by id desc ");
                OleDbParameter[] parameters = {
					new OleDbParameter("@key", OleDbType.VarChar,255)			};
                parameters[0].Value = "%" + strKey + "%";
                return DbUser.Query(strSql.ToString(), parameters);
            }
            strSql.Append(" order by id desc ");
            return DbUser.Query(strSql.ToString());
        }
        /// <summary>
        /// 获得问答数据列表
        /// </summary>
        public DataTable GetSearchList(string swhere)
        {
            StringBuilder strSql = new StringBuilder();
            strSql.Append("select id,qname,qtype ");
            strSql.Append(" FROM tbQuestion ");
            if (swhere.Trim() != "")
            {
                // swhere is inserted as raw SQL after ' where ' and before the order by, so it
                // must be a complete condition such as "qtype=2". A blank value returns all rows,
                // and null throws at Trim.
                strSql.Append(" where " + swhere);
            }
            strSql.Append(" order by id desc ");
            return DbUser.Query(strSql.ToString());
        }
        /// <summary>
        /// 获得问答数据列表
        /// </summary>
        public DataTable GetListByType(string sType)
        {
            StringBuilder strSql = new StringBuilder();
            // top 4 with order by id desc yields the four rows of the given type that have the
            // highest ids.
            strSql.Append("select top 4 id,qname,qtype,qdes ");
            strSql.Append(" FROM tbQuestion ");
            strSql.Append(" where qtype=@qtype");
            strSql.Append(" order by id desc ");
            OleDbParameter[] parameters = {
					new OleDbParameter("@qtype", OleDbType.Integer,4)			};
            // sType is a string bound to an Integer parameter, so it is expected to hold a whole
            // number such as "3".
            parameters[0].Value = sType;
            return DbUser.Query(strSql.ToString(), parameters);
        }

	}
}
