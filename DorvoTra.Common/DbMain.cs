/*
 * Runs SQL text against the Jet database file data.mdb in the application's base directory through
 * one shared OleDbConnection. The Query overloads feed BaseQuery, ExecuteSql feeds BaseExecuteSql,
 * and ExecuteScalar, ExecuteValue and ExistsData all feed BaseExecuteScalar. Each worker picks a
 * connection, opens it if needed, attaches the optional transaction and positional parameters,
 * then runs the command. BeginTrans starts a transaction on the shared connection; the caller
 * passes it to later calls and commits or rolls it back itself. Provider exceptions are not caught
 * here and reach the caller.
 */
using System;
using System.Data;
using System.Data.OleDb;
using System.Runtime.CompilerServices;

namespace DorvoTra.Common
{
    public class DbMain
    {
        //创建一个OleDbConnection
        private readonly string connectionString = GetConnectStr();
        /// <summary>
        /// This single connection serves every call made without a transaction. It is created when
        /// the class is initialized but opened only on first use. Nothing in this class closes it,
        /// so it stays open for reuse.
        /// </summary>
        private static OleDbConnection oleDbConnection = new OleDbConnection(GetConnectStr());

        private static string GetConnectStr()
        {
            string DbName = "data.mdb";
            string PathStr = AppDomain.CurrentDomain.BaseDirectory;
            //数据库密码
            string Pwd = "";
            // Builds a Jet 4.0 OLE DB connection string, joining the base directory and the file
            // name with a backslash and putting Pwd in the database-password property.
            string conCmd = "Provider=Microsoft.Jet.OLEDB.4.0;Data Source=" + PathStr + "\\" + DbName + ";Persist Security Info=True;Jet OLEDB:Database Password=" + Pwd;
            return conCmd;
        }

        public static string GetConnectionString()
        {
            // Returns the same string the shared connection was built from, so callers can open
            // their own connections to the file.
            return GetConnectStr();
        }

        #region 查询

        public static DataTable Query(string strCmd)
        {
            // Tables[0] is the table Fill creates for the first result set. A SELECT with no
            // matching rows still yields an empty table with its columns, but a statement that
            // returns no result set leaves Tables empty, and indexing it throws.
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
            // Synchronized on a static method locks on the DbMain type, so this method,
            // BaseExecuteSql, BaseExecuteScalar and BeginTrans never run at the same time on
            // different threads.
            OleDbConnection conn;
            var ds = new DataSet();

            var myAdapter = new OleDbDataAdapter();

            //应用OleDbCommand 进行增删改查返回结果
            myAdapter.SelectCommand = new OleDbCommand();
            OleDbCommand oleDbCommand = myAdapter.SelectCommand;

            // With a transaction, the command runs on that transaction's connection rather than
            // the shared one, so the transaction decides which database file is used.
            if (dbTrans != null)
            {
                conn = dbTrans.Connection;
            }
            else
            {
                conn = oleDbConnection;
            }
            // Only a connection that is not already Open gets opened, so the first call opens the
            // shared connection and later calls reuse it.
            if (conn.State != ConnectionState.Open) conn.Open();
            oleDbCommand.Connection = conn;
            oleDbCommand.CommandText = strCmd;
            oleDbCommand.CommandType = CommandType.Text;

            if (dbTrans != null)
            {
                // The provider rejects a command on a connection with a pending transaction unless
                // Transaction is set to it. For the same reason, calls made without the
                // transaction fail while one is pending on the shared connection.
                oleDbCommand.Transaction = dbTrans;
            }

            // The parameterless overloads pass null for the params array, hence this check; an
            // empty array simply adds nothing.
            if (dbPara != null)
            {
                foreach (OleDbParameter para in dbPara)
                {
                    // OLE DB binds parameters by position to the ? markers, so the array order
                    // must match the markers in strCmd. A parameter object already held by another
                    // command cannot be added again, so each call needs fresh parameter objects.
                    oleDbCommand.Parameters.Add(para);
                }
            }

            // Fill leaves an already open connection open.
            myAdapter.Fill(ds);

            return ds;
        }
        #endregion


        #region 插入UPDATE,DELETE
        //执行SQL语句,返回影响的记录数
        public static bool ExecuteSql(string strCmd)
        {
            int result = BaseExecuteSql(strCmd, null, null);
            // Only whether the count is above zero is reported. An UPDATE touching 3 rows gives 3
            // and true, one matching no rows gives 0 and false, and statements for which the
            // provider reports -1 also give false.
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

            // This is the first column of the first row: null when there are no rows, and
            // DBNull.Value when that cell holds a database null.
            return myCmd.ExecuteScalar();
        }
        #endregion

        #region 执行返回第一个值
        //执行返回第一个值
        private static string BaseExecuteValue(string strCmd, OleDbTransaction dbTrans, params OleDbParameter[] dbPara)
        {
            var obj = BaseExecuteScalar(strCmd, dbTrans, dbPara);
            // DBNull.Value converts to empty text, so a null cell and a missing row both come back
            // as "". A numeric 0 comes back as "0".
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
            // Only a missing row counts as no data, so a DBNull cell still gives true. SELECT
            // COUNT(*) always returns a row, so a count of 0 also gives true; the query must
            // return a row only when a match exists.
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
            // The transaction lives on the shared connection. While it is pending, every call into
            // this class must be given it, and the caller must commit or roll it back before plain
            // calls work again.
            return conn.BeginTransaction();
        }
        #endregion
    }
}
