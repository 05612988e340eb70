/*
 * Doubly linked item links: get and set the previous and next ItemBase3.
 */
using System.Runtime.CompilerServices;
using System.Runtime.Versioning;
internal interface IPropertyHolder
{
ItemBase3 GetPrevious();
void SetPrevious(ItemBase3 item);
ItemBase3 GetNext();
void SetNext(ItemBase3 item);
}
