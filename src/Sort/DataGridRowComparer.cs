/*
 * Row comparers for DataGridView.Sort: the base class compares one column's cell text and breaks
 * ties on column 0, and two subclasses compare the column as 16-bit or 32-bit integers. Compare
 * forwards to the virtual DskCompare, so each subclass overrides only the comparison. Every result
 * is multiplied by a shared sign set from the sort order.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;

namespace DSK_CON.Sort
{
    public class DataGridRowComparer : System.Collections.IComparer
    {
        /// <summary>
        /// Static, so each new comparer sets the sign for all instances; SortOrder.None leaves the
        /// previous sign in place.
        /// </summary>
        protected static int sortOrderModifier = 1;
        protected int m_nSortColumn;

        public DataGridRowComparer(SortOrder sortOrder, int nColumn)
        {
            m_nSortColumn = nColumn;
            if (sortOrder == SortOrder.Descending)
            {
                sortOrderModifier = -1;
            }
            else if (sortOrder == SortOrder.Ascending)
            {
                sortOrderModifier = 1;
            }
        }

        public int Compare(Object x, Object y)
        {
            return DskCompare(x, y);
        }

        public virtual int DskCompare(Object x, Object y)
        {
            DataGridViewRow xrow = (DataGridViewRow)x;
            DataGridViewRow yrow = (DataGridViewRow)y;
            
            // A row with a null value sorts before any text, and two null rows compare equal.
            if (xrow.Cells[m_nSortColumn].Value == null || yrow.Cells[m_nSortColumn].Value == null)
            {
                // In descending order the sign flips, so null rows then come after the rows with
                // text.
                return ((xrow.Cells[m_nSortColumn].Value == null ? 0 : 1) - (yrow.Cells[m_nSortColumn].Value == null ? 0 : 1)) * sortOrderModifier;
            }
            // Uses the current culture's string comparison, so numbers stored as text order by
            // characters; for example, "10" sorts before "9".
            int compareResult = System.String.Compare(
                xrow.Cells[m_nSortColumn].Value.ToString(),
                yrow.Cells[m_nSortColumn].Value.ToString()
            );

            if (compareResult == 0)
            {
                // Equal texts are ordered by the first column's text; Convert.ToString turns a
                // null value into an empty string.
                compareResult = System.String.Compare(
                    Convert.ToString(xrow.Cells[0].Value),
                    Convert.ToString(yrow.Cells[0].Value)
                );
            }

            return compareResult * sortOrderModifier;

        }
    }

    class DataGridRowComparerInt16 : DataGridRowComparer
    {
        public DataGridRowComparerInt16(SortOrder sortOrder, int nColumn) : base(sortOrder, nColumn) { }
        public override int DskCompare(Object x, Object y)
        {
            DataGridViewRow xrow = (DataGridViewRow)x;
            DataGridViewRow yrow = (DataGridViewRow)y;
            // Convert.ToInt16 turns null into 0 and throws on text that is not a number or lies
            // outside Int16's range.
            Int16 nx = Convert.ToInt16(xrow.Cells[m_nSortColumn].Value);
            Double ny = Convert.ToInt16(yrow.Cells[m_nSortColumn].Value);
            int compareResult = 0;
            if (nx > ny)
            {
                compareResult = 1;
            }
            else if (nx < ny)
            {
                compareResult = -1;
            }
            return compareResult * sortOrderModifier;
        }
    }

    class DataGridRowComparerInt : DataGridRowComparer
    {
        public DataGridRowComparerInt(SortOrder sortOrder, int nColumn) : base(sortOrder, nColumn) { }
        public override int DskCompare(Object x, Object y)
        {
            DataGridViewRow xrow = (DataGridViewRow)x;
            DataGridViewRow yrow = (DataGridViewRow)y;
            // The same conversion to Int32: null becomes 0, and equal values return 0 with no
            // tie-break.
            int nx = Convert.ToInt32(xrow.Cells[m_nSortColumn].Value);
            int ny = Convert.ToInt32(yrow.Cells[m_nSortColumn].Value);
            int compareResult = 0;
            if (nx > ny)
            {
                compareResult = 1;
            }
            else if (nx < ny)
            {
                compareResult = -1;
            }
            return compareResult * sortOrderModifier;
        }
    }
}
