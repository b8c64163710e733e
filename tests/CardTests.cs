/*
 * Checks CardMng. A card is added, found by code and by id, set to state 1 inside a DbUser
 * transaction, then soft-deleted. Its list gives formatted date and state columns and filters by
 * code, maker and state.
 */
using System;
using System.Data;
using System.Data.OleDb;
using DorvoTra.Bll;
using DorvoTra.Common;
using DorvoTra.Mdl;
using Xunit;

namespace DorvoTra.Tests
{
    public class CardTests
    {
        private readonly CardMng cards = new CardMng();

        [Fact]
        public void CardsAreAddedFoundUsedInATransactionAndSoftDeleted()
        {
            string code = Db.NewId("card");
            Assert.True(cards.Add(new CardInfo { cardCode = code, cPrice = 50, opTime = DateTime.Now, opUid = "admin" }));
            Assert.True(cards.Exists(code));
            CardInfo card = cards.GetCardModel(code);
            Assert.True(cards.Exists(card.id));
            Assert.Equal(50, cards.GetModel(card.id).cPrice);

            OleDbTransaction trans = DbUser.BeginTrans();
            card.state = 1;
            Assert.True(cards.Update(card, trans));
            trans.Commit();
            Assert.Equal(1, cards.GetModel(card.id).state);
            // Once the state is no longer 0, the lookup by id fails, yet the lookup by code at the
            // end still finds the deleted card.
            Assert.False(cards.Exists(card.id));

            Assert.True(cards.Delete(card.id));
            // Delete keeps the row and sets its state to 2.
            Assert.Equal(2, cards.GetModel(card.id).state);
            Assert.True(cards.Exists(code));
            Assert.Null(cards.GetCardModel("no such card"));
        }

        [Fact]
        public void ListShowsDisplayColumnsAndFilters()
        {
            string uid = Db.NewId("maker");
            string fresh = Db.NewId("card"), voided = Db.NewId("card");
            cards.Add(new CardInfo { cardCode = fresh, cPrice = 20, opTime = new DateTime(2026, 7, 4, 8, 0, 0), opUid = uid });
            cards.Add(new CardInfo { cardCode = voided, cPrice = 20, opTime = DateTime.Now, opUid = uid });
            cards.Delete(cards.GetCardModel(voided).id);

            // A state of -1 lists every state, while 2 gives only the deleted card.
            DataTable all = cards.GetList("", uid, -1);
            Assert.Equal(2, all.Rows.Count);
            DataRow row = all.Select("cardCode='" + fresh + "'")[0];
            // The date column keeps only the day, so 8:00 on 2026-07-04 shows as 2026-07-04.
            Assert.Equal(new object[] { "2026-07-04", "正常" }, new[] { row["sopTime"], row["sstate"] });
            Assert.Equal("作废", all.Select("cardCode='" + voided + "'")[0]["sstate"]);
            Assert.Equal(voided, ((DataRow)Assert.Single(cards.GetList("", uid, 2).Rows))["cardCode"]);
            Assert.Equal(fresh, ((DataRow)Assert.Single(cards.GetList(fresh, "", -1).Rows))["cardCode"]);
        }
    }
}
