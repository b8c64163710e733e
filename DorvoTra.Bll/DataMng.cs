/*
 * Manages the rows of tbData, which form a tree through parid. A row with parid 0 sits at the top,
 * and every other row points at the id of its parent. Each row also carries a tid that refers to
 * tbType, and a dtype used as a second filter. Single rows come from GetModel or GetModelDetail
 * and pass through DataRowToModel; the list methods return DataTable results directly from DbUser.
 * GetModelDetail finds the type name and the parent's name through joins, while GetModel fills
 * those two columns with empty text.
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
	/// 数据访问类:DataMng
	/// </summary>
	public class DataMng
	{
		public DataMng()
		{}
		#region  BasicMethod

		/// <summary>
		/// 增加一条数据
		/// </summary>
		public bool Add(DataInfo model)
		{
			StringBuilder strSql=new StringBuilder();
			strSql.Append("insert into tbData(");
            strSql.Append("tid,dtype,dname,parid,url,opTime)");
			strSql.Append(" values (");
            strSql.Append("@tid,@dtype,@dname,@parid,@url,@opTime)");
			// Parameters bind by position, so their order must follow the column list above.
			OleDbParameter[] parameters = {
					new OleDbParameter("@tid", OleDbType.Integer,4),
					new OleDbParameter("@dtype", OleDbType.SmallInt),
					new OleDbParameter("@dname", OleDbType.VarChar,255),
					new OleDbParameter("@parid", OleDbType.Integer,4),
					new OleDbParameter("@url", OleDbType.VarChar,255),
					new OleDbParameter("@opTime", OleDbType.Date)};
			parameters[0].Value = model.tid;
			parameters[1].Value = model.dtype;
			parameters[2].Value = model.dname;
			parameters[3].Value = model.parid;
			parameters[4].Value = model.url;
			parameters[5].Value = model.opTime;
			return DbUser.ExecuteSql(strSql.ToString(),parameters);
		}
		/// <summary>
		/// 更新一条数据
		/// </summary>
		public bool Update(DataInfo model)
		{
			// Only dname and url change; tid, dtype, parid and opTime keep their stored values.
			StringBuilder strSql=new StringBuilder();
			strSql.Append("update tbData set ");
			strSql.Append("dname=@dname,");
			strSql.Append("url=@url");
			strSql.Append(" where id=@id");
			OleDbParameter[] parameters = {
					new OleDbParameter("@dname", OleDbType.VarChar,255),
					new OleDbParameter("@url", OleDbType.VarChar,255),
					new OleDbParameter("@id", OleDbType.Integer,4)};
			parameters[0].Value = model.dname;
			parameters[1].Value = model.url;
			parameters[2].Value = model.id;

			return DbUser.ExecuteSql(strSql.ToString(),parameters);
		}

		/// <summary>
		/// 删除一条数据
		/// </summary>
		public bool Delete(int id)
		{
			
			StringBuilder strSql=new StringBuilder();
			// Only this row is removed; rows whose parid points at it are left as they are.
			strSql.Append("delete from tbData ");
			strSql.Append(" where id=@id");
			OleDbParameter[] parameters = {
					new OleDbParameter("@id", OleDbType.Integer,4)			};
			parameters[0].Value = id;

			return DbUser.ExecuteSql(strSql.ToString(),parameters);
		}


		/// <summary>
		/// 得到一个对象实体
		/// </summary>
		public DataInfo GetModel(int id)
		{
			
			StringBuilder strSql=new StringBuilder();
			// The two empty columns are there so that DataRowToModel, which reads tName and
			// parName, finds every column it indexes; without them the indexer would throw.
			strSql.Append("select id,tid,dtype,dname,parid,url,opTime,'' as tName,'' as parName from tbData ");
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
        /// 得到一个对象实体
        /// </summary>
        public DataInfo GetModelDetail(int id)
        {

            StringBuilder strSql = new StringBuilder();
            // tbType supplies tName, and a second copy of tbData named C supplies the parent's
            // name. Both joins are left joins, so a row with no matching type or no parent row
            // still comes back, with an empty name.
            strSql.Append("SELECT A.id, A.tid, B.tName, A.dtype, A.dname, A.parid, C.dname as parName, A.url, A.opTime ");
            // The first join is wrapped in parentheses so that the second join can be chained
            // after it.
            strSql.Append(" FROM (tbData A left JOIN tbType B ON B.id = A.tid) ");
            strSql.Append(" LEFT JOIN tbData C ON C.id = A.parid ");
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
        public DataInfo DataRowToModel(DataRow row)
		{
            // Rows from GetModel and GetModelDetail carry all nine columns read here. Rows from
            // the list methods lack tName and parName, and passing one would throw. DBNull reads
            // as an empty string, so empty numeric and date columns keep their defaults.
            DataInfo model = new DataInfo();
			if (row != null)
			{
				if(row["id"]!=null && row["id"].ToString()!="")
                {
                    model.id = int.Parse(row["id"].ToString());
				}
				if(row["tid"]!=null && row["tid"].ToString()!="")
                {
					model.tid=int.Parse(row["tid"].ToString());
				}
				if(row["dtype"]!=null && row["dtype"].ToString()!="")
				{
					model.dtype=int.Parse(row["dtype"].ToString());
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
				if(row["opTime"]!=null && row["opTime"].ToString()!="")
				{
					model.opTime=DateTime.Parse(row["opTime"].ToString());
				}
				if(row["tName"]!=null)
				{
					model.tName=row["tName"].ToString();
				}
                if (row["parName"] != null)
				{
					model.parName=row["parName"].ToString();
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
			strSql.Append("select id,tid,dtype,dname,parid,url,opTime ");
			strSql.Append(" FROM tbData ");
			// A blank strWhere returns the whole table; otherwise the text is appended after
			// "where" exactly as given.
			if(strWhere.Trim()!="")
			{
				strSql.Append(" where "+strWhere);
			}
			return DbUser.Query(strSql.ToString());
		}

        /// <summary>
        /// 获得数据列表
        /// </summary>
        public DataTable GetListByType(string sType, int dtype)
        {
            StringBuilder strSql = new StringBuilder();
            strSql.Append("select id,tid,dtype,dname,parid,url,opTime ");
            strSql.Append(" FROM tbData ");
            // parid=0 keeps only top-level rows. GetAllListByType below drops this condition and
            // also returns child rows.
            strSql.Append(" where tid=@tid and dtype=" + dtype + " and parid=0");
            OleDbParameter[] parameters = {
					new OleDbParameter("@tid", OleDbType.Integer,4)			};
            parameters[0].Value = sType;
            return DbUser.Query(strSql.ToString(), parameters);
        }

        /// <summary>
        /// 获得数据列表
        /// </summary>
        public DataTable GetAllListByType(string sType, int dtype)
        {
            StringBuilder strSql = new StringBuilder();
            strSql.Append("select id,tid,dtype,dname,parid,url,opTime ");
            strSql.Append(" FROM tbData ");
            strSql.Append(" where tid=@tid and dtype=" + dtype);
            OleDbParameter[] parameters = {
					new OleDbParameter("@tid", OleDbType.Integer,4)			};
            parameters[0].Value = sType;
            return DbUser.Query(strSql.ToString(), parameters);
        }

        /// <summary>
        /// 获得数据列表
        /// </summary>
        public DataTable GetListByPar(string sPar)
        {
            StringBuilder strSql = new StringBuilder();
            strSql.Append("select id,tid,dtype,dname,parid,url,opTime ");
            strSql.Append(" FROM tbData ");
            // Only direct children of the given parent are returned; passing "0" lists the
            // top-level rows.
            strSql.Append(" where parid=@parid");
            OleDbParameter[] parameters = {
					new OleDbParameter("@parid", OleDbType.Integer,4)			};
            parameters[0].Value = sPar;
            return DbUser.Query(strSql.ToString(), parameters);
        }


		/// <summary>
		/// 获得数据列表
		/// </summary>
		public DataTable GetListByKey(string sKey,int sType)
		{
			StringBuilder strSql=new StringBuilder();
			strSql.Append("SELECT A.id, B.pic, A.dtype, A.dname, A.url ");
            strSql.Append(" FROM tbData A INNER JOIN tbType B ON B.id = A.tid ");
			// The subquery keeps only rows that are no row's parent, so the results are leaf
			// entries. The inner join drops any row whose tid has no match in tbType. For example,
			// the key "map" becomes "%map%" and matches any dname that contains it.
			strSql.Append(" where A.dname like @dname and A.dType=" + sType + " and A.id not in (select parid from tbData)");
			OleDbParameter[] parameters = {
					new OleDbParameter("@dname", OleDbType.VarChar)			};
			parameters[0].Value = "%" + sKey + "%";
            return DbUser.Query(strSql.ToString(), parameters);
        }

        /// <summary>
        /// 根据id获得数据url
        /// </summary>
        public string GetUrlById(int id)
        {
            StringBuilder strSql = new StringBuilder();
            // Only the url column is read, and no model is built.
            strSql.Append("select url ");
            strSql.Append(" FROM tbData ");
            strSql.Append(" where id=@id");
            OleDbParameter[] parameters = {
					new OleDbParameter("@id", OleDbType.Integer,4)			};
            parameters[0].Value = id;

            return DbUser.ExecuteValue(strSql.ToString(), parameters);
        }
		#endregion  BasicMethod
	}
}
