/*
 * Covers the user lifecycle through the user and code managers. It checks sign-up with a
 * registration code, sign-in checks and login records, profile and expert settings, and password
 * reset by code. It also checks the admin list with its display columns and filters, the balance,
 * and paid or coded upgrades. Each test creates its own users and codes under new ids and checks
 * the stored result by reading it back.
 */
using System;
using System.Data;
using DorvoTra.Bll;
using DorvoTra.Mdl;
using Xunit;

namespace DorvoTra.Tests
{
    public class UserTests
    {
        private readonly UserMng users = new UserMng();
        private readonly CodeMng codes = new CodeMng();

        [Fact]
        public void SignUpTakesTheCodeTypeAndUsesTheCode()
        {
            string code = Db.NewId("code");
            Assert.True(codes.Add(new CodeInfo { regCode = code, cType = 1, opTime = DateTime.Now, opUid = "admin" }));
            string uid = Db.NewId("user");
            // Sign-up is tied to the code: the new user's type is expected to come from the code's
            // cType, and the code's state to become 1 once it is used.
            Assert.True(users.AddUser(new UserInfo { uId = uid, uName = "Li", uPwd = "pwd", regCode = code, regTime = DateTime.Now }));

            Assert.Equal(1, users.GetModel(uid).uType);
            Assert.Equal(1, codes.GetCodeModel(code).state);
        }

        [Fact]
        public void SignUpWithAnUnknownCodeAddsNoUser()
        {
            string uid = Db.NewId("user");
            // An unknown code must make AddUser fail and create no row for the id.
            Assert.False(users.AddUser(new UserInfo { uId = uid, uPwd = "pwd", regCode = "no such code", regTime = DateTime.Now }));
            Assert.False(users.Exists(uid));
        }

        [Fact]
        public void SignInChecksThePasswordAndRecordsTheLogin()
        {
            string uid = Db.NewUser(1);
            // The user made with type 1 is expected to sign in with pwd, and a user made with type
            // 8 to count as admin.
            Assert.True(users.Exists(uid, "pwd"));
            Assert.False(users.Exists(uid, "wrong"));
            Assert.False(users.IsAdmin(uid));
            Assert.True(users.IsAdmin(Db.NewUser(8)));
            Assert.False(users.IsStop(uid));

            DateTime now = new DateTime(2026, 12, 1, 9, 30, 0);
            // Starting from no logins, UpdateLogin should raise inCount to 1 and store the time,
            // session and address; ExistsSession then matches only the stored session.
            Assert.True(users.UpdateLogin(new UserInfo { uId = uid, inTime = now, loginSession = "session1", inIp = "10.0.0.1" }));
            UserInfo model = users.GetModel(uid);
            Assert.Equal(1, model.inCount);
            Assert.Equal(now, model.inTime);
            Assert.True(users.ExistsSession(uid, "session1"));
            Assert.False(users.ExistsSession(uid, "session2"));
            Assert.Equal("10.0.0.1", users.GetList().Select("uId='" + uid + "'")[0]["inIp"]);
        }

        [Fact]
        public void SignInCredentialsPrintWithoutThePassword()
        {
            // Printing the credentials object must not reveal the password text.
            Assert.DoesNotContain("secret", new DorvoTra.Mdl.Trans.TransInfo { uId = "user", uPwd = "secret" }.ToString());
        }

        [Fact]
        public void ProfileIsUpdatedAndExpertsListedByType()
        {
            string uid = Db.NewUser(1);
            UserInfo model = users.GetModel(uid);
            Assert.Equal("name" + uid, model.uName);
            model.qq = "12345";
            Assert.True(users.Update(model));
            Assert.Equal("12345", users.GetModel(uid).qq);
            Assert.True(users.UpdateImg(new UserInfo { uId = uid, img = "a.png" }));
            Assert.Equal("a.png", users.GetModel(uid).img);

            // expType is a comma-ended list of type numbers, so 1,2, matches a lookup for 2 but
            // not 3. expLevel 3 is shown as three stars.
            Assert.True(users.SetExp(new UserInfo { uId = uid, isExp = 1, expLevel = 3, expType = "1,2," }));
            Assert.Equal("★★★", users.GetExpList("2").Select("uId='" + uid + "'")[0]["expLevel"]);
            Assert.Empty(users.GetExpList("3").Select("uId='" + uid + "'"));
        }

        [Fact]
        public void UpdateSetsTheImageOnlyWhenOneIsGiven()
        {
            string uid = Db.NewUser(1);
            users.UpdateImg(new UserInfo { uId = uid, img = "a.png" });
            UserInfo model = users.GetModel(uid);
            // An empty img keeps the stored image while the other fields still update; a non-empty
            // one replaces it.
            model.img = "";
            model.sign = "hello";
            Assert.True(users.Update(model));
            Assert.Equal("a.png", users.GetModel(uid).img);
            Assert.Equal("hello", users.GetModel(uid).sign);

            model.img = "b.png";
            Assert.True(users.Update(model));
            Assert.Equal("b.png", users.GetModel(uid).img);
            Assert.Equal("hello", users.GetModel(uid).sign);
        }

        [Fact]
        public void PasswordIsResetWithAMailedCode()
        {
            string uid = Db.NewUser(1);
            // The reset code is stored against the user and checked by ExistsPwdCode. Setting the
            // new password is expected to clear it, so the same code fails afterwards.
            Assert.True(users.UpdateUserPwdCode(uid, "123456"));
            Assert.True(users.ExistsPwdCode(uid, "123456"));
            Assert.Equal(uid + "@mail.test", users.GetUserEmail(uid));

            Assert.True(users.UpdatePwd(new UserInfo { uId = uid, uPwd = "newpwd" }));
            Assert.True(users.Exists(uid, "newpwd"));
            Assert.False(users.ExistsPwdCode(uid, "123456"));
        }

        [Fact]
        public void AdminListShowsDisplayColumnsAndFilters()
        {
            string normal = Db.NewUser(1);
            string vip = Db.NewUser(2);
            string trial = Db.NewUser(0);
            users.SetExp(new UserInfo { uId = vip, isExp = 1, expLevel = 4, expType = "1," });
            users.UpdateState(new UserInfo { uId = trial, state = 1 });

            // GetList takes an id, a name, a state and a type, where -1 leaves that filter off.
            // The rows add display columns for type, expert level, state and registration date.
            DataTable all = users.GetList("", "", -1, -1);
            DataRow row = all.Select("uId='" + normal + "'")[0];
            // For a plain type 1 user with no expert setting, the labels are the standard type, an
            // empty expert column and the normal state, with today's date as yyyy-MM-dd.
            Assert.Equal(new object[] { "标准", "", "正常", DateTime.Now.ToString("yyyy-MM-dd") }, new[] { row["suType"], row["sisExp"], row["sstate"], row["sregTime"] });
            row = all.Select("uId='" + vip + "'")[0];
            Assert.Equal(new object[] { "VIP", "4星" }, new[] { row["suType"], row["sisExp"] });
            row = all.Select("uId='" + trial + "'")[0];
            // Type 0 gets the trial label. Once UpdateState sets state 1 it shows as frozen,
            // IsStop reports true, and a state filter of 1 is expected to return only that user.
            Assert.Equal(new object[] { "试用", "冻结" }, new[] { row["suType"], row["sstate"] });
            Assert.True(users.IsStop(trial));
            Assert.Equal(trial, ((DataRow)Assert.Single(users.GetList("", "", 1, -1).Rows))["uId"]);

            Assert.Equal(vip, ((DataRow)Assert.Single(users.GetList(vip, "", -1, -1).Rows))["uId"]);
            Assert.Equal(vip, ((DataRow)Assert.Single(users.GetList("", "name" + vip, -1, 2).Rows))["uId"]);
            // Filters combine: the VIP user fails a type filter of 1, so no rows come back.
            Assert.Empty(users.GetList(vip, "", -1, 1).Rows);

            Assert.True(users.Delete(trial));
            Assert.False(users.Exists(trial));
        }

        [Fact]
        public void BalanceIsCreditedAndTypesRead()
        {
            string uid = Db.NewUser(1);
            // Crediting 50 to a user expected to start at zero gives 50; types 1, 2 and 8 read
            // back as Normal, VIP and Admin.
            Assert.True(users.UpdateUserBalance(uid, 50, null));
            Assert.Equal(50, users.GetUserBalance(uid));
            Assert.Equal(UserType.Normal, users.GetUserType(uid));
            Assert.Equal(UserType.VIP, users.GetUserType(Db.NewUser(2)));
            Assert.Equal(UserType.Admin, users.GetUserType(Db.NewUser(8)));

            // Unknown ids get fallback values instead of an exception: the Try type, a balance of
            // -1 and the text err.
            Assert.Equal(UserType.Try, users.GetUserType("nobody"));
            Assert.Equal(-1, users.GetUserBalance("nobody"));
            Assert.Equal("err", users.GetUserEmail("nobody"));
        }

        [Fact]
        public void VipUpgradeTakesThePriceAndSetsTheEndDate()
        {
            string uid = Db.NewUser(1);
            users.UpdateUserBalance(uid, 100, null);

            // UpdateUserVIP takes the id, a price and a month count. With 100 credited, a price of
            // 30 for 3 months leaves 70, sets type 2 and vipEnd to today plus three months, and
            // writes one record holding the new balance.
            Assert.True(users.UpdateUserVIP(uid, 30, 3));
            Assert.Equal(70, users.GetUserBalance(uid));
            UserInfo model = users.GetModel(uid);
            Assert.Equal(2, model.uType);
            Assert.Equal(DateTime.Today.AddMonths(3), model.vipEnd);
            DataRow record = (DataRow)Assert.Single(Db.Records(uid).Rows);
            Assert.Equal(70, Convert.ToInt32(record["balance"]));

            // An unknown user is refused and no record is written for it.
            Assert.False(users.UpdateUserVIP("nobody", 30, 1));
            Assert.Empty(Db.Records("nobody").Rows);
        }

        [Fact]
        public void NormalUpgradeUsesTheCode()
        {
            string uid = Db.NewUser(0);
            string code = Db.NewId("code");
            codes.Add(new CodeInfo { regCode = code, cType = 1, opTime = DateTime.Now, opUid = "admin" });

            // A type 0 user is raised to type 1 by an unused code, which is then marked state 1;
            // an unknown code returns false.
            Assert.True(users.UpdateUserNormal(uid, code));
            Assert.Equal(1, users.GetModel(uid).uType);
            Assert.Equal(1, codes.GetCodeModel(code).state);
            Assert.False(users.UpdateUserNormal(uid, "no such code"));
        }
    }
}
