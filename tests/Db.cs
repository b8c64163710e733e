using System;
using System.Data;
using System.Data.OleDb;
using System.IO;
using System.Runtime.CompilerServices;
using System.Threading.Tasks;
using DorvoTra.Bll;
using DorvoTra.Common;
using DorvoTra.Mdl;
using Xunit;

// DbUser and DbMain share one static connection each, so the tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace DorvoTra.Tests
{
    internal static class Db
    {
        private static int last;

        // Each run starts from a fresh unsoftdb.mdb, made from unsoftdb.sql, and a new data.mdb.
        [ModuleInitializer]
        internal static void Fresh()
        {
            File.Delete(AppDomain.CurrentDomain.BaseDirectory + "unsoftdb.mdb");
            File.Delete(AppDomain.CurrentDomain.BaseDirectory + "data.mdb");
        }

        // A name that no other test of this run has used.
        internal static string NewId(string prefix)
        {
            return prefix + (++last);
        }

        // Makes a code of the given type through CodeMng and signs a new user up with it.
        internal static string NewUser(int cType)
        {
            string code = NewId("code");
            Assert.True(new CodeMng().Add(new CodeInfo { regCode = code, cType = cType, opTime = DateTime.Now, opUid = "admin" }));
            string uid = NewId("user");
            Assert.True(new UserMng().AddUser(new UserInfo { uId = uid, uName = "name" + uid, uPwd = "pwd", email = uid + "@mail.test", regCode = code, regTime = DateTime.Now }));
            return uid;
        }

        // Runs the action 10000 times on each of eight threads at once.
        internal static void SideBySide(Action action)
        {
            Task[] tasks = new Task[8];
            for (int t = 0; t < tasks.Length; t++)
            {
                tasks[t] = Task.Factory.StartNew(() => { for (int i = 0; i < 10000; i++) action(); }, TaskCreationOptions.LongRunning);
            }
            Task.WaitAll(tasks);
        }

        // The rows of tbRecord for a user: no manager reads them back.
        internal static DataTable Records(string uid)
        {
            return DbUser.Query("select rType,amount,balance from tbRecord where uId=@uId", new OleDbParameter("@uId", uid));
        }
    }
}
