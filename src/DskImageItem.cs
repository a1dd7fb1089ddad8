using System.Drawing;

namespace DSK_CON
{
    /// <summary>
    /// Put in TabPage.Tag to give that tab of DskTabCon its own picture.
    /// </summary>
    public class DskImageItem
    {
        public Image Image;
    }
}
