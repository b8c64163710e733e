/*
 * Reads and writes card records in the tbCard table by building OleDb commands with parameters and
 * passing them to DbUser, which runs them. A card's state column drives its life cycle.
 * Exists(int) treats 0 as active, GetList shows 1 as used and 2 as void, and Delete only moves a
 * card to state 2 instead of removing the row. GetModel and GetCardModel fetch one row and turn it
 * into a CardInfo through DataRowToModel. GetList returns rows ready for display, with the date
 * and the state already turned into text.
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
	/// 数据访问类:CardMng
	/// </summary>
	public class CardMng
	{
		public CardMng()
		{}
		#region  BasicMethod

		/// <summary>
		/// 是否存在该记录
		/// </summary>
		public bool Exists(int id)
		{
			// Only cards in state 0 count here, so a used (1) or void (2) card gives false even
			// though its row still exists.
			StringBuilder strSql=new StringBuilder();
			strSql.Append("select id from tbCard");
			strSql.Append(" where id=@id and state=0");
			OleDbParameter[] parameters = {
					new OleDbParameter("@id", OleDbType.Integer,4)			};
			parameters[0].Value = id;

			return DbUser.ExistsData(strSql.ToString(),parameters);
		}

        public bool Exists(string cardCode)
        {
            // Unlike Exists(int), this matches a card in any state, so the code of a void card
            // still counts as taken.
            StringBuilder strSql = new StringBuilder();
            strSql.Append("select id from tbCard");
            strSql.Append(" where cardCode=@cardCode");
            OleDbParameter[] parameters = {
					new OleDbParameter("@cardCode", OleDbType.VarChar,50)			};
            parameters[0].Value = cardCode;

            return DbUser.ExistsData(strSql.ToString(), parameters);
        }
		/// <summary>
		/// 增加一条数据
		/// </summary>
		public bool Add(CardInfo model)
		{
			StringBuilder strSql=new StringBuilder();
			strSql.Append("insert into tbCard(");
			strSql.Append("cardCode,cPrice,opTime,opUid,state,remark)");
			strSql.Append(" values (");
            strSql.Append("@cardCode,@cPrice,@opTime,@opUid,@state,@remark)");
			// OleDb binds parameters by position, not by name, so this array must keep the same
			// order as the placeholders in the values list.
			OleDbParameter[] parameters = {
					new OleDbParameter("@cardCode", OleDbType.VarChar,50),
					new OleDbParameter("@cPrice", OleDbType.Integer,4),
					new OleDbParameter("@opTime", OleDbType.Date),
					new OleDbParameter("@opUid", OleDbType.VarChar,20),
                    new OleDbParameter("@state", OleDbType.SmallInt),
					new OleDbParameter("@remark", OleDbType.VarChar,255)};
			parameters[0].Value = model.cardCode;
			parameters[1].Value = model.cPrice;
			parameters[2].Value = model.opTime;
			parameters[3].Value = model.opUid;
			parameters[4].Value = model.state;
			parameters[5].Value = model.remark;

            return DbUser.ExecuteSql(strSql.ToString(), parameters);
		}
		/// <summary>
		/// 更新一条数据
		/// </summary>
		public bool Update(CardInfo model,OleDbTransaction trans)
		{
			// Only the state column is written, and model.id picks the row; every other field of
			// model is ignored. The command runs inside trans, so the caller must commit it or
			// roll it back.
			StringBuilder strSql=new StringBuilder();
			strSql.Append("update tbCard set ");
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
			// This is a soft delete. The row stays and its state becomes 2, which GetList shows as
			// void and which Exists(int) no longer finds.
			strSql.Append("update tbCard set state=2");
			strSql.Append(" where id=@id");
			OleDbParameter[] parameters = {
					new OleDbParameter("@id", OleDbType.Integer,4)			};
			parameters[0].Value = id;

			return DbUser.ExecuteSql(strSql.ToString(),parameters);
		}

		/// <summary>
		/// 得到一个对象实体
		/// </summary>
		public CardInfo GetModel(int id)
		{
			
			StringBuilder strSql=new StringBuilder();
			strSql.Append("select id,cardCode,cPrice,opTime,opUid,state,remark from tbCard ");
			strSql.Append(" where id=@id");
			OleDbParameter[] parameters = {
					new OleDbParameter("@id", OleDbType.Integer,4)			};
			parameters[0].Value = id;

			DataTable ds=DbUser.Query(strSql.ToString(),parameters);
			// An id with no matching row gives null, not an empty model.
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
        /// 根据代码获得卡的实体
        /// </summary>
        public CardInfo GetCardModel(string sCode)
        {

            StringBuilder strSql = new StringBuilder();
            strSql.Append("select id,cardCode,cPrice,opTime,opUid,state,remark from tbCard ");
            strSql.Append(" where cardCode=@cardCode");
            OleDbParameter[] parameters = {
					new OleDbParameter("@cardCode", OleDbType.VarChar,50)			};
            parameters[0].Value = sCode;

            DataTable ds = DbUser.Query(strSql.ToString(), parameters);
            // If several rows share a code, only the first row returned is used.
            if (ds.Rows.Count > 0)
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
        public CardInfo DataRowToModel(DataRow row)
		{
            // A null row gives back a model with default field values. A database NULL reads as
            // DBNull, whose ToString is empty, so the checks below leave numeric and date fields
            // at their defaults. The row must still have every column named here, because indexing
            // a missing column throws.
            CardInfo model = new CardInfo();
			if (row != null)
			{
				if(row["id"]!=null && row["id"].ToString()!="")
				{
					model.id=int.Parse(row["id"].ToString());
				}
				if(row["cardCode"]!=null)
				{
					model.cardCode=row["cardCode"].ToString();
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
                if (row["remark"] != null)
				{
                    model.remark = row["remark"].ToString();
				}
			}
			return model;
		}

		/// <summary>
		/// 获得查询列表
		/// </summary>
		public DataTable GetList(string strKey,string strUid,int state)
		{
			StringBuilder strSql=new StringBuilder();
			// Filters, and their parameters, are added only when they are in use, and always in
			// the same order, because OleDb matches parameters by position.
			List<OleDbParameter> parameters = new List<OleDbParameter>();
            strSql.Append("select id,cardCode,cPrice, ");
            strSql.Append(" format(opTime,'yyyy-mm-dd') as sopTime,");
			// State 1 and state 2 get their own labels; any other value, including 0, gets the
			// normal label.
			strSql.Append(" switch(state=1,'已使用',state=2,'作废',true,'正常') as sstate,");
			strSql.Append(" opUid");
			strSql.Append(" FROM tbCard where 1=1 ");
			// A blank key adds no filter. Otherwise the key is wrapped for a substring match: "A1"
			// becomes "%A1%" and matches a code such as XA12.
			if(strKey.Trim()!="")
			{
                strSql.Append(" and cardCode like @cardCode");
                OleDbParameter keyParameter = new OleDbParameter("@cardCode", OleDbType.VarChar);
                keyParameter.Value = "%" + strKey + "%";
                parameters.Add(keyParameter);
			}
            if (strUid.Trim() != "")
            {
                strSql.Append(" and opUid like @opUid");
                OleDbParameter uidParameter = new OleDbParameter("@opUid", OleDbType.VarChar);
                uidParameter.Value = "%" + strUid + "%";
                parameters.Add(uidParameter);
            }
            // -1 means every state. Any other value, such as 2, appends " and state=2" and returns
            // only void cards.
            if (state != -1)
            {
                strSql.Append(" and state=" + state);
            }
            // The highest id comes first.
            strSql.Append(" order by id desc ");
			return DbUser.Query(strSql.ToString(), parameters.ToArray());
		}
		#endregion  BasicMethod
	}
}
