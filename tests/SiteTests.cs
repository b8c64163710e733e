/*
 * Checks site settings, which are stored as key and value rows with a typed view, and favourites,
 * which link a user to an item row whose url comes back with the list.
 */
using System;
using System.Data;
using DorvoTra.Bll;
using DorvoTra.Mdl;
using Xunit;

namespace DorvoTra.Tests
{
    public class SiteTests
    {
        [Fact]
        public void SettingsAreReadAndUpdated()
        {
            SetMng settings = new SetMng();
            Assert.Equal("0", settings.GetModel("VIP_Price").sVal);
            Assert.True(settings.Update(new SetInfo { sKey = "RegCode_V_T_Count", sVal = "12" }));
            Assert.Equal("12", settings.GetModel("RegCode_V_T_Count").sVal);
            // Expects seven settings rows under an empty filter. GetModel() with no key should
            // parse RegCode_V_T_Count into an int, so the update above shows there as 12.
            Assert.Equal(7, settings.GetList("").Rows.Count);
            Assert.Equal(12, settings.GetModel().RegCode_V_T_Count);
            Assert.Null(settings.GetModel("no such key"));
        }

        [Fact]
        public void FavouritesCarryTheUrlOfTheirItem()
        {
            CollectMng favourites = new CollectMng();
            string dname = Db.NewId("item");
            new DataMng().Add(new DataInfo { dname = dname, url = "http://host/file", opTime = DateTime.Now });
            // The new item's id is found by filtering on its unique name.
            int sid = Convert.ToInt32(new DataMng().GetList("dname='" + dname + "'").Rows[0]["id"]);
            string uid = Db.NewId("user");

            Assert.True(favourites.Add(new CollectInfo { uid = uid, sid = sid, stype = 1, sname = dname }));
            Assert.True(favourites.Exists(uid, sid));
            // The favourites list is expected to bring in the url from the linked item row.
            Assert.Equal("http://host/file", ((DataRow)Assert.Single(favourites.GetList(uid).Rows))["url"]);

            Assert.True(favourites.Delete(uid, sid));
            Assert.False(favourites.Exists(uid, sid));
        }
    }
}
