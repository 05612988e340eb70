/*
 * Answers requests for enumerable types by having the factory create a List whose element type
 * matches the request.
 */
using System;
using System.Collections;
using System.Collections.Generic;

internal sealed class EnumerableToListConverter : ITypeResolver2
{
      bool ITypeResolver2.TryResolve(IStyleSource source, Type targetType, Func<IStyleSource, Type, object> factory, out object result)
      {
            Type type;
            // Non-generic IEnumerable gets List<object>. Otherwise the IEnumerable<> base found
            // for the target must be the target itself, so IEnumerable<int> yields List<int> and
            // any other type is declined with a null result.
            if (targetType == typeof(IEnumerable))
            {
                  type = typeof(object);
            }
            else
            {
                  Type type2 = TypeSearch.FindGenericBase(targetType, typeof(IEnumerable<>));
                  if (type2 != targetType)
                  {
                        result = null;
                        return false;
                  }
                  type = type2.GetGenericArguments()[0];
            }
            Type type3 = typeof(List<>).MakeGenericType(new Type[]
                  {
                        type
                  });
            result = factory(source, type3);
            return true;
      }
}
