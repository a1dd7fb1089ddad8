/*
 * Declares a delegate type that takes an int index and returns a bool.
 */
namespace DSK_CON
{
    public delegate bool PreRemoveTab(int index);
}
