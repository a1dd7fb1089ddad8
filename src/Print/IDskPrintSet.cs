/*
 * Declares a contract set up from a config file path that exposes indexed sub-pages, the config
 * object, and load, save and reset calls.
 */
namespace DSK_CON.Print
{
    public interface IDskPrintSet
    {
        bool Init(string strCfgFile);
        int GetSubPageCount();
        PrintSetPage GetSubPage(int nIndex);
        PrintCfgFile GetCfgFile();
        bool LoadFrom();
        bool SaveTo();
        bool ResetCfgFile();
    }
}
