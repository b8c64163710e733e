/*
 * Manages tbTools rows, which form a tree through parid, the same way tbData does. Each row holds
 * a name, a url, an exe value and a state. Add writes a full row, Update changes only the name,
 * url and exe, and UpState sets state to 1 inside the caller's transaction. GetModel and
 * GetModelDetail each pass one row to DataRowToModel, and GetModelDetail also fetches the parent's
 * name through a self-join.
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
	/// 数据访问类:ToolsMng
	/// </summary>
	public class ToolsMng
	{
		public ToolsMng()
		{}
		#region  BasicMethod

		/// <summary>
		/// 增加一条数据
		/// </summary>
		public bool Add(ToolsInfo model)
		{
			StringBuilder strSql=new StringBuilder();
			strSql.Append("insert into tbTools(");
			strSql.Append("dname,parid,url,exe,opTime,state)");
			strSql.Append(" values (");
			strSql.Append("@dname,@parid,@url,@exe,@opTime,@state)");
			// Parameters bind by position, so their order must match the placeholder list; state
			// is stored exactly as the model gives it.
			OleDbParameter[] parameters = {
					new OleDbParameter("@dname", OleDbType.VarChar,100),
					new OleDbParameter("@parid", OleDbType.Integer,4),
					new OleDbParameter("@url", OleDbType.VarChar,255),
                    new OleDbParameter("@exe", OleDbType.VarChar, 100),
					new OleDbParameter("@opTime", OleDbType.Date),
					new OleDbParameter("@state", OleDbType.Integer,4)};
			parameters[0].Value = model.dname;
			parameters[1].Value = model.parid;
			parameters[2].Value = model.url;
            parameters[3].Value = model.exe;
            parameters[4].Value = model.opTime;
			parameters[5].Value = model.state;

			return DbUser.ExecuteSql(strSql.ToString(),parameters);
		}
		/// <summary>
		/// 更新一条数据
		/// </summary>
		public bool Update(ToolsInfo model)
		{
			StringBuilder strSql=new StringBuilder();
			// parid, opTime and state are not touched; in this class, state changes only through
			// UpState.
			strSql.Append("update tbTools set ");
			strSql.Append("dname=@dname,");
			strSql.Append("url=@url,");
            strSql.Append("exe=@exe");
			strSql.Append(" where id=@id");
			OleDbParameter[] parameters = {
					new OleDbParameter("@dname", OleDbType.VarChar,100),
					new OleDbParameter("@url", OleDbType.VarChar,255),
                    new OleDbParameter("@exe", OleDbType.VarChar,100),
					new OleDbParameter("@id", OleDbType.Integer,4)};
			parameters[0].Value = model.dname;
			parameters[1].Value = model.url;
            parameters[2].Value = model.exe;
            parameters[3].Value = model.id;

			return DbUser.ExecuteSql(strSql.ToString(),parameters);
		}

        /// <summary>
        /// 更新状态
        /// </summary>
        public bool UpState(int id, OleDbTransaction trans)
        {
            StringBuilder strSql = new StringBuilder();
            // Sets state to 1 whatever its current value. The single parameter is built from the
            // int, so its type is inferred from that value. The command joins the caller's
            // transaction, which must be committed for the change to stay.
            strSql.Append("update tbTools set state=1 ");
            strSql.Append(" where id=@id");

            return DbUser.ExecuteSql(strSql.ToString(), trans, new OleDbParameter("@id", id));
        }

		/// <summary>
		/// 删除一条数据
		/// </summary>
		public bool Delete(int id)
		{
			
			StringBuilder strSql=new StringBuilder();
			// Only this row is deleted; child rows that point at it through parid remain.
			strSql.Append("delete from tbTools ");
			strSql.Append(" where id=@id");
			OleDbParameter[] parameters = {
					new OleDbParameter("@id", OleDbType.Integer,4)			};
			parameters[0].Value = id;

			return DbUser.ExecuteSql(strSql.ToString(),parameters);
		}


		/// <summary>
		/// 得到一个对象实体
		/// </summary>
		public ToolsInfo GetModel(int id)
		{
			
			StringBuilder strSql=new StringBuilder();
            // parName is selected as empty text so that DataRowToModel finds the column it reads.
            strSql.Append("select id,dname,parid,url,exe,opTime,state,'' as parName from tbTools ");
			strSql.Append(" where id=@id");
			OleDbParameter[] parameters = {
					new OleDbParameter("@id", OleDbType.Integer,4)			};
			parameters[0].Value = id;

			DataTable ds=DbUser.Query(strSql.ToString(),parameters);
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
        /// 得到一个对象实体详细
        /// </summary>
        public ToolsInfo GetModelDetail(int id)
        {

            StringBuilder strSql = new StringBuilder();
            // A self-join on tbTools puts the parent's dname into parName. Because it is a left
            // join, a tool without a parent row still comes back, with an empty parName.
            strSql.Append("SELECT A.id, A.dname, A.parid, C.dname as parName, A.url, A.exe, A.opTime, A.state ");
            strSql.Append(" FROM tbTools A ");
            strSql.Append(" LEFT JOIN tbTools C ON C.id = A.parid ");
            strSql.Append(" where A.id=@id");
            OleDbParameter[] parameters = {
					new OleDbParameter("@id", OleDbType.Integer,4)			};
            parameters[0].Value = id;

            DataTable ds = DbUser.Query(strSql.ToString(), parameters);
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
        public ToolsInfo DataRowToModel(DataRow row)
		{
            // The row must contain all eight columns read below. Rows from GetList, GetListByPar
            // or GetAllList each lack some of these columns, so passing one of them throws.
            // Database NULLs read as empty strings and leave numeric and date fields at their
            // defaults.
            ToolsInfo model = new ToolsInfo();
			if (row != null)
			{
				if(row["id"]!=null && row["id"].ToString()!="")
				{
					model.id=int.Parse(row["id"].ToString());
				}
				if(row["dname"]!=null)
				{
					model.dname=row["dname"].ToString();
				}
				if(row["parid"]!=null && row["parid"].ToString()!="")
				{
					model.parid=int.Parse(row["parid"].ToString());
				}
				if(row["url"]!=null)
				{
					model.url=row["url"].ToString();
				}
                if (row["exe"] != null)
                {
                    model.exe = row["exe"].ToString();
                }
				if(row["opTime"]!=null && row["opTime"].ToString()!="")
				{
					model.opTime=DateTime.Parse(row["opTime"].ToString());
				}
				if(row["state"]!=null && row["state"].ToString()!="")
				{
					model.state=int.Parse(row["state"].ToString());
				}
                if (row["parName"] != null)
				{
                    model.parName = row["parName"].ToString();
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
            strSql.Append("select id,dname,parid,url,exe,opTime ");
			strSql.Append(" FROM tbTools ");
			// A blank strWhere returns every tool; this list leaves out the state column.
			if(strWhere.Trim()!="")
			{
				strSql.Append(" where "+strWhere);
			}
			return DbUser.Query(strSql.ToString());
		}

        /// <summary>
        /// 获得数据列表
        /// </summary>
        public DataTable GetListByPar(string sPar)
        {
            StringBuilder strSql = new StringBuilder();
            strSql.Append("select id,dname,parid,url,exe ");
            strSql.Append(" FROM tbTools ");
            // Only direct children are returned, not deeper descendants.
            strSql.Append(" where parid=@parid");
            OleDbParameter[] parameters = {
					new OleDbParameter("@parid", OleDbType.Integer,4)			};
            parameters[0].Value = sPar;
            return DbUser.Query(strSql.ToString(), parameters);
        }

        /// <summary>
        /// 获得数据列表
        /// </summary>
        public DataTable GetAllList()
        {
            StringBuilder strSql = new StringBuilder();
            // There is no filter and no ordering: every tool is returned, whatever its state or
            // parent.
            strSql.Append("select id,dname,parid,url,exe ");
            strSql.Append(" FROM tbTools ");
            
            return DbUser.Query(strSql.ToString());
        }
		#endregion  BasicMethod
	}
}
