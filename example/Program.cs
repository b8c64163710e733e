using System;
using System.Data;
using DorvoTra.Bll;
using DorvoTra.Mdl;

namespace DorvoTra.Example
{
    /// <summary>
    /// Signs a new user up with a registration code and makes them a VIP, as a site would.
    /// Each run adds one more user to unsoftdb.mdb in the program folder.
    /// </summary>
    class Program
    {
        static void Main()
        {
            CodeMng codeMng = new CodeMng();
            UserMng userMng = new UserMng();
            int n = userMng.GetList().Rows.Count + 1;
            string uid = "user" + n;
            string regCode = "CODE-" + n;

            // An administrator makes a standard registration code.
            codeMng.Add(new CodeInfo { regCode = regCode, cType = 1, cPrice = 0, opTime = DateTime.Now, opUid = "admin" });
            Console.WriteLine("Code " + regCode + " made");

            // The user signs up with it.
            UserInfo user = new UserInfo { uId = uid, uName = "User " + n, uPwd = "secret", email = uid + "@example.com", regCode = regCode, regTime = DateTime.Now };
            Console.WriteLine("Signed up " + uid + ": " + userMng.AddUser(user));

            // The user signs in.
            if (userMng.Exists(uid, "secret"))
            {
                userMng.UpdateLogin(new UserInfo { uId = uid, inTime = DateTime.Now, loginSession = Guid.NewGuid().ToString("N"), inIp = "127.0.0.1" });
                Console.WriteLine("Signed in " + uid);
            }

            // The balance is credited, then the user buys one month of VIP for 30.
            userMng.UpdateUserBalance(uid, 100, null);
            Console.WriteLine("Upgraded to VIP: " + userMng.UpdateUserVIP(uid, 30, 1));

            Console.WriteLine("Type: " + userMng.GetUserType(uid) + ", balance: " + userMng.GetUserBalance(uid));
            Console.WriteLine("All users:");
            foreach (DataRow row in userMng.GetList("", "", -1, -1).Rows)
            {
                Console.WriteLine("  " + row["uId"] + "  " + row["suType"] + "  balance " + row["balance"] + "  registered " + row["sregTime"] + "  " + row["sstate"]);
            }
        }
    }
}
