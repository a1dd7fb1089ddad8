using System;
using System.IO;

namespace Dsk_Error
{
    /// <summary>
    /// Writes errors that the library catches to error.log in the program's folder.
    /// </summary>
    public class Error
    {
        /// <summary>
        /// Appends the time and the exception's text to error.log.
        /// </summary>
        public static void DoError_Log(Exception e)
        {
            string strFile = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "error.log");
            File.AppendAllText(strFile, String.Format("{0} {1}{2}", DateTime.Now, e, Environment.NewLine));
        }
    }
}
