/*
 * Keyed PDF-object map with property storage, an owner node, and replaceable default storage.
 */
using System.Collections;
using System.Collections.Generic;

#nullable disable
internal interface IPropertyCollection : IAttributeMap3, IPdfObject, IKeyedSource, IEnumerable<KeyValuePair<string, IPdfObject>>, IEnumerable
{
  IPackageStorage GetProperties();

  IListNode GetOwner2();

  IPackageStorage GetDefaults();

  void SetDefaults(IPackageStorage p0);
}
