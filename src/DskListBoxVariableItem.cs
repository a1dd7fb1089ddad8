/*
 * Base item for DskListBoxVariable whose virtual methods let a subclass set its row height, draw
 * itself or handle a click. Each default returns the value that makes the list fall back to its
 * own behaviour.
 */
using System;
using System.Windows.Forms;

namespace DSK_CON
{
    [Serializable]
    public class DskListBoxVariableItem
    {
        /// <summary>
        /// Set and cleared by DskListBoxVariable as the mouse enters and leaves this row.
        /// </summary>
        public Boolean bHot;
        public string strTitle;

        public virtual int GetHeight()
        {
            return 0; //用默认高度替换
        }

        public override string ToString()
        {
            return strTitle;
        }

        public virtual Boolean DrawItem(DrawItemEventArgs e)
        {
            return false; //未处理,则返回false
        }

        public virtual Boolean DoClickEvent(Object param1, int param2)
        {
            return false; //未处理
        }
    }
}
