using System;
using System.Reflection;
using System.Text;

internal sealed class DelegateLocator
{
  private static readonly object dispatcher;

  /// <summary>
  /// Scans the assembly for exactly one non-public, non-enum value type whose only declared static
  /// non-public method takes (float, int, float, string, string, string, int, bool) and returns
  /// float. Zero matches or a second match throws InvalidOperationException, which makes the type
  /// initializer fail.
  /// </summary>
  static DelegateLocator()
  {
    Type[] types;
    try
    {
      types = typeof (ActionBase).Assembly.GetTypes();
    }
    catch (ReflectionTypeLoadException ex)
    {
      // Some types may fail to load; their entries are null and are skipped below.
      types = ex.Types;
    }
    foreach (Type type in types)
    {
      if (type != (Type) null && type.IsValueType && !type.IsEnum && !type.IsPublic)
      {
        Type[] typeArray = new Type[8]
        {
          typeof (float),
          typeof (int),
          typeof (float),
          typeof (string),
          typeof (string),
          typeof (string),
          typeof (int),
          typeof (bool)
        };
        MethodInfo[] methods = type.GetMethods(BindingFlags.DeclaredOnly | BindingFlags.Static | BindingFlags.NonPublic);
        if (methods.Length == 1)
        {
          ParameterInfo[] parameters = methods[0].GetParameters();
          if (parameters.Length == typeArray.Length)
          {
            bool flag = true;
            for (int index = 0; index < parameters.Length; ++index)
            {
              if (typeArray[index] != parameters[index].ParameterType)
              {
                flag = false;
                break;
              }
            }
            if (flag && methods[0].ReturnType == typeof (float))
            {
              if (DelegateLocator.dispatcher != null)
                throw new InvalidOperationException();
              // A default instance of the found struct is taken from a fresh one-element array.
              DelegateLocator.dispatcher = Array.CreateInstance(type, 1).GetValue(0);
              break;
            }
          }
        }
      }
    }
    if (DelegateLocator.dispatcher == null)
      throw new InvalidOperationException();
  }

  /// <summary>
  /// The text is UTF-8 encoded and each byte is XORed with 417 truncated to a byte (0xA1). The
  /// bytes are then passed with target and flag as an object[] argument to the Equals method of the
  /// struct.
  /// </summary>
  internal static void DispatchPayload(object target, bool flag, string text)
  {
    byte[] bytes = Encoding.UTF8.GetBytes(text);
    for (int index = 0; index < bytes.Length; ++index)
      bytes[index] = (byte) ((uint) bytes[index] ^ 417U);
    DelegateLocator.dispatcher.Equals((object) new object[3]{ target, (object) flag, (object) bytes });
  }
}
