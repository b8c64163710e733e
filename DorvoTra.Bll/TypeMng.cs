/*
 * Maintains category records in tbType; each has a name, an integer tType, a picture file name, a
 * state and isSoft/isHard flags. Add, Update and Delete run parameterised statements through
 * DbUser. UpState runs its statement inside a transaction the caller supplies. Exists, GetModel
 * and DataRowToModel read single rows by id. GetList and GetTypeList return lists ordered by id;
 * GetTypeList adds display columns built in SQL.
 */
using System;
using System.Data;
using System.Text;
using DorvoTra.Common;
using System.Data.OleDb;
using DorvoTra.Mdl;
namespace DorvoTra.Bll
{
	/// <summary>
	/// 数据访问类:tbType
	/// </summary>
    public class TypeMng
	{
		public TypeMng()
		{}
		#region  BasicMethod

		/// <summary>
		/// 是否存在该记录
		/// </summary>
		public bool Exists(int id)
		{
			StringBuilder strSql=new StringBuilder();
			strSql.Append("select id from tbType");
			strSql.Append(" where id=@id");
			OleDbParameter[] parameters = {
					new OleDbParameter("@id", OleDbType.Integer,4)			};
			parameters[0].Value = id;

			return DbUser.ExistsData(strSql.ToString(),parameters);
		}


		/// <summary>
		/// 增加一条数据
		/// </summary>
		public bool Add(TypeInfo model)
		{
			StringBuilder strSql=new StringBuilder();
			strSql.Append("insert into tbType(");
            strSql.Append("tName,tType,pic,state,isSoft,isHard)");
			strSql.Append(" values (");
            strSql.Append("@tName,@tType,@pic,@state,@isSoft,@isHard)");
			// Parameters are bound by position, so their order must match the column list; tType
			// is sent as SmallInt, while state and the flags are Integer.
			OleDbParameter[] parameters = {
					new OleDbParameter("@tName", OleDbType.VarChar,50),
					new OleDbParameter("@tType", OleDbType.SmallInt),
					new OleDbParameter("@pic", OleDbType.VarChar,50),
                    new OleDbParameter("@state", OleDbType.Integer,4),
                    new OleDbParameter("@isSoft", OleDbType.Integer,4),
                    new OleDbParameter("@isHard", OleDbType.Integer,4)};

			parameters[0].Value = model.tName;
			parameters[1].Value = model.tType;
			parameters[2].Value = model.pic;
            parameters[3].Value = model.state;
            parameters[4].Value = model.isSoft;
            parameters[5].Value = model.isHard;

			return DbUser.ExecuteSql(strSql.ToString(),parameters);
		}
		/// <summary>
		/// 更新一条数据
		/// </summary>
		public bool Update(TypeInfo model)
		{
			// state is not part of this update; within this class it changes only through Add or
			// UpState.
			StringBuilder strSql=new StringBuilder();
			strSql.Append("update tbType set ");
			strSql.Append("tName=@tName,");
			strSql.Append("tType=@tType,");
			strSql.Append("pic=@pic,");
            strSql.Append("isSoft=@isSoft,");
            strSql.Append("isHard=@isHard");
			strSql.Append(" where id=@id");
			OleDbParameter[] parameters = {
					new OleDbParameter("@tName", OleDbType.VarChar,50),
					new OleDbParameter("@tType", OleDbType.SmallInt),
					new OleDbParameter("@pic", OleDbType.VarChar,50),
                    new OleDbParameter("@isSoft", OleDbType.Integer,4),
                    new OleDbParameter("@isHard", OleDbType.Integer,4),
					new OleDbParameter("@id", OleDbType.Integer,4)};
			parameters[0].Value = model.tName;
			parameters[1].Value = model.tType;
			parameters[2].Value = model.pic;
			parameters[3].Value = model.isSoft;
			parameters[4].Value = model.isHard;
			parameters[5].Value = model.id;

			return DbUser.ExecuteSql(strSql.ToString(),parameters);
		}

		
        /// <summary>
        /// Sets state to 1 for one id as part of the caller's transaction trans. Nothing here
        /// commits or rolls it back, so the change stands or falls with that transaction.
        /// </summary>
        public bool UpState(int id, OleDbTransaction trans)
        {
            StringBuilder strSql = new StringBuilder();
            strSql.Append("update tbType set state=1 ");
            strSql.Append(" where id=@id");
          
            return DbUser.ExecuteSql(strSql.ToString(),trans,new OleDbParameter("@id", id));
        }
		/// <summary>
		/// 删除一条数据
		/// </summary>
		public bool Delete(int id)
		{
			
			StringBuilder strSql=new StringBuilder();
			strSql.Append("delete from tbType ");
			strSql.Append(" where id=@id");
			OleDbParameter[] parameters = {
					new OleDbParameter("@id", OleDbType.Integer,4)			};
			parameters[0].Value = id;

			return DbUser.ExecuteSql(strSql.ToString(),parameters);
		}
		/// <summary>
		/// 得到一个对象实体
		/// </summary>
        public TypeInfo GetModel(int id)
		{
			
			StringBuilder strSql=new StringBuilder();
            strSql.Append("select id,tName,tType,pic,state,isSoft,isHard from tbType ");
			strSql.Append(" where id=@id");
			OleDbParameter[] parameters = {
					new OleDbParameter("@id", OleDbType.Integer,4)			};
			parameters[0].Value = id;

			// Returns null when no row has the id; with duplicate ids only the first row is used.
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
        public TypeInfo DataRowToModel(DataRow row)
		{
            // A null row returns a model left at defaults. Integer columns are parsed only when
            // their text is not empty, so database nulls keep the defaults, and text columns
            // become "" for nulls. The indexer throws if any of the seven columns is missing from
            // the row.
            TypeInfo model = new TypeInfo();
			if (row != null)
			{
				if(row["id"]!=null && row["id"].ToString()!="")
				{
					model.id=int.Parse(row["id"].ToString());
				}
				if(row["tName"]!=null)
				{
					model.tName=row["tName"].ToString();
				}
				if(row["tType"]!=null && row["tType"].ToString()!="")
				{
					model.tType=int.Parse(row["tType"].ToString());
				}
				if(row["pic"]!=null)
				{
					model.pic=row["pic"].ToString();
				}
                if (row["state"] != null && row["state"].ToString() != "")
                {
                    model.state = int.Parse(row["state"].ToString());
                }
                if (row["isSoft"] != null && row["isSoft"].ToString() != "")
                {
                    model.isSoft = int.Parse(row["isSoft"].ToString());
                }
                if (row["isHard"] != null && row["isHard"].ToString() != "")
                {
                    model.isHard = int.Parse(row["isHard"].ToString());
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
			// Only id, tName, tType and pic are selected, so rows from this list lack the state,
			// isSoft and isHard columns that DataRowToModel reads.
			strSql.Append("select id,tName,tType,pic ");
			strSql.Append(" FROM tbType ");
			// strWhere is appended as raw SQL before the order by; a blank value returns all rows,
			// and null throws at Trim.
			if(strWhere.Trim()!="")
			{
				strSql.Append(" where "+strWhere);
			}
            strSql.Append(" order by id ");
			return DbUser.Query(strSql.ToString());
		}

        /// <summary>
        /// 获得数据列表
        /// </summary>
        public DataTable GetTypeList(string strKey)
        {
            StringBuilder strSql = new StringBuilder();
            strSql.Append("select id,tName,tType,");
            // Builds a label from the two flags: isSoft=1 gives '软件', isHard=1 gives '硬件', both
            // give '软件硬件', and neither gives an empty string.
            strSql.Append(" (iif(isSoft=1,'软件','')+iif(isHard=1,'硬件','')) as hs,");
            // cpic prefixes pic with the app-relative folder '~/typepic/'; for example, pic
            // 'a.png' gives '~/typepic/a.png'.
            strSql.Append(" ('~/typepic/'+pic) as cpic");
            // 'where 1=1' lets the optional keyword filter be joined with 'and'.
            strSql.Append(" FROM tbType where 1=1 ");
            // A blank key lists every type. Otherwise tName must contain the untrimmed key,
            // matched with % wildcards on both sides.
            if (strKey.Trim() != "")
            {
                strSql.Append(" and tName like @key");
                // order by is added in both branches because the filtered branch returns early.
                strSql.Append(" order by id ");
                OleDbParameter[] parameters = {
					new OleDbParameter("@key", OleDbType.VarChar,255)			};
                parameters[0].Value = "%" + strKey + "%";
                return DbUser.Query(strSql.ToString(), parameters);
            }
            strSql.Append(" order by id ");
            return DbUser.Query(strSql.ToString());
        }
		#endregion  BasicMethod
	}
}
