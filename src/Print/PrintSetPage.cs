using System.Windows.Forms;

namespace DSK_CON.Print
{
    /// <summary>
    /// A sub-page of the print settings, returned by IDskPrintSet.GetSubPage.
    /// </summary>
    public class PrintSetPage : UserControl
    {
    }
}
