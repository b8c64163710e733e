/*
 * Adds, removes and lists entries in tbCollect. Each entry ties a uid to a sid in tbData and
 * carries an stype and an sname, and Exists and Delete identify an entry by the uid and sid pair.
 * Commands are built with OleDb parameters and handed to DbUser.
 */
using System.Data;
using System.Text;
using System.Data.OleDb;
using DorvoTra.Common;
using DorvoTra.Mdl;
namespace DorvoTra.Bll
{
	/// <summary>
	/// 数据访问类:CollectMng
	/// </summary>
	public class CollectMng
	{
		public CollectMng()
		{}
		#region  BasicMethod

		/// <summary>
		/// 是否存在该记录
		/// </summary>
		public bool Exists(string uid, int sid)
		{
			StringBuilder strSql=new StringBuilder();
			strSql.Append("select uid from tbCollect");
			// Both uid and sid must match, so the same sid under a different uid is a separate
			// entry.
			strSql.Append(" where uid=@uid and sid=@sid");
			OleDbParameter[] parameters = {
					new OleDbParameter("@uid", OleDbType.VarChar,20),
					new OleDbParameter("@sid", OleDbType.Integer,4)			};
			parameters[0].Value = uid;
			parameters[1].Value = sid;
			return DbUser.ExistsData(strSql.ToString(), parameters);
		}


		/// <summary>
		/// 增加一条数据
		/// </summary>
		public bool Add(CollectInfo model)
		{
			StringBuilder strSql=new StringBuilder();
			// No check for an existing pair happens here; calling Exists first avoids a second row
			// for the same uid and sid.
			strSql.Append("insert into tbCollect(");
			strSql.Append("uid,sid,stype,sname)");
			strSql.Append(" values (");
			strSql.Append("@uid,@sid,@stype,@sname)");
			OleDbParameter[] parameters = {
					new OleDbParameter("@uid", OleDbType.VarChar,20),
					new OleDbParameter("@sid", OleDbType.Integer,4),
					new OleDbParameter("@stype", OleDbType.SmallInt),
					new OleDbParameter("@sname", OleDbType.VarChar,255)};
			parameters[0].Value = model.uid;
			parameters[1].Value = model.sid;
			parameters[2].Value = model.stype;
			parameters[3].Value = model.sname;

			return DbUser.ExecuteSql(strSql.ToString(),parameters);
		}


		/// <summary>
		/// 删除一条数据
		/// </summary>
		public bool Delete(string uid, int sid)
		{
			
			StringBuilder strSql=new StringBuilder();
			strSql.Append("delete from tbCollect ");
			strSql.Append(" where uid=@uid and sid=@sid ");
			OleDbParameter[] parameters = {
					new OleDbParameter("@uid", OleDbType.VarChar,20),
					new OleDbParameter("@sid", OleDbType.Integer,4)			};
			parameters[0].Value = uid;
			parameters[1].Value = sid;

			return DbUser.ExecuteSql(strSql.ToString(),parameters);
		}


		/// <summary>
		/// 获得数据列表
		/// </summary>
		public DataTable GetList(string uid)
		{
			StringBuilder strSql=new StringBuilder();
			strSql.Append("select A.uid,A.sid,A.stype,A.sname,B.url ");
            // The left join keeps entries whose sid has no row in tbData; the url column is DBNull
            // for those entries.
            strSql.Append(" FROM tbCollect A LEFT JOIN tbData B ON B.id=A.sid ");
			strSql.Append(" where A.uId=@uId");
			OleDbParameter[] parameters = {
					new OleDbParameter("@uId", OleDbType.VarChar,20)			};
			parameters[0].Value = uid;

            return DbUser.Query(strSql.ToString(), parameters);
		}

		#endregion  BasicMethod
	}
}
