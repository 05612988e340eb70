using System;
using System.Collections.Generic;

#nullable disable
internal sealed class CollectionTypeResolver : ITypeResolver3
{
  /// <summary>
  /// Only a request for object is mapped, to a list for sequences or a dictionary for mappings; for
  /// any other type the type is left as it is and false is returned.
  /// </summary>
  bool ITypeResolver3.TryMap(ContextualHandler2 handler, ref Type type)
  {
    if (type == typeof (object))
    {
      if (handler is SequenceMarker)
      {
        type = typeof (List<object>);
        return true;
      }
      if (handler is MappingStartEvent)
      {
        type = typeof (Dictionary<object, object>);
        return true;
      }
    }
    return false;
  }
}
