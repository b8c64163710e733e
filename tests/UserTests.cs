using System;
using DorvoTra.Bll;
using DorvoTra.Mdl;
using Xunit;

namespace DorvoTra.Tests
{
    public class UserTests
    {
        private readonly UserMng users = new UserMng();

        [Fact]
        public void SignUpTakesTheCodeTypeAndUsesTheCode()
        {
            string code = Db.NewId("code");
            Assert.True(new CodeMng().Add(new CodeInfo { regCode = code, cType = 1, opTime = DateTime.Now, opUid = "admin" }));
            string uid = Db.NewId("user");
            Assert.True(users.AddUser(new UserInfo { uId = uid, uName = "Li", uPwd = "pwd", regCode = code, regTime = DateTime.Now }));

            Assert.Equal(1, users.GetModel(uid).uType);
            Assert.Equal(1, new CodeMng().GetCodeModel(code).state);
        }
    }
}
