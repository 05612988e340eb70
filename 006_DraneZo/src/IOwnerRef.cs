/*
 * Gives access to an IdAllocator.
 */
using DraneZo;
internal interface IOwnerRef
{
IdAllocator GetAllocator();
}
