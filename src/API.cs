/*
 * Reads the i-th byte of a hex string: i=1 of "0AFF" gives 255.
 */
using System;
using System.Windows.Forms;

namespace DSK_CON
{
    public static class API
    {
        public static int StrsToHex(string Hexs, int i)
        {
            return Convert.ToInt32("0x" + Hexs.Substring(i * 2, 2), 16);
        }
    }
}
