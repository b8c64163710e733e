/*
 * Checks that CommINI writes keys under sections of test.ini in the program folder and reads them
 * back.
 */
using System;
using System.IO;
using DorvoTra.Common;
using Xunit;

namespace DorvoTra.Tests
{
    public class CommINITests
    {
        [Fact]
        public void WritesKeysInSectionsAndReadsThemBack()
        {
            // Deleting the file first keeps values from earlier runs out.
            File.Delete(AppDomain.CurrentDomain.BaseDirectory + "test.ini");
            Assert.True(CommINI.WriteIniInfo("Db", "Name", "unsoftdb", "test.ini"));
            Assert.True(CommINI.WriteIniInfo("Site", "Title", "DorvoTra", "test.ini"));
            Assert.Equal("unsoftdb", CommINI.GetIniInfo("Db", "Name", "test.ini"));
            Assert.Equal("DorvoTra", CommINI.GetIniInfo("Site", "Title", "test.ini"));

            // Section and key match without regard to case, so this overwrites Db/Name and leaves
            // Site/Title alone; a missing key gives an empty string.
            Assert.True(CommINI.WriteIniInfo("db", "NAME", "data", "test.ini"));
            Assert.Equal("data", CommINI.GetIniInfo("Db", "Name", "test.ini"));
            Assert.Equal("DorvoTra", CommINI.GetIniInfo("Site", "Title", "test.ini"));
            Assert.Equal("", CommINI.GetIniInfo("Db", "Missing", "test.ini"));
        }
    }
}
