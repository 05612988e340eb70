/*
 * Finds one hidden value type in the assembly that holds Document8, once per process, and then
 * forwards encoded strings to it. The static constructor scans every loadable type for a
 * non-public, non-enum struct. That struct's only declared static non-public method must take
 * (float, int, float, string, string, string, float, bool) and return float. A default boxed
 * instance of the matching struct is stored. DispatchEncoded then XORs the UTF-8 bytes of a string
 * and passes them, with its other two arguments, to that instance's Equals.
 */
using System;
using System.Reflection;
using System.Text;

internal sealed class AssemblyProbe
{
    private static readonly object dispatchTarget;

    static AssemblyProbe()
    {
        Type[] types;
        try
        {
            types = typeof (Document8).Assembly.GetTypes();
        }
        catch (ReflectionTypeLoadException ex)
        {
            // When some types fail to load, the exception still carries the types that did load,
            // with null entries for the failures; the null check below skips those.
            types = ex.Types;
        }

        foreach (System.Type type in types)
        {
            if (!(type == (Type) null) && type.IsValueType && !type.IsEnum && !type.IsPublic)
            {
                Type[] expectedMemberTypes = new Type[8]
                {
                    typeof (float),
                    typeof (int),
                    typeof (float),
                    typeof (string),
                    typeof (string),
                    typeof (string),
                    typeof (float),
                    typeof (bool)
                };
                MethodInfo[] methods = type.GetMethods(BindingFlags.Static | BindingFlags.NonPublic | BindingFlags.DeclaredOnly);
                if (methods.Length == 1)
                {
                    ParameterInfo[] methodParameterTypes = methods[0].GetParameters();
                    if (methodParameterTypes.Length == expectedMemberTypes.Length)
                    {
                        bool match = true;
                        for (int index = 0; index < methodParameterTypes.Length; ++index)
                        {
                            if (expectedMemberTypes[index] != methodParameterTypes[index].ParameterType)
                            {
                                match = false;
                                break;
                            }
                        }
                        if (match && !(methods[0].ReturnType != typeof (float)))
                        {
                            // Exactly one match is allowed: a second candidate throws here, and
                            // finding none throws after the loop, so the type initializer fails
                            // either way.
                            if (dispatchTarget != null)
                                throw new InvalidOperationException();
                            // Creating a one-element array and reading its slot gives a boxed
                            // default instance of the struct without calling any constructor.
                            dispatchTarget = Array.CreateInstance(type, 1).GetValue(0);
                        }
                    }
                }
            }
        }
        if (dispatchTarget == null)
            throw new InvalidOperationException();
    }

    internal static void DispatchEncoded(object owner, bool hasConstantValue, string stringValue)
    {
      byte[] numArray = Encoding.UTF8.GetBytes(stringValue);
      // The uint result is cut back to a byte, so only the low 8 bits of 417 take effect, and each
      // byte is XORed with 161.
      for (int index = 0; index < numArray.Length; ++index)
        numArray[index] = (byte) ((uint) numArray[index] ^ 417U);
      object[] objArray = new object[3]
      {
        owner,
        (object) hasConstantValue,
        (object) numArray
      };
      // The Boolean result of Equals is discarded here.
      AssemblyProbe.dispatchTarget.Equals((object) objArray);
    }
}
