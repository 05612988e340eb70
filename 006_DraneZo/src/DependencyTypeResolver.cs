/*
 * Resolves a Type for a handler by looking up the handler's source pattern in a dictionary
 * supplied at construction.
 */
using System;
using System.Collections.Generic;

internal sealed class DependencyTypeResolver : ITypeResolver3
{
      private readonly IDictionary<PathPattern, Type> typeMap;

      public DependencyTypeResolver(IDictionary<PathPattern, Type> map)
      {
            // A null map is rejected here, so TryMap can use typeMap without checking.
            if (map == null)
            {
                  throw new ArgumentNullException(StringDecoder2.GetString(1579418877));
            }
            typeMap = map;
      }

      bool ITypeResolver3.TryMap(ContextualHandler2 handler, ref Type type)
      {
            // A null handler, a null source or an unknown pattern returns false and leaves the
            // caller's type untouched.
            if (handler != null && !handler.GetSource().IsNull())
            {
                  Type mapped;
                  if (typeMap.TryGetValue(handler.GetSource(), out mapped))
                  {
                        type = mapped;
                        return true;
                  }
            }
            return false;
      }
}
