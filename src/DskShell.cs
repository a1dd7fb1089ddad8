/*
 * Two static helpers that start an external program, log any exception through Dsk_Error and
 * return whether the start succeeded; neither waits for the program to exit.
 */
using System;
using System.Diagnostics;

namespace DSK_CON
{
    public class DskShell
    {
        /// <summary>
        /// 带参数的程序调用方法
        /// </summary>
        /// <param name="strPath"></param>
        /// <param name="argu"></param>
        /// <returns></returns>
        public static bool ExecuteFile(string strPath,string argu)
        {
            bool bRet = false;
            System.Diagnostics.Process process = new System.Diagnostics.Process();
            process.StartInfo.FileName = strPath;
            process.StartInfo.Arguments = argu;
            // With UseShellExecute false, strPath is started directly as an executable rather than
            // through the shell.
            process.StartInfo.UseShellExecute = false;
            try
            {
                process.Start();
                bRet = true;
            }
            catch (System.Exception e)
            {
                Dsk_Error.Error.DoError_Log(e);
            }
            // Disposing the Process object releases only this handle; the started program keeps
            // running.
            process.Dispose();

            return bRet;
        }
        /// <summary>
        /// 直接执行应用程序
        /// </summary>
        /// <param name="strPath"></param>
        /// <returns></returns>
        public static bool ExecuteFile(string strPath)
        {
            bool bRet = false;
                      
            try
            {
                // Process.Start can return null when no new process is started; using accepts
                // null, and that case still counts as success.
                using (Process process = System.Diagnostics.Process.Start(strPath))
                {
                    bRet = true;
                }
            }
            catch (System.Exception e)
            {
                Dsk_Error.Error.DoError_Log(e);
            }           
            return bRet;
        }

    }


}
