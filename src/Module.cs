/*
 * Two static helpers: one finds the directory of the running program, and the other turns an
 * integer of year, month and day digits into a DateTime.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;

namespace DSK_CON
{
    public class Module
    {
        //获取程序所在的路径,从path开始除包含程序的长度
        public static string GetAppPath()
        {
            string strPath = Process.GetCurrentProcess().MainModule.FileName;
            // Cutting the full path at the module name leaves the directory with its trailing
            // separator, so a path ending in \prog.exe loses just that part.
            int n = strPath.IndexOf(Process.GetCurrentProcess().MainModule.ModuleName);
            return strPath.Remove(n);
        }

        public static System.DateTime YYEIDToDateTime(int nYYEID)
        {
            // The value is read as year*10000 + month*100 + day. A zero part is replaced below,
            // while a month above 12 or a day past the month's end makes the DateTime constructor
            // throw.
            int nYear = nYYEID / 10000;
            int nMonth = (nYYEID % 10000) / 100;
            int nDay = (nYYEID % 100);
            if (nYear == 0)
            {
                nYear = System.DateTime.Now.Year;
            }
            if (nMonth == 0)
            {
                nMonth = 1;
            }
            if (nDay == 0)
            {
                nDay = 1;
            }
            return new DateTime(nYear, nMonth, nDay);
        }
    }
}
