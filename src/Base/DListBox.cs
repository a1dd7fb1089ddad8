using System.Windows.Forms;

namespace DSK_CON.Base
{
    /// <summary>
    /// Base of the owner-drawn list boxes.
    /// </summary>
    public class DListBox : ListBox
    {
    }
}
