/*
 * Runs DbMain through plain statements, scalar and single-value reads, existence checks and
 * transactions.
 */
using System;
using System.Data.OleDb;
using DorvoTra.Common;
using Xunit;

namespace DorvoTra.Tests
{
    public class DbMainTests
    {
        [Fact]
        public void MainDataFileRunsQueriesAndTransactions()
        {
            // No table is assumed to exist, so the test makes its own.
            DbMain.ExecuteSql("create table tbNote (id integer, txt text)");
            Assert.True(DbMain.ExecuteSql("insert into tbNote (id, txt) values (@id, @txt)", new OleDbParameter("@id", 1), new OleDbParameter("@txt", "one")));
            Assert.Equal("one", DbMain.Query("select txt from tbNote where id=1").Rows[0]["txt"]);
            Assert.Equal(1, Convert.ToInt32(DbMain.ExecuteScalar("select count(*) from tbNote")));
            Assert.Equal("one", DbMain.ExecuteValue("select txt from tbNote where id=@id", new OleDbParameter("@id", 1)));
            Assert.False(DbMain.ExistsData("select id from tbNote where id=2"));

            OleDbTransaction trans = DbMain.BeginTrans();
            Assert.True(DbMain.ExecuteSql("insert into tbNote (id, txt) values (2, 'two')", trans));
            // Rolling back drops the row written in the transaction, while a committed row stays.
            trans.Rollback();
            Assert.False(DbMain.ExistsData("select id from tbNote where id=2"));

            trans = DbMain.BeginTrans();
            DbMain.ExecuteSql("insert into tbNote (id, txt) values (3, 'three')", trans);
            trans.Commit();
            Assert.True(DbMain.ExistsData("select id from tbNote where id=3"));
            // Reads the committed row 80000 times over eight threads at once.
            Db.SideBySide(() => Assert.Single(DbMain.Query("select id from tbNote where id=3").Rows));
        }
    }
}
