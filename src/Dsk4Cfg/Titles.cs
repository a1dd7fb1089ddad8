/*
 * Texts of the grid cell menu's entries. The grid tests find menu items by comparing against these
 * same fields, so changing a value renames both the entry and its lookup.
 */
namespace Dsk4Cfg
{
    /// <summary>
    /// Labels of the grid's cell menu.
    /// </summary>
    public static class Titles
    {
        public static string Forzen = "Freeze";
        public static string Copy = "Copy";
        public static string SelectMode = "Selection mode";
        public static string CellSelect = "Cell";
        public static string FullRowSelect = "Full row";
        public static string FullColumnSelect = "Full column";
        public static string RowHeaderSelect = "Row header";
        public static string ColumnHeaderSelect = "Column header";
    }
}
