/*
 * Builds a demo window with three tabs: a sortable, skinned grid, a details-mode list view with
 * check boxes, and three kinds of list box side by side. The constructor fills every control
 * first. It then opens example.xml from the application directory, or loads defaults if that
 * fails, and applies the saved column layouts to the grid and the list view. Closing the form
 * reads those layouts back from the controls and writes the file, so column titles and widths
 * carry over to the next run.
 */
using System;
using System.Drawing;
using System.IO;
using System.Windows.Forms;
using DSK_CON;
using DSK_CON.Skin;
using DSK_CON.Sort;

namespace Example
{
    /// <summary>
    /// Shows the library's controls on one form and keeps their column layout in example.xml.
    /// </summary>
    public class MainForm : Form
    {
        /// <summary>
        /// The file is always resolved against the application's base directory, not the current
        /// directory.
        /// </summary>
        private readonly string m_strCfgFile = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "example.xml");
        private CfgRead m_cfg = new CfgRead();
        private GARVETIADataGridView m_grid;
        private DskListViewS m_list;

        public MainForm()
        {
            Text = "DSK_CON example";
            Size = new Size(640, 420);

            DskTabCon tabs = new DskTabCon();
            tabs.Dock = DockStyle.Fill;
            tabs.TabPages.Add("Grid");
            tabs.TabPages.Add("List view");
            tabs.TabPages.Add("List boxes");
            // The grid's page can't be closed.
            tabs.PreRemoveTabPage = delegate(int index) { return tabs.TabPages[index].Text != "Grid"; };
            Controls.Add(tabs);

            m_grid = new GARVETIADataGridView();
            m_grid.Name = "grid";
            m_grid.Dock = DockStyle.Fill;
            m_grid.Columns.Add("fruit", "Fruit");
            m_grid.Columns.Add("qty", "Quantity");
            m_grid.Rows.Add("pear", "9");
            m_grid.Rows.Add("apple", "10");
            m_grid.Rows.Add("fig", "2");
            // Applies the library skin; the grid tests expect it to switch on full-row selection
            // and skinned header painting.
            m_grid.DskChangeStyle();
            // One sort type per column, in column order. Fruit compares as text and Quantity as
            // integers, so "10" sorts after "9" rather than before it.
            m_grid.ChangeSortOrder(new[] { DskSortType.Sort_String, DskSortType.Sort_Int });
            tabs.TabPages[0].Controls.Add(m_grid);
            // The border panel takes the grid's place in its parent, so the grid must already sit
            // on the tab page when this runs.
            new BorderPanel().SetSubControl(m_grid);

            m_list = new DskListViewS();
            m_list.Dock = DockStyle.Fill;
            m_list.View = View.Details;
            m_list.CheckBoxes = true;
            m_list.Columns.Add("Name", 150);
            m_list.Columns.Add("Size", 80, HorizontalAlignment.Right);
            m_list.Items.Add(new ListViewItem(new[] { "readme.txt", "2 KB" }));
            m_list.Items.Add(new ListViewItem(new[] { "photo.png", "340 KB" }));
            m_list.Items.Add(new ListViewItem(new[] { "notes.xml", "7 KB" }));
            tabs.TabPages[1].Controls.Add(m_list);

            DskListBox listBox = new DskListBox();
            listBox.SetBounds(5, 5, 150, 300);
            listBox.Items.AddRange(new object[] { "Red", "Green", "Blue" });
            DetailListBox detailBox = new DetailListBox();
            detailBox.SetBounds(165, 5, 220, 300);
            detailBox.Items.Add(new DetailListItem { strName = "Inbox", strDetailTip = "3 new messages" });
            detailBox.Items.Add(new DetailListItem { strName = "Drafts", strDetailTip = "1 message" });
            DskListBoxVariable variableBox = new DskListBoxVariable();
            variableBox.SetBounds(395, 5, 150, 300);
            variableBox.Items.Add(new DskListBoxVariableItem { strTitle = "First" });
            variableBox.Items.Add(new DskListBoxVariableItem { strTitle = "Second" });
            tabs.TabPages[2].Controls.AddRange(new Control[] { listBox, detailBox, variableBox });

            // Open returns false when the file is missing or unreadable. LoadDefault then gives a
            // document the Get calls below can work on.
            if (!m_cfg.Open(m_strCfgFile))
            {
                m_cfg.LoadDefault();
            }
            // Runs after the columns exist, because a saved layout is ignored when its column
            // count differs. The grid call passes no key and relies on the Name "grid" set above;
            // the list view, which has no name, uses the key "list".
            m_cfg.GetListViewInfo(m_grid);
            m_cfg.GetListViewInfo(m_list, "list");
        }

        protected override void OnFormClosing(FormClosingEventArgs e)
        {
            base.OnFormClosing(e);
            // Captured here, while the controls still hold the user's final column titles and
            // widths.
            m_cfg.SetListViewInfo(m_grid);
            m_cfg.SetListViewInfo(m_list, "list");
            m_cfg.SaveTo(m_strCfgFile);
        }

        /// <summary>
        /// Windows Forms and clipboard access need a single-threaded apartment on the UI thread.
        /// </summary>
        [STAThread]
        static void Main()
        {
            Application.Run(new MainForm());
        }
    }
}
