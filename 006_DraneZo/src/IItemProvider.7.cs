/*
 * Contract returning a JoiningType for a given integer index.
 */
using DraneZo;


internal interface IItemProvider
{
    JoiningType GetItem(int index);
}
