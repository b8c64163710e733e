/*
 * Reads and updates the key/value settings in tbSet, where each row has sKey, sVal and sDes.
 * Update rewrites one value by key, and GetModel(string) loads one setting. GetList returns rows
 * filtered by a condition the caller writes. These reads go through DataRowToModel or DbUser. The
 * parameterless GetModel reads every row and folds the known price and count keys into one
 * SetDetailInfo.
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
	/// 数据访问类:tbSet
	/// </summary>
    public class SetMng
	{
        public SetMng()
		{}

		/// <summary>
		/// 更新一条数据
		/// </summary>
        public bool Update(SetInfo model)
		{
			StringBuilder strSql=new StringBuilder();
			strSql.Append("update tbSet set ");
			// Only sVal changes; the key and description stay as stored, and a key with no row
			// leaves the table unchanged.
			strSql.Append("sVal=@sVal");
			strSql.Append(" where sKey=@sKey ");
			OleDbParameter[] parameters = {
					new OleDbParameter("@sVal", OleDbType.VarChar,50),
					new OleDbParameter("@sKey", OleDbType.VarChar,20)};
			parameters[0].Value = model.sVal;
			parameters[1].Value = model.sKey;

			return DbUser.ExecuteSql(strSql.ToString(),parameters);
		}
	
		/// <summary>
		/// 得到一个对象实体
		/// </summary>
        public SetInfo GetModel(string sKey)
		{
			
			StringBuilder strSql=new StringBuilder();
			strSql.Append("select sKey,sVal,sDes from tbSet ");
			strSql.Append(" where sKey=@sKey ");
			OleDbParameter[] parameters = {
					new OleDbParameter("@sKey", OleDbType.VarChar,20)			};
			parameters[0].Value = sKey;

			DataTable dt = DbUser.Query(strSql.ToString(),parameters);
			if(dt.Rows.Count>0)
			{
				// Returns null when the key has no row; otherwise only the first matching row is
				// converted.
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
        public SetInfo DataRowToModel(DataRow row)
		{
            // A null row gives an empty SetInfo; null cells arrive as DBNull and become empty
            // strings.
            SetInfo model = new SetInfo();
			if (row != null)
			{
				if(row["sKey"]!=null)
				{
					model.sKey=row["sKey"].ToString();
				}
				if(row["sVal"]!=null)
				{
					model.sVal=row["sVal"].ToString();
				}
				if(row["sDes"]!=null)
				{
					model.sDes=row["sDes"].ToString();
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
			strSql.Append("select sKey,sVal,sDes ");
			strSql.Append(" FROM tbSet ");
			if(strWhere.Trim()!="")
			{
				// strWhere is appended as raw SQL; a blank value returns all settings, and null
				// throws at Trim.
				strSql.Append(" where "+strWhere);
			}
			return DbUser.Query(strSql.ToString());
		}
        /// <summary>
        /// 得到一个实体
        /// </summary>
        public SetDetailInfo GetModel()
        {
            SetDetailInfo model = new SetDetailInfo();
            StringBuilder strSql = new StringBuilder();
            strSql.Append("select sKey,sVal,sDes from tbSet ");
            DataTable dt = DbUser.Query(strSql.ToString());
            SetInfo mod;
            // Each row is matched on its exact key. Unknown keys are ignored, a known key with no
            // row keeps the model's default, and if a key appears twice the later row wins. For
            // example, sKey "VIP_Price" with sVal "30" sets VIP_Price to 30, while an empty or
            // non-numeric sVal for a known key makes int.Parse throw.
            foreach (DataRow row in dt.Rows)
            {
                mod = DataRowToModel(row);
                switch (mod.sKey)
                {
                    case "RegCode_N_N_Price":
                        model.RegCode_N_N_Price = int.Parse(mod.sVal);
                        break;
                    case "RegCode_N_T_Count":
                        model.RegCode_N_T_Count = int.Parse(mod.sVal);
                        break;
                    case "RegCode_N_T_Price":
                        model.RegCode_N_T_Price = int.Parse(mod.sVal);
                        break;
                    case "RegCode_V_N_Price":
                        model.RegCode_V_N_Price = int.Parse(mod.sVal);
                        break;
                    case "RegCode_V_T_Count":
                        model.RegCode_V_T_Count = int.Parse(mod.sVal);
                        break;
                    case "RegCode_V_T_Price":
                        model.RegCode_V_T_Price = int.Parse(mod.sVal);
                        break;
                    case "VIP_Price":
                        model.VIP_Price = int.Parse(mod.sVal);
                        break;
                }
            }
            return model;
        }
	}
}
