/*
 * Runs SQL text against the Jet database file unsoftdb.mdb in the application's base directory,
 * with its own shared OleDbConnection and its own type lock, separate from DbMain's. The public
 * overloads differ only in whether they pass a transaction and parameters. They reach three
 * synchronized workers: BaseQuery fills a DataSet, BaseExecuteSql counts affected rows, and
 * BaseExecuteScalar returns one value, which ExecuteValue turns into text and ExistsData into a
 * flag. Transactions come from BeginTrans and must be passed to each call and then committed or
 * rolled back by the caller. Exceptions are not caught here.
 */
using System;
using System.Data;
using System.Data.OleDb;
using System.Runtime.CompilerServices;

namespace DorvoTra.Common
{
    public class DbUser
    {
        //创建一个OleDbConnection
        private readonly string connectionString = GetConnectStr();
        /// <summary>
        /// Shared by every call made without a transaction. It is opened on first use, never closed
        /// by this class, and kept open across calls.
        /// </summary>
        private static OleDbConnection oleDbConnection = new OleDbConnection(GetConnectStr());

        private static string GetConnectStr()
        {
            string DbName = "unsoftdb.mdb";
            string PathStr = AppDomain.CurrentDomain.BaseDirectory;
            //数据库密码
            string Pwd = "";
            // The connection string joins the base directory and unsoftdb.mdb with a backslash and
            // carries Pwd as the database password.
            string conCmd = "Provider=Microsoft.Jet.OLEDB.4.0;Data Source=" + PathStr + "\\" + DbName + ";Persist Security Info=True;Jet OLEDB:Database Password=" + Pwd;
            return conCmd;
        }

        public static string GetConnectionString()
        {
            // Hands out the same connection string so callers can open separate connections to
            // unsoftdb.mdb.
            return GetConnectStr();
        }

        #region 查询

        public static DataTable Query(string strCmd)
        {
            // Fill puts the first result set in Tables[0]. A query with zero matching rows still
            // gives an empty table, but a statement with no result set leaves the collection
            // empty, and this index throws.
            return BaseQuery(strCmd, null, null).Tables[0];
        }


        public static DataTable Query(string strCmd, params OleDbParameter[] dbPara)
        {
            return BaseQuery(strCmd, null, dbPara).Tables[0];
        }

        public static DataTable Query(string strCmd, OleDbTransaction dbTrans, params OleDbParameter[] dbPara)
        {
            return BaseQuery(strCmd, dbTrans, dbPara).Tables[0];
        }

        //执行查询语句,返回DataSet
        [MethodImpl(MethodImplOptions.Synchronized)]
        private static DataSet BaseQuery(string strCmd, OleDbTransaction dbTrans, params OleDbParameter[] dbPara)
        {
            // The Synchronized attribute on static methods locks the DbUser type. The four
            // synchronized methods here therefore run one at a time, independently of DbMain's
            // lock.
            OleDbConnection conn;
            var ds = new DataSet();

            var myAdapter = new OleDbDataAdapter();

            //应用OleDbCommand 进行增删改查返回结果
            myAdapter.SelectCommand = new OleDbCommand();
            OleDbCommand oleDbCommand = myAdapter.SelectCommand;

            if (dbTrans != null)
            {
                // A transaction supplies its own connection. A transaction obtained from
                // DbMain.BeginTrans would make this command run against data.mdb instead of
                // unsoftdb.mdb.
                conn = dbTrans.Connection;
            }
            else
            {
                conn = oleDbConnection;
            }
            // An already open connection is reused as is; otherwise it is opened here and stays
            // open afterwards.
            if (conn.State != ConnectionState.Open) conn.Open();
            oleDbCommand.Connection = conn;
            oleDbCommand.CommandText = strCmd;
            oleDbCommand.CommandType = CommandType.Text;

            if (dbTrans != null)
            {
                // A command on a connection with a pending transaction must have that transaction
                // set, or the provider throws. Plain calls on the shared connection therefore fail
                // until the transaction ends.
                oleDbCommand.Transaction = dbTrans;
            }

            // The overloads without parameters pass a null array, which this check skips.
            if (dbPara != null)
            {
                foreach (OleDbParameter para in dbPara)
                {
                    // Parameters bind by position to the ? markers, so their order must follow
                    // strCmd. A parameter object can sit in only one command's collection, so
                    // reusing one across calls throws.
                    oleDbCommand.Parameters.Add(para);
                }
            }

            myAdapter.Fill(ds);

            return ds;
        }
        #endregion


        #region 插入UPDATE,DELETE
        //执行SQL语句,返回影响的记录数
        public static bool ExecuteSql(string strCmd)
        {
            // For example, a DELETE removing 2 rows returns 2 and so true, while one removing
            // nothing returns 0 and false. A count of -1 from statements that affect no rows also
            // gives false.
            int result = BaseExecuteSql(strCmd, null, null);
            return result > 0;
        }

        //执行SQL语句,返回影响的记录数
        public static bool ExecuteSql(string strCmd, params OleDbParameter[] dbPara)
        {
            int result = BaseExecuteSql(strCmd, null, dbPara);
            return result > 0;
        }

        //执行SQL语句,返回影响的记录数
        public static bool ExecuteSql(string strCmd, OleDbTransaction dbTrans, params OleDbParameter[] dbPara)
        {
            int result = BaseExecuteSql(strCmd, dbTrans, dbPara);
            return result > 0;
        }

        //执行SQL语句,返回影响的记录数
        [MethodImpl(MethodImplOptions.Synchronized)]
        private static int BaseExecuteSql(string strCmd, OleDbTransaction dbTrans, params OleDbParameter[] dbPara)
        {
            OleDbConnection conn;
            var myCmd = new OleDbCommand();

            if (dbTrans != null)
            {
                conn = dbTrans.Connection;
            }
            else
            {
                conn = oleDbConnection;
            }
            if (conn.State != ConnectionState.Open) conn.Open();
            myCmd.Connection = conn;
            myCmd.CommandText = strCmd;
            myCmd.CommandType = CommandType.Text;

            if (dbTrans != null)
            {
                myCmd.Transaction = dbTrans;
            }

            if (dbPara != null)
            {
                foreach (OleDbParameter para in dbPara)
                {
                    myCmd.Parameters.Add(para);
                }
            }

            // Returns the number of rows inserted, updated or deleted, as reported by the
            // provider.
            return myCmd.ExecuteNonQuery();
        }
        #endregion

        #region 执行返回第一个值
        //执行返回第一个值
        public static object ExecuteScalar(string strCmd)
        {
            return BaseExecuteScalar(strCmd, null, null);
        }

        //执行返回第一个值
        public static object ExecuteScalar(string strCmd, params OleDbParameter[] dbPara)
        {
            return BaseExecuteScalar(strCmd, null, dbPara);
        }

        //执行返回第一个值
        public static object ExecuteScalar(string strCmd, OleDbTransaction dbTrans, params OleDbParameter[] dbPara)
        {
            return BaseExecuteScalar(strCmd, dbTrans, dbPara);
        }

        //执行返回第一个值
        [MethodImpl(MethodImplOptions.Synchronized)]
        private static object BaseExecuteScalar(string strCmd, OleDbTransaction dbTrans, params OleDbParameter[] dbPara)
        {
            OleDbConnection conn;
            var myCmd = new OleDbCommand();

            if (dbTrans != null)
            {
                conn = dbTrans.Connection;
            }
            else
            {
                conn = oleDbConnection;
            }
            if (conn.State != ConnectionState.Open) conn.Open();
            myCmd.Connection = conn;
            myCmd.CommandText = strCmd;
            myCmd.CommandType = CommandType.Text;

            if (dbTrans != null)
            {
                myCmd.Transaction = dbTrans;
            }

            if (dbPara != null)
            {
                foreach (OleDbParameter para in dbPara)
                {
                    myCmd.Parameters.Add(para);
                }
            }

            // Returns the first cell of the first row: null for an empty result, and DBNull.Value
            // for a database null.
            return myCmd.ExecuteScalar();
        }
        #endregion

        #region 执行返回第一个值
        //执行返回第一个值
        private static string BaseExecuteValue(string strCmd, OleDbTransaction dbTrans, params OleDbParameter[] dbPara)
        {
            var obj = BaseExecuteScalar(strCmd, dbTrans, dbPara);
            // Both null and DBNull become "". Any other value is converted with its own ToString,
            // so a count of 5 becomes "5".
            if (obj != null)
            {
                return obj.ToString();
            }
            else
            {
                return "";
            }
        }

        //执行返回第一个值
        public static string ExecuteValue(string strCmd, OleDbTransaction dbTrans, params OleDbParameter[] dbPara)
        {
            return BaseExecuteValue(strCmd, dbTrans, dbPara);
        }

        //执行返回第一个值
        public static string ExecuteValue(string strCmd)
        {
            return BaseExecuteValue(strCmd, null, null);
        }

        //执行返回第一个值
        public static string ExecuteValue(string strCmd, params OleDbParameter[] dbPara)
        {
            return BaseExecuteValue(strCmd, null, dbPara);
        }
        #endregion

        #region 判断是否有数据
        //判断是否有数据
        private static bool BaseExistsData(string strCmd, OleDbTransaction dbTrans, params OleDbParameter[] dbPara)
        {
            object obj = BaseExecuteScalar(strCmd, dbTrans, dbPara);
            // True whenever a row came back, even if its first cell is DBNull. For example, SELECT
            // COUNT(*) returning 0 still gives true, so the query itself must return no row when
            // nothing matches.
            return !(obj == null);
        }

        //判断是否有数据
        public static bool ExistsData(string strCmd, OleDbTransaction dbTrans, params OleDbParameter[] dbPara)
        {
            return BaseExistsData(strCmd, dbTrans, dbPara);
        }

        //判断是否有数据
        public static bool ExistsData(string strCmd)
        {
            return BaseExistsData(strCmd, null, null);
        }

        //判断是否有数据
        public static bool ExistsData(string strCmd, params OleDbParameter[] dbPara)
        {
            return BaseExistsData(strCmd, null, dbPara);
        }
        #endregion

        #region 开始一个事务
        //开始一个事务
        [MethodImpl(MethodImplOptions.Synchronized)]
        public static OleDbTransaction BeginTrans()
        {
            OleDbConnection conn = oleDbConnection;
            if (conn.State != ConnectionState.Open)
            {
                conn.Open();
            }
            // The transaction is bound to this class's shared connection. Pass it to every call
            // until the caller commits or rolls it back.
            return conn.BeginTransaction();
        }
        #endregion
    }
}
