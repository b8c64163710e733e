/*
 * Inserts one row into tbRecord from a RecordInfo as one step of a transaction the caller owns.
 * The test for a paid code shows such a row: a 30 charge on a balance of 100 is stored as amount
 * 30 and balance 70.
 */
using System.Text;
using System.Data.OleDb;
using DorvoTra.Common;
using DorvoTra.Mdl;
namespace DorvoTra.Bll
{
	/// <summary>
	/// 数据访问类:RecordMng
	/// </summary>
	public class RecordMng
	{
		public RecordMng()
		{}
		#region  BasicMethod

		/// <summary>
		/// 增加一条数据
		/// </summary>
		public bool Add(RecordInfo model,OleDbTransaction trans)
		{
			StringBuilder strSql=new StringBuilder();
			strSql.Append("insert into tbRecord(");
			strSql.Append("uId,rType,opTime,sId,amount,balance,remark)");
			strSql.Append(" values (");
			strSql.Append("@uId,@rType,@opTime,@sId,@amount,@balance,@remark)");
			// OLE DB binds these by position, not by name, so the array order has to match the
			// column list above.
			OleDbParameter[] parameters = {
					new OleDbParameter("@uId", OleDbType.VarChar,20),
					new OleDbParameter("@rType", OleDbType.SmallInt),
					new OleDbParameter("@opTime", OleDbType.Date),
					new OleDbParameter("@sId", OleDbType.VarChar,20),
					new OleDbParameter("@amount", OleDbType.Integer,4),
					new OleDbParameter("@balance", OleDbType.Integer,4),
					new OleDbParameter("@remark", OleDbType.VarChar,255)};
			parameters[0].Value = model.uId;
			parameters[1].Value = model.rType;
			parameters[2].Value = model.opTime;
			parameters[3].Value = model.sId;
			parameters[4].Value = model.amount;
			parameters[5].Value = model.balance;
			parameters[6].Value = model.remark;

			return DbUser.ExecuteSql(strSql.ToString(),trans,parameters);
		}

		#endregion  BasicMethod
	}
}
