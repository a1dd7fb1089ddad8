/*
 * Sorts DataGridView rows by the numeric value of the cell in the inherited sort column,
 * multiplying the result by the inherited sortOrderModifier to set the direction.
 */
using System;
using System.Windows.Forms;

namespace DSK_CON.Sort
{
    public class DataGridRowComparerDouble:DataGridRowComparer
    {
        public DataGridRowComparerDouble(SortOrder sortOrder, int nColumn)
            : base(sortOrder, nColumn)
        { 
        }
        public override int DskCompare(object x, object y)
        {
            DataGridViewRow xrow = (DataGridViewRow)x;
            DataGridViewRow yrow = (DataGridViewRow)y;
            double d1, d2;
            d1 = Convert.ToDouble(xrow.Cells[this.m_nSortColumn].Value);
            d2 = Convert.ToDouble(yrow.Cells[this.m_nSortColumn].Value);
            int nRet = 0;
            // NaN is neither greater nor less than anything, so it ties with every value. For
            // example, 3.5 against 2 gives 1.
            if (d1 > d2)
            {
                nRet = 1;
            }
            else if (d1 < d2)
            {
                nRet = -1;
            }
            // The sign is flipped by the modifier; for example, with a modifier of -1 a result of
            // 1 becomes -1.
            return nRet * sortOrderModifier;

        }
    }

   
}
