/*
 * Names four comparison kinds: string, Int16, int and double.
 */
using System.Windows.Forms;

namespace DSK_CON.Sort
{
    //用于对列表进行排序  
    public enum DskSortType 
    {  
        Sort_String,  
        Sort_Int16,
        Sort_Int,
        Sort_Double,
    }                    
}
