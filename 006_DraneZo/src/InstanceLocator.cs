using System.Runtime.CompilerServices;

/// <summary>
/// Finds, once per process, a single non-public value type marked by four long parameter defaults,
/// and forwards calls to it.
/// </summary>
internal sealed class InstanceLocator
{
    private static readonly object instance;

    static InstanceLocator()
    {
        System.Type[] array;
        try
        {
            array = typeof(Aspose.OCR.AsposeOcr).Assembly.GetTypes();
        }
        catch (System.Reflection.ReflectionTypeLoadException ex)
        {
            // A partial type load still yields the types that loaded; the unloaded ones come back
            // as null entries and are skipped.
            array = ex.Types;
        }

        System.Type[] typesToMatch = new System.Type[4]
        {
            typeof(long),
            typeof(long),
            typeof(long),
            typeof(long)
        };
        long num = 5746655508799702593L;
        long num2 = 6885395062120374382L;
        long num3 = 8585769315898707642L;
        long num4 = 1419550427655293866L;
        System.Type[] array2 = array;
        foreach (System.Type type in array2)
        {
            // Only non-public, non-enum structs are candidates.
            if (type == null || !type.IsValueType || type.IsEnum || type.IsPublic)
            {
                continue;
            }

            System.Reflection.ConstructorInfo constructor = type.GetConstructor(System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic, null, typesToMatch, null);
            if (constructor == null)
            {
                continue;
            }

            System.Reflection.ParameterInfo[] parameters = constructor.GetParameters();
            // The type is identified by the default values of its constructor parameters, not by
            // its name.
            if (parameters.Length == typesToMatch.Length && object.Equals(parameters[0].RawDefaultValue, num) && object.Equals(parameters[1].RawDefaultValue, num2) && object.Equals(parameters[2].RawDefaultValue, num3) && object.Equals(parameters[3].RawDefaultValue, num4))
            {
                // A second match is treated as an error so that dispatch never depends on
                // enumeration order.
                if (instance != null)
                {
                    throw new System.InvalidOperationException();
                }

                // A one-element array supplies a default-initialised boxed instance without
                // running any constructor.
                instance = System.Array.CreateInstance(type, 1).GetValue(0);
            }
        }

        // Failing here makes the type initializer throw, and every later use of the class rethrows
        // TypeInitializationException.
        if (instance == null)
        {
            throw new System.InvalidOperationException();
        }
    }

    internal static void Dispatch(object obj, bool flag, string name)
    {
        byte[] bytes = System.Text.Encoding.UTF8.GetBytes(name);
        for (int i = 0; i < bytes.Length; i++)
        {
            // The cast keeps only the low eight bits, so each byte is effectively XORed with 0xA1.
            bytes[i] = (byte)(bytes[i] ^ 0x1A1);
        }

        // Equals is used as a call channel: the argument array, not the boolean result, is what
        // matters.
        instance.Equals(new object[] { obj, flag, bytes });
    }
}
