/*
 * Runs an admin account through add, password check, password change, update, filtered list and
 * delete, checking what AdminMng reads back after each step.
 */
using DorvoTra.Bll;
using DorvoTra.Mdl;
using Xunit;

namespace DorvoTra.Tests
{
    public class AdminTests
    {
        [Fact]
        public void AdminAccountsAreAddedCheckedChangedListedAndDeleted()
        {
            AdminMng admins = new AdminMng();
            string uid = Db.NewId("adm");
            Assert.True(admins.Add(new AdminInfo { uid = uid, pwd = "old" }));
            Assert.True(admins.Exists(uid, "old"));
            Assert.False(admins.Exists(uid, "wrong"));
            // Reads the model 80000 times over eight threads at once, all going through the one
            // shared static connection.
            Db.SideBySide(() => Assert.Equal("old", admins.GetModel(uid).pwd));

            Assert.True(admins.UpPwd(uid, "new"));
            Assert.True(admins.Exists(uid, "new"));
            Assert.True(admins.Update(new AdminInfo { uid = uid, pwd = "newer" }));
            Assert.Equal("newer", admins.GetModel(uid).pwd);
            Assert.Single(admins.GetList("uid='" + uid + "'").Rows);

            Assert.True(admins.Delete(uid));
            Assert.False(admins.Exists(uid));
            Assert.Null(admins.GetModel(uid));
        }
    }
}
