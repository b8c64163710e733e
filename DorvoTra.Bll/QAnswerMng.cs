/*
 * Stores answers in tbQAnswer; each answer is tied to a question by qid and to its author by auid,
 * and has a time and an integer state. Add, Update and Delete send parameterised statements
 * through DbUser.ExecuteSql. GetMdl reads one row by id and converts it with DataRowToMdl. GetList
 * returns every answer for one question, joined with the author's tbUser record, so callers get
 * ready-made name, time and star columns.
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
	/// 数据访问类:tbQAnswer
	/// </summary>
	public class QAnswerMng 
	{
		public QAnswerMng()
		{}
		#region  BasicMethod

		/// <summary>
		/// 增加一条数据
		/// </summary>
		public bool Add(QAnswerInfo model)
		{
			StringBuilder strSql=new StringBuilder();
			strSql.Append("insert into tbQAnswer(");
			strSql.Append("qid,ades,auid,atime,state)");
			strSql.Append(" values (");
			strSql.Append("@qid,@ades,@auid,@atime,@state)");
			OleDbParameter[] parameters = {
					new OleDbParameter("@qid", OleDbType.Integer,4),
					new OleDbParameter("@ades", OleDbType.VarChar,255),
					new OleDbParameter("@auid", OleDbType.VarChar,20),
					new OleDbParameter("@atime", OleDbType.Date),
					new OleDbParameter("@state", OleDbType.Integer,4)};
			// model.id is not used by the insert; Update and Delete find rows by id.
			parameters[0].Value = model.qid;
			parameters[1].Value = model.ades;
			parameters[2].Value = model.auid;
			parameters[3].Value = model.atime;
			parameters[4].Value = model.state;

			return DbUser.ExecuteSql(strSql.ToString(),parameters);
		}
		/// <summary>
		/// 更新一条数据
		/// </summary>
		public bool Update(QAnswerInfo model)
		{
			StringBuilder strSql=new StringBuilder();
			strSql.Append("update tbQAnswer set ");
			strSql.Append("qid=@qid,");
			strSql.Append("ades=@ades,");
			strSql.Append("auid=@auid,");
			strSql.Append("atime=@atime,");
			strSql.Append("state=@state");
			strSql.Append(" where id=@id");
			// Parameters follow placeholder order, so @id, which is used last in the where clause,
			// must be the sixth entry.
			OleDbParameter[] parameters = {
					new OleDbParameter("@qid", OleDbType.Integer,4),
					new OleDbParameter("@ades", OleDbType.VarChar,255),
					new OleDbParameter("@auid", OleDbType.VarChar,20),
					new OleDbParameter("@atime", OleDbType.Date),
					new OleDbParameter("@state", OleDbType.Integer,4),
					new OleDbParameter("@id", OleDbType.Integer,4)};
			parameters[0].Value = model.qid;
			parameters[1].Value = model.ades;
			parameters[2].Value = model.auid;
			parameters[3].Value = model.atime;
			parameters[4].Value = model.state;
			parameters[5].Value = model.id;

			return DbUser.ExecuteSql(strSql.ToString(),parameters);
		}


		/// <summary>
		/// 删除一条数据
		/// </summary>
		public bool Delete(int id)
		{
			
			StringBuilder strSql=new StringBuilder();
			strSql.Append("delete from tbQAnswer ");
			strSql.Append(" where id=@id");
			OleDbParameter[] parameters = {
					new OleDbParameter("@id", OleDbType.Integer,4)			};
			parameters[0].Value = id;

			return DbUser.ExecuteSql(strSql.ToString(),parameters);
		}
		/// <summary>
		/// 得到一个对象实体
		/// </summary>
		public QAnswerInfo GetMdl(int id)
		{
			
			StringBuilder strSql=new StringBuilder();
			strSql.Append("select id,qid,ades,auid,atime,state from tbQAnswer ");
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
		public QAnswerInfo DataRowToMdl(DataRow row)
		{
			// A null row gives a model left at defaults. Integer and date fields are set only when
			// the cell's text is not empty, which skips database nulls because DBNull prints as
			// "". Text that is not a valid number or date makes int.Parse or DateTime.Parse throw.
			// ades and auid become "" when null.
			QAnswerInfo model=new QAnswerInfo();
			if (row != null)
			{
				if(row["id"]!=null && row["id"].ToString()!="")
				{
					model.id=int.Parse(row["id"].ToString());
				}
				if(row["qid"]!=null && row["qid"].ToString()!="")
				{
					model.qid=int.Parse(row["qid"].ToString());
				}
				if(row["ades"]!=null)
				{
					model.ades=row["ades"].ToString();
				}
				if(row["auid"]!=null)
				{
					model.auid=row["auid"].ToString();
				}
				if(row["atime"]!=null && row["atime"].ToString()!="")
				{
					model.atime=DateTime.Parse(row["atime"].ToString());
				}
				if(row["state"]!=null && row["state"].ToString()!="")
				{
					model.state=int.Parse(row["state"].ToString());
				}
			}
			return model;
		}


		#endregion  BasicMethod
		#region  ExtensionMethod
		/// <summary>
		/// 获得数据列表
		/// </summary>
		public DataTable GetList(string qid)
		{
			StringBuilder strSql=new StringBuilder();
			// The database formats atime into the string column qstime, so callers receive text
			// rather than a DateTime.
			strSql.Append("select A.id,A.qid,A.ades,A.auid,format(A.atime,'yyyy-mm-dd hh:mm') as qstime,A.state,B.uName,");
			// Maps the experience level to that many stars; for example, expLevel 3 gives '★★★'.
			// Levels outside 1 to 5, and answers with no matching user, fall through to the true
			// branch and get an empty string.
			strSql.Append("switch(B.expLevel=1,'★',B.expLevel=2,'★★',B.expLevel=3,'★★★',B.expLevel=4,'★★★★',B.expLevel=5,'★★★★★',true,'') as expLevel ");
			// The left join keeps answers whose auid has no tbUser row; for those answers uName is
			// null.
			strSql.Append(" FROM tbQAnswer A left join tbUser B on B.uid = A.auid ");
			strSql.Append(" where A.qid=@qid");
			OleDbParameter[] parameters = {
					new OleDbParameter("@qid", OleDbType.Integer,4)			};
			// qid arrives as a string but is bound to an Integer parameter, so it is expected to
			// hold a whole number.
			parameters[0].Value = qid;

			return DbUser.Query(strSql.ToString(),parameters);
		}

		#endregion  ExtensionMethod
	}
}
