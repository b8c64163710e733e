/*
 * Exercises question and answer management against a live store: each test creates its own rows
 * under fresh names, reads them back through the managers, then changes and deletes them. The
 * NewQuestion helper adds a question and recovers its database id by name, and the other tests
 * build on that id for answers and lists.
 */
using System;
using System.Data;
using DorvoTra.Bll;
using DorvoTra.Mdl;
using Xunit;

namespace DorvoTra.Tests
{
    public class QuestionTests
    {
        private readonly QuestionMng questions = new QuestionMng();
        private readonly QAnswerMng answers = new QAnswerMng();

        /// <summary>
        /// Adds a question with a fixed description and asker, then finds its id by filtering on
        /// the name, so the name must be unique for Rows[0] to be the new row.
        /// </summary>
        private int NewQuestion(string qname, int qtype)
        {
            Assert.True(questions.Add(new QuestionInfo { qname = qname, qtype = qtype, qdes = "why", uid = "asker", qtime = DateTime.Now }));
            return Convert.ToInt32(questions.GetSearchList("qname='" + qname + "'").Rows[0]["id"]);
        }

        [Fact]
        public void QuestionsAreAddedUpdatedListedAndDeleted()
        {
            string name = Db.NewId("question");
            int id = NewQuestion(name, 1);
            QuestionInfo model = questions.GetMdl(id);
            Assert.Equal("asker", model.uid);
            model.qdes = "how";
            Assert.True(questions.Update(model));
            Assert.Equal("how", questions.GetMdl(id).qdes);
            // GetList takes a search text; given the unique name it must match exactly this one
            // question.
            Assert.Equal(id, Convert.ToInt32(((DataRow)Assert.Single(questions.GetList(name).Rows))["id"]));

            Assert.True(questions.Delete(id));
            Assert.Null(questions.GetMdl(id));
        }

        [Fact]
        public void TypeListGivesTheNewestFour()
        {
            int[] ids = new int[5];
            for (int i = 0; i < 5; i++) ids[i] = NewQuestion(Db.NewId("question"), 7);

            DataTable newest = questions.GetListByType("7");
            Assert.Equal(4, newest.Rows.Count);
            // Expects newest first and a cap of four: Rows[0] is ids[4] and Rows[3] is ids[1], so
            // ids[0] falls out.
            for (int i = 0; i < 4; i++) Assert.Equal(ids[4 - i], Convert.ToInt32(newest.Rows[i]["id"]));
        }

        [Fact]
        public void AnswersAreAddedUpdatedAndListedWithTheAnswerer()
        {
            int qid = NewQuestion(Db.NewId("question"), 1);
            string uid = Db.NewUser(1);
            new UserMng().SetExp(new UserInfo { uId = uid, isExp = 1, expLevel = 2, expType = "1," });
            Assert.True(answers.Add(new QAnswerInfo { qid = qid, ades = "this", auid = uid, atime = new DateTime(2026, 2, 3, 16, 7, 0) }));

            DataRow row = (DataRow)Assert.Single(answers.GetList(qid.ToString()).Rows);
            // The answer row is expected to carry the answerer's display name, expert level two
            // shown as two stars, and the answer time formatted as year-month-day hour:minute.
            Assert.Equal(new object[] { "name" + uid, "★★", "2026-02-03 16:07" }, new[] { row["uName"], row["expLevel"], row["qstime"] });
            int id = Convert.ToInt32(row["id"]);
            QAnswerInfo model = answers.GetMdl(id);
            model.ades = "that";
            Assert.True(answers.Update(model));
            Assert.Equal("that", answers.GetMdl(id).ades);

            Assert.True(answers.Delete(id));
            Assert.Null(answers.GetMdl(id));
        }
    }
}
