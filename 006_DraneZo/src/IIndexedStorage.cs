/*
 * Stores IBlendResult children by index, with a replace flag on set.
 */
using System.Runtime.CompilerServices;
using System.Runtime.Versioning;
internal interface IIndexedStorage
{
void SetChild(int index, IBlendResult child, bool replace);
IBlendResult GetChild(int index);
}
