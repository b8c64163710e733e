/*
 * Checks TypeMng, DataMng and ToolsMng: categories, download items and tools are added, read back,
 * updated, listed and deleted. Each name comes from Db.NewId, so a lookup by name finds only the
 * row just added, and the helpers get the new id that way. Items and tools form a tree through
 * parid, where 0 marks a top-level entry, and several checks turn on that.
 */
using System;
using System.Data;
using DorvoTra.Bll;
using DorvoTra.Mdl;
using Xunit;

namespace DorvoTra.Tests
{
    public class CatalogueTests
    {
        private readonly TypeMng types = new TypeMng();
        private readonly DataMng data = new DataMng();
        private readonly ToolsMng tools = new ToolsMng();

        private int NewType(string tName, int isSoft, int isHard)
        {
            Assert.True(types.Add(new TypeInfo { tName = tName, tType = 1, pic = tName + ".png", isSoft = isSoft, isHard = isHard }));
            // The new id is read back through a name filter; the name is unique within the run, so
            // the first row is this one.
            return Convert.ToInt32(types.GetList("tName='" + tName + "'").Rows[0]["id"]);
        }

        private int NewData(int tid, string dname, int parid)
        {
            Assert.True(data.Add(new DataInfo { tid = tid, dtype = 1, dname = dname, parid = parid, url = "http://host/" + dname, opTime = DateTime.Now }));
            return Convert.ToInt32(data.GetList("dname='" + dname + "'").Rows[0]["id"]);
        }

        [Fact]
        public void CategoriesAreAddedUpdatedListedAndDeleted()
        {
            string name = Db.NewId("type");
            int id = NewType(name, 1, 0);
            int other = NewType(Db.NewId("type"), 1, 0);
            Assert.True(types.Exists(id));
            TypeInfo model = types.GetModel(id);
            model.tName = name + "x";
            Assert.True(types.Update(model));
            Assert.Equal(name + "x", types.GetModel(id).tName);
            // UpState sets state 1 on this category only; the second category, checked next, stays
            // at 0.
            Assert.True(types.UpState(id, null));
            Assert.Equal(1, types.GetModel(id).state);
            Assert.Equal(0, types.GetModel(other).state);

            // Delete removes the row, so GetModel gives null, unlike the soft delete of cards and
            // codes.
            Assert.True(types.Delete(id));
            Assert.False(types.Exists(id));
            Assert.Null(types.GetModel(id));
        }

        [Fact]
        public void TypeListShowsSoftHardAndThePicturePath()
        {
            string both = Db.NewId("type"), hard = Db.NewId("type");
            NewType(both, 1, 1);
            NewType(hard, 0, 1);

            DataRow row = (DataRow)Assert.Single(types.GetTypeList(both).Rows);
            // With both flags set, hs joins both labels; with hardware only, it gives just the
            // hardware label. cpic puts ~/typepic/ before the stored picture name.
            Assert.Equal(new object[] { "软件硬件", "~/typepic/" + both + ".png" }, new[] { row["hs"], row["cpic"] });
            Assert.Equal("硬件", types.GetTypeList("").Select("tName='" + hard + "'")[0]["hs"]);
        }

        [Fact]
        public void DownloadItemsAreAddedUpdatedListedAndDeleted()
        {
            string typeName = Db.NewId("type");
            int tid = NewType(typeName, 1, 0);
            string parentName = Db.NewId("item"), childName = Db.NewId("item");
            int parent = NewData(tid, parentName, 0);
            int child = NewData(tid, childName, parent);

            DataInfo detail = data.GetModelDetail(child);
            // GetModelDetail fills in the category name and the parent item's name as well as the
            // item's own fields.
            Assert.Equal(new[] { typeName, parentName }, new[] { detail.tName, detail.parName });
            Assert.Equal(parentName, data.GetModel(parent).dname);
            // GetListByType gives only the top-level item (parid 0), GetAllListByType gives parent
            // and child, and GetListByPar gives the parent's children.
            Assert.Equal(parent, Convert.ToInt32(((DataRow)Assert.Single(data.GetListByType(tid.ToString(), 1).Rows))["id"]));
            Assert.Equal(2, data.GetAllListByType(tid.ToString(), 1).Rows.Count);
            Assert.Equal(child, Convert.ToInt32(((DataRow)Assert.Single(data.GetListByPar(parent.ToString()).Rows))["id"]));

            detail.url = "http://host/new";
            Assert.True(data.Update(detail));
            Assert.Equal("http://host/new", data.GetUrlById(child));
            Assert.True(data.Delete(child));
            Assert.Null(data.GetModel(child));
            // For a missing id, GetUrlById gives an empty string, not null.
            Assert.Equal("", data.GetUrlById(child));
        }

        [Fact]
        public void KeySearchGivesLeafItemsWithTheTypePicture()
        {
            string typeName = Db.NewId("type");
            int tid = NewType(typeName, 1, 0);
            string key = Db.NewId("key");
            int parent = NewData(tid, key + "parent", 0);
            int child = NewData(tid, key + "child", parent);

            // Both items contain the key, but only the child, which has no children of its own,
            // comes back.
            DataRow row = (DataRow)Assert.Single(data.GetListByKey(key, 1).Rows);
            Assert.Equal(child, Convert.ToInt32(row["id"]));
            // Here pic is the stored name, without the ~/typepic/ prefix.
            Assert.Equal(typeName + ".png", row["pic"]);
            // The items were made with dtype 1 and their category with tType 1, so asking with 2
            // finds nothing.
            Assert.Empty(data.GetListByKey(key, 2).Rows);
        }

        [Fact]
        public void ToolsAreAddedUpdatedListedAndDeleted()
        {
            string parentName = Db.NewId("tool"), childName = Db.NewId("tool");
            Assert.True(tools.Add(new ToolsInfo { dname = parentName, parid = 0, url = "u", exe = "p.exe", opTime = DateTime.Now }));
            int parent = Convert.ToInt32(tools.GetList("dname='" + parentName + "'").Rows[0]["id"]);
            Assert.True(tools.Add(new ToolsInfo { dname = childName, parid = parent, url = "u", exe = "c.exe", opTime = DateTime.Now }));
            int child = Convert.ToInt32(((DataRow)Assert.Single(tools.GetListByPar(parent.ToString()).Rows))["id"]);

            ToolsInfo model = tools.GetModelDetail(child);
            Assert.Equal(parentName, model.parName);
            model.exe = "new.exe";
            Assert.True(tools.Update(model));
            Assert.Equal("new.exe", tools.GetModel(child).exe);
            // As with categories, only the tool given gets state 1.
            Assert.True(tools.UpState(child, null));
            Assert.Equal(1, tools.GetModel(child).state);
            Assert.Equal(0, tools.GetModel(parent).state);
            Assert.Equal(2, tools.GetAllList().Select("dname in ('" + parentName + "','" + childName + "')").Length);

            Assert.True(tools.Delete(child));
            Assert.Null(tools.GetModel(child));
        }
    }
}
