/*
 * Converts between a Type's chain of array, by-ref and pointer wrappers and a stack of PageSpan
 * records. In these records, Start 1 is an array with its rank in End, 2 is by-ref and 0 is a
 * pointer. GetTypeModifiers reads the chain from a Type and ParseTypeModifiers reads it from the
 * end of a type-name string. ApplyTypeModifiers pops the records and wraps a base type again.
 */
using System;

static class TypeModifierHelper
{
  public static Type GetBaseElementType(Type type)
  {
    if (type.IsByRef || type.IsArray || type.IsPointer) {
      return GetBaseElementType(type.GetElementType());
    }
    return type;
  }

  /// <summary>
  /// Removes only one by-ref or pointer level; array types are returned unchanged.
  /// </summary>
  public static Type StripElementType(Type type)
  {
    if (type.HasElementType && !type.IsArray) {
      type = type.GetElementType();
    }
    return type;
  }

  public static ModifierStack<PageSpan> GetTypeModifiers(Type type)
  {
    var result = new ModifierStack<PageSpan>();

    var current = type;

    while ((true)) {
      if (current.IsArray) {
        result.Push(new PageSpan { Start = 1, End = current.GetArrayRank() });
      } else if (current.IsByRef) {
        result.Push(new PageSpan { Start = 2 });
      } else if (current.IsPointer) {
        result.Push(new PageSpan { Start = 0 });
      } else {
        break;
      }

      current = current.GetElementType();
    }

    return result;
  }

  public static ModifierStack<PageSpan> ParseTypeModifiers(string typeName)
  {
    var name = typeName;

    var result = new ModifierStack<PageSpan>();
    while ((true)) {
      if (name.EndsWith(ResourceStrings.GetString(-1934656624), StringComparison.Ordinal)) {
        result.Push(new PageSpan { Start = 2 });
        name = name.Substring(0, name.Length - 1);
      } else if (name.EndsWith(ResourceStrings.GetString(-1934656616), StringComparison.Ordinal)) {
        result.Push(new PageSpan { Start = 0 });
        name = name.Substring(0, name.Length - 1);
      } else if (name.EndsWith(ResourceStrings.GetString(-1934656640), StringComparison.Ordinal)) {
        result.Push(new PageSpan { Start = 1, End = 1 });
        name = name.Substring(0, name.Length - 2);
      } else if (name.EndsWith(ResourceStrings.GetString(-1934656631), StringComparison.Ordinal)) {

        var rank = 1;

        var openIndex = -1;
        // Scans left from the character before the last one: each comma adds a rank, '[' stops the
        // scan, and anything else throws; e.g. '[', ',', ',' gives rank 3.
        for (var j = name.Length - 2; j >= 0; j -= 1) {

          var ch = name[j];
          switch (ch) {
            case ',': {
                rank += 1;
                break;
              }
            case '[': {
                openIndex = j;
                // Setting j to -1 ends the for loop, because break here only leaves the switch.
                j = -1;
                break;
              }
            default: {
                throw new InvalidOperationException(ResourceStrings.GetString(-1934656586));
              }
          }
        }

        if (openIndex < 0) {
          throw new InvalidOperationException(ResourceStrings.GetString(-1934656608));
        }

        name = name.Substring(0, openIndex);
        result.Push(new PageSpan { Start = 1, End = rank });
      } else {
        break;
      }
    }

    return result;
  }

  public static Type ApplyTypeModifiers(Type type, ModifierStack<PageSpan> modifiers)
  {
    var result = type;

    while (modifiers.Count > 0) {
      var modifier = modifiers.Pop();
      // Records with any other Start value are popped and skipped.
      switch (modifier.Start) {
        case 1: {
            // Rank 1 uses MakeArrayType() to get an ordinary vector type, since MakeArrayType(1)
            // would give a multidimensional rank-1 array type.
            if (modifier.End == 1) {
              result = result.MakeArrayType();
            } else {
              result = result.MakeArrayType(modifier.End);
            }
            break;
          }
        case 2: {
            result = result.MakeByRefType();
            break;
          }
        case 0: {
            result = result.MakePointerType();
            break;
          }
      }
    }

    return result;
  }
}
