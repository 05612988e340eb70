/*
 * Validity and dirty flags, a named-object collection, and an index that may be null.
 */
#nullable disable
internal interface IStateInfo
{
  bool IsValid();

  bool IsDirty();

  INamedObjectCollection GetState();

  int? GetIndex();
}
