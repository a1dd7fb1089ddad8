/*
 * Tests CfgRead, an XML settings store. The tests cover string values, error logging when opening
 * or saving fails, saving and restoring DataGridView and ListView column layouts, and building
 * columns from Column nodes. They also cover the pages and sub items of PrintCfgFile. Every test
 * works on a fresh file name in the temp directory, so no test reads another's file. The first
 * Open on that name always fails, which is why LoadDefault follows it.
 */
using System;
using System.IO;
using System.Windows.Forms;
using System.Xml;
using DSK_CON.Print;
using Xunit;

namespace DSK_CON.Tests
{
    public class CfgReadTests
    {
        private static string TempFile()
        {
            // The "N" format gives 32 hex digits with no dashes, so each name is unique and never
            // exists beforehand.
            return Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString("N") + ".xml");
        }

        [Fact]
        public void ValueSetSavedAndOpenedAgainReadsBack()
        {
            string strFile = TempFile();
            CfgRead cfg = new CfgRead();
            // No file exists yet, so Open fails and LoadDefault has to come before any value is
            // set.
            Assert.False(cfg.Open(strFile));
            cfg.LoadDefault();
            cfg.SetString("Server", "first");
            // Setting a key again replaces its value instead of adding a node; the child count
            // checked below stays at 1.
            cfg.SetString("Server", "localhost");
            Assert.True(cfg.SaveTo(strFile));

            CfgRead cfg2 = new CfgRead();
            Assert.True(cfg2.Open(strFile));
            Assert.Equal("localhost", cfg2.GetString("Server"));
            // A key that was never set reads back as an empty string, not null.
            Assert.Equal("", cfg2.GetString("Missing"));
            Assert.Equal(1, cfg2.GetValueRoot().ChildNodes.Count);

            // Shows a value is readable straight after SetString, with no save and reopen in
            // between.
            CfgRead cfg3 = new CfgRead();
            cfg3.LoadDefault();
            cfg3.SetString("Server", "local");
            Assert.Equal("local", cfg3.GetString("Server"));
        }

        [Fact]
        public void FailedOpenAndSaveGiveFalseAndLogTheError()
        {
            string strFile = TempFile();
            // The tags are left open, so the file is not well-formed XML and Open fails while
            // parsing.
            File.WriteAllText(strFile, "<cfgroot><Value>");
            CfgRead cfg = new CfgRead();
            // Marks where this test's log entries begin, so the Substring calls below look only at
            // text logged after this point.
            int nLength = Ui.ErrorLog().Length;

            Assert.False(cfg.Open(strFile));
            string strLog = Ui.ErrorLog().Substring(nLength);
            Assert.Contains("XmlException", strLog);

            cfg.LoadDefault();
            // Path segments appended to a file name name a directory that cannot exist, so SaveTo
            // fails with DirectoryNotFoundException.
            Assert.False(cfg.SaveTo(Path.Combine(strFile, "no", "dir.xml")));
            // Skips the Open error as well, so only the save failure's entry is searched.
            Assert.Contains("DirectoryNotFoundException", Ui.ErrorLog().Substring(nLength + strLog.Length));
        }

        private static DataGridView NewGrid(int nColumns)
        {
            DataGridView gv = new DataGridView();
            gv.Name = "orders";
            for (int i = 0; i < nColumns; i++)
            {
                gv.Columns.Add("c" + i, "Col" + i);
            }
            return gv;
        }

        [Fact]
        public void ColumnLayoutOfGridAndListIsRestored()
        {
            string strFile = TempFile();
            CfgRead cfg = new CfgRead();
            // The result is ignored because LoadDefault follows in either case.
            cfg.Open(strFile);
            cfg.LoadDefault();

            DataGridView gv = NewGrid(2);
            gv.Columns[0].HeaderText = "Name";
            gv.Columns[1].Width = 150;
            cfg.SetListViewInfo(gv);
            ListView lv = new ListView();
            lv.Columns.Add("Title", 80);
            lv.Columns.Add("Size", 60);
            cfg.SetListViewInfo(lv, "files");
            // Stores a named entry with an index and a width under a "splitter" control node; the
            // end of the test reads it back through GetControlNode.
            cfg.SetListItemInfo("splitter", "left", 1, 220);
            cfg.SaveTo(strFile);

            CfgRead cfg2 = new CfgRead();
            cfg2.Open(strFile);
            DataGridView gv2 = NewGrid(2);
            // The new grid has the same Name, "orders", and the same two columns, so the saved
            // title and width are applied to it.
            cfg2.GetListViewInfo(gv2);
            Assert.Equal("Name", gv2.Columns[0].HeaderText);
            Assert.Equal(150, gv2.Columns[1].Width);

            ListView lv2 = new ListView();
            lv2.Columns.Add("a", 10);
            lv2.Columns.Add("b", 10);
            // Saved columns are applied by position and overwrite the placeholders: column 0
            // becomes "Title" at 80, column 1 "Size" at 60.
            cfg2.GetListViewInfo(lv2, "files");
            Assert.Equal("Size", lv2.Columns[1].Text);
            Assert.Equal(80, lv2.Columns[0].Width);

            // Without a target control, the saved columns come back as new ColumnHeader objects in
            // saved order.
            ColumnHeader[] headers = cfg2.GetListViewInfo("files");
            Assert.Equal(new[] { "Title", "Size" }, Array.ConvertAll(headers, h => h.Text));
            Assert.Equal(60, headers[1].Width);

            string strName;
            int nIndex, nWidth;
            cfg2.GetListItemInfo(cfg2.GetControlNode("splitter"), out strName, out nIndex, out nWidth);
            Assert.Equal("left", strName);
            Assert.Equal(220, nWidth);
        }

        [Fact]
        public void LayoutIsLeftAloneWhenTheColumnCountDiffersOrNothingIsSaved()
        {
            CfgRead cfg = new CfgRead();
            cfg.Open(TempFile());
            cfg.LoadDefault();
            DataGridView gv = NewGrid(2);
            gv.Columns[0].HeaderText = "Saved";
            cfg.SetListViewInfo(gv);
            ListView lv = new ListView();
            lv.Columns.Add("Saved", 90);
            cfg.SetListViewInfo(lv, "files");

            DataGridView gv3 = NewGrid(3);
            // Three columns against two saved, so the layout is skipped entirely and the first
            // header keeps its default "Col0".
            cfg.GetListViewInfo(gv3);
            Assert.Equal("Col0", gv3.Columns[0].HeaderText);
            ListView lv2 = new ListView();
            lv2.Columns.Add("Mine", 40);
            lv2.Columns.Add("Other", 40);
            // The same rule holds for list views: two columns against one saved leaves "Mine" as
            // it was.
            cfg.GetListViewInfo(lv2, "files");
            Assert.Equal("Mine", lv2.Columns[0].Text);

            // An unknown key gives null rather than an empty array, and applying it to a grid
            // changes nothing.
            Assert.Null(cfg.GetListViewInfo("unknown"));
            DataGridView gvOther = NewGrid(2);
            cfg.GetListViewInfo(gvOther, "unknown");
            Assert.Equal("Col0", gvOther.Columns[0].HeaderText);
        }

        [Fact]
        public void ColumnNodesBecomeColumns()
        {
            XmlDocument doc = new XmlDocument();
            // Each Column node carries a title (name), a position (index), a width and a data
            // field (dbname).
            doc.LoadXml("<list><Column name='Id' index='0' width='40' dbname='ID'/>"
                + "<Column name='Client' index='1' width='120' dbname='CLIENT_NAME'/></list>");

            DataGridView gv = NewGrid(2);
            // On a grid that already has matching columns, it sets their titles and widths and
            // returns the number of nodes read, here 2.
            Assert.Equal(2, new CfgRead().InitListColumn(gv, doc.DocumentElement));
            Assert.Equal("Client", gv.Columns[1].HeaderText);
            Assert.Equal(40, gv.Columns[0].Width);

            ListView lv = new ListView();
            // A list view with no columns gets one column added per node.
            new CfgRead().InitListColumn(lv, doc.DocumentElement);
            Assert.Equal(2, lv.Columns.Count);
            Assert.Equal("Client", lv.Columns[1].Text);
            Assert.Equal(120, lv.Columns[1].Width);

            DataGridView gvBound = new DataGridView();
            // Creates the columns on an empty grid and binds each one through DataPropertyName.
            // CLIENT_NAME names the source field, while name becomes the header.
            Assert.Equal(2, new CfgRead().InitGridViewColumn(gvBound, doc.DocumentElement));
            Assert.Equal("CLIENT_NAME", gvBound.Columns[1].DataPropertyName);
            Assert.Equal("Id", gvBound.Columns[0].HeaderText);
        }

        [Fact]
        public void PrintPagesAreFoundOrCreatedAndTheirItemsReadBack()
        {
            string strFile = TempFile();
            PrintCfgFile cfg = new PrintCfgFile();
            cfg.Open(strFile);
            cfg.LoadDefault();
            XmlNode page = cfg.GetPage("Invoice");
            cfg.AddSubItem(page, "Margin", "12");
            // GetPage creates the page on the first call and returns that same node on later
            // calls.
            Assert.Same(page, cfg.GetPage("Invoice"));
            cfg.SaveTo(strFile);

            PrintCfgFile cfg2 = new PrintCfgFile();
            Assert.True(cfg2.Open(strFile));
            XmlNode page2 = cfg2.GetPage("Invoice");
            Assert.Equal("12", cfg2.GetSubItem(page2, "Margin"));
            // A sub item that was never added reads as an empty string.
            Assert.Equal("", cfg2.GetSubItem(page2, "Header"));
        }
    }
}
