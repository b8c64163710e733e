/*
 * Checks CodeMng: adding and soft-deleting codes, AddCode charging the maker's balance and writing
 * a tbRecord row in one transaction, the admin list with its display columns and filters, and the
 * per-user list and free-code count over a date range. Db.NewUser and Db.Records supply the users
 * and record rows these checks need.
 */
using System;
using System.Data;
using DorvoTra.Bll;
using DorvoTra.Mdl;
using Xunit;

namespace DorvoTra.Tests
{
    public class CodeTests
    {
        private readonly CodeMng codes = new CodeMng();
        private readonly UserMng users = new UserMng();

        /// <summary>
        /// This only builds the model; each test decides whether it goes through Add or AddCode.
        /// </summary>
        private CodeInfo NewCode(string opUid, int cType, int cPrice, DateTime opTime)
        {
            return new CodeInfo { regCode = Db.NewId("code"), cType = cType, cPrice = cPrice, opTime = opTime, opUid = opUid };
        }

        [Fact]
        public void CodesAreAddedFoundAndSoftDeleted()
        {
            CodeInfo code = NewCode("admin", 1, 0, DateTime.Now);
            Assert.True(codes.Add(code));
            Assert.True(codes.Exists(code.regCode));
            // The second argument must match cType: the code is type 1, so 0 finds nothing.
            Assert.True(codes.Exists(code.regCode, 1));
            Assert.False(codes.Exists(code.regCode, 0));
            int id = codes.GetCodeModel(code.regCode).id;
            Assert.True(codes.Exists(id));
            Assert.Equal(code.regCode, codes.GetModel(id).regCode);

            Assert.True(codes.Delete(id));
            Assert.Equal(2, codes.GetModel(id).state);
            Assert.False(codes.Exists(id));
            // Unlike a deleted card, a deleted code is no longer found by its text either.
            Assert.False(codes.Exists(code.regCode));
            Assert.Null(codes.GetCodeModel("no such code"));
        }

        [Fact]
        public void PaidCodeLowersTheBalanceAndWritesOneRecord()
        {
            string uid = Db.NewUser(1);
            users.UpdateUserBalance(uid, 100, null);
            CodeInfo code = NewCode(uid, 1, 30, DateTime.Now);

            Assert.True(codes.AddCode(code));
            // The code costs 30, so 100 - 30 leaves 70, and the one record stores rType 减扣, amount
            // 30 and that balance of 70.
            Assert.Equal(70, users.GetUserBalance(uid));
            Assert.True(codes.Exists(code.regCode));
            DataRow record = (DataRow)Assert.Single(Db.Records(uid).Rows);
            Assert.Equal((int)RecordInfo.EnumrType.减扣, Convert.ToInt32(record["rType"]));
            Assert.Equal(30, Convert.ToInt32(record["amount"]));
            Assert.Equal(70, Convert.ToInt32(record["balance"]));
        }

        [Fact]
        public void FreeCodeWritesNoRecordAndKeepsTheBalance()
        {
            string uid = Db.NewUser(1);
            users.UpdateUserBalance(uid, 100, null);
            CodeInfo code = NewCode(uid, 0, 0, DateTime.Now);

            Assert.True(codes.AddCode(code));
            Assert.True(codes.Exists(code.regCode));
            // A code with type 0 and price 0 leaves the balance at 100 and writes no record.
            Assert.Equal(100, users.GetUserBalance(uid));
            Assert.Empty(Db.Records(uid).Rows);
        }

        [Fact]
        public void PaidCodeForAnUnknownMakerRollsBack()
        {
            string uid = Db.NewId("nobody");
            CodeInfo code = NewCode(uid, 1, 30, DateTime.Now);

            // AddCode fails for a maker with no user row, and the code insert is undone with the
            // rest, so neither a code nor a record is left.
            Assert.False(codes.AddCode(code));
            Assert.Null(codes.GetCodeModel(code.regCode));
            Assert.Empty(Db.Records(uid).Rows);
        }

        [Fact]
        public void AdminListShowsDisplayColumnsAndFilters()
        {
            string uid = Db.NewId("maker");
            CodeInfo standard = NewCode(uid, 1, 0, new DateTime(2026, 3, 9, 14, 5, 0));
            CodeInfo trial = NewCode(uid, 0, 30, DateTime.Now);
            CodeInfo used = NewCode(uid, 0, 0, DateTime.Now);
            used.state = 1;
            codes.Add(standard);
            codes.Add(trial);
            codes.Add(used);
            codes.Delete(codes.GetCodeModel(trial.regCode).id);

            // The third argument filters on state and the fourth on cType, with -1 for no filter:
            // (-1,1) gives only the type 1 code and (1,0) only the used one.
            DataTable all = codes.GetList("", uid, -1, -1);
            Assert.Equal(3, all.Rows.Count);
            DataRow row = all.Select("regCode='" + standard.regCode + "'")[0];
            // A price of 0 shows as the free label, and any other price shows as its number in
            // text; the date keeps only the day.
            Assert.Equal(new object[] { "标准版", "免费", "2026-03-09", "正常" }, new[] { row["scType"], row["scPrice"], row["sopTime"], row["sstate"] });
            row = all.Select("regCode='" + trial.regCode + "'")[0];
            Assert.Equal(new object[] { "试用版", "30", "作废" }, new[] { row["scType"], row["scPrice"], row["sstate"] });
            Assert.Equal("已使用", all.Select("regCode='" + used.regCode + "'")[0]["sstate"]);

            Assert.Equal(trial.regCode, ((DataRow)Assert.Single(codes.GetList(trial.regCode, "", -1, -1).Rows))["regCode"]);
            Assert.Equal(standard.regCode, ((DataRow)Assert.Single(codes.GetList("", uid, -1, 1).Rows))["regCode"]);
            Assert.Equal(used.regCode, ((DataRow)Assert.Single(codes.GetList("", uid, 1, 0).Rows))["regCode"]);
        }

        [Fact]
        public void UserCodeListAndFreeCountKeepToBothEndsOfTheDateRange()
        {
            string uid = Db.NewId("maker");
            codes.Add(NewCode(uid, 0, 0, new DateTime(2026, 4, 30, 23, 0, 0)));
            codes.Add(NewCode(uid, 0, 0, new DateTime(2026, 5, 1, 0, 0, 0)));
            codes.Add(NewCode(uid, 0, 0, new DateTime(2026, 5, 31, 23, 59, 0)));
            codes.Add(NewCode(uid, 0, 0, new DateTime(2026, 6, 1, 0, 0, 0)));
            codes.Add(NewCode(uid, 1, 0, new DateTime(2026, 5, 10)));
            codes.Add(NewCode(uid, 0, 5, new DateTime(2026, 5, 10)));

            // Of the six codes, April 30 23:00 and June 1 00:00 fall outside the range and May 31
            // 23:59 stays in, so the end date takes in its whole day, giving four rows.
            Assert.Equal(4, codes.GetUserCodeList(uid, -1, -1, "2026-05-01", "2026-05-31").Rows.Count);
            Assert.Equal(3, codes.GetUserCodeList(uid, 0, 0, "2026-05-01", "2026-05-31").Rows.Count);
            Assert.Equal(6, codes.GetUserCodeList(uid, -1, -1, "", "").Rows.Count);
            // Free means type 0 and price 0, which leaves May 1 and May 31; with no end date, the
            // June 1 code counts too, giving 3.
            Assert.Equal(2, codes.getUserFreeCodeCount(uid, "2026-05-01", "2026-05-31"));
            Assert.Equal(3, codes.getUserFreeCodeCount(uid, "2026-05-01", ""));
        }
    }
}
