/*
 * Searches the assembly of T by reflection for exactly one non-public struct that has a non-public
 * constructor taking as many long parameters as GetExpectedDefaults returns, with default values
 * equal to those numbers. It stores a default instance of that struct in createdInstance. Records
 * are then passed to that instance's Equals as an object array of target, flag and data. Text and
 * BuildSource input is first turned into bytes by UTF-8 encoding and a byte-wise XOR.
 * ResolveInstance has to run before any Process method, because those dereference createdInstance.
 */
using System;
using System.Collections.Generic;
using System.Reflection;
using System.Text;

internal class InstanceCreatorBase<TInstance> : SingletonHolder<TInstance> where TInstance : class, new()
{
    protected object createdInstance;

    public InstanceCreatorBase()
    {
    }

    private Type[] CreateParameterTypes(int count)
    {
        Type[] array = new Type[count];
        for (int i = 0; i < count; i++)
        {
            array[i] = typeof(long);
        }
        return array;
    }

    protected virtual long[] GetExpectedDefaults()
    {
        return new long[0];
    }

    protected virtual void ResolveInstance<T>() where T : class
    {
        int i;
        long[] expectedDefaults = GetExpectedDefaults();
        Type[] parameterTypes = CreateParameterTypes(expectedDefaults.Length);
        IEnumerable<Type> types;
        try
        {
            types = GetAssemblyTypes(typeof(T));
        }
        catch (ReflectionTypeLoadException ex)
        {
            types = ex.Types;
        }
        foreach (Type type in types)
        {
            if (type == null || !type.IsValueType || type.IsEnum || type.IsPublic)
            {
                continue;
            }
            ConstructorInfo constructor = type.GetConstructor(BindingFlags.Instance | BindingFlags.NonPublic, null, parameterTypes, null);
            if (constructor == null)
            {
                continue;
            }
            ParameterInfo[] parameters = constructor.GetParameters();
            bool matches = parameters.Length == parameterTypes.Length;
            if (matches)
            {
                for (i = 0; i < parameterTypes.Length; i++)
                {
                    if (!object.Equals(parameters[i].RawDefaultValue, expectedDefaults[i]))
                    {
                        matches = false;
                    }
                }
            }
            if (matches)
            {
                if (createdInstance != null)
                {
                    // A second matching type throws, so exactly one struct may match; none at all
                    // throws after the loop.
                    throw new InvalidOperationException();
                }
                // Reading element 0 of a one-element array gives a boxed default value of the
                // struct without running any of its constructors.
                createdInstance = Array.CreateInstance(type, 1).GetValue(0);
            }
        }
        if (createdInstance == null)
        {
            throw new InvalidOperationException();
        }
    }

    internal virtual void ProcessRecord<T>(T target, bool flag, byte[] data) where T : class
    {
        object[] value = new object[3] { target, flag, data };
        // The result of Equals is ignored; only the call itself matters here.
        createdInstance.Equals(value);
    }

    internal void ProcessText<T>(T target, bool flag, string text) where T : class
    {
        byte[] data = EncodeText(text);
        ProcessRecord<T>(target, flag, data);
    }

    internal void ProcessReference<T>(T target, bool flag, BuildSource source) where T : class
    {
        byte[] data = GetReferenceBytes(source);
        ProcessRecord<T>(target, flag, data);
    }

    internal byte[] GetReferenceBytes(BuildSource source)
    {
        return EncodeText(source.GetText());
    }

    internal virtual byte[] EncodeText(string text)
    {
        return XorEncode(75, text);
    }

    internal static byte[] EncodeReference(int key, BuildSource source)
    {
        return XorEncode(key, source.GetText());
    }

    /// <summary>
    /// Only the low 8 bits of key take effect because of the byte cast. With key 75 (0x4B), the
    /// character 'A' (0x41) becomes 0x0A, and applying the same key again restores the original
    /// bytes.
    /// </summary>
    internal static byte[] XorEncode(int key, string text)
    {
        byte[] bytes = Encoding.UTF8.GetBytes(text);
        for (int i = 0; i < bytes.Length; i++)
        {
            bytes[i] = (byte)(bytes[i] ^ key);
        }
        return bytes;
    }

    protected IEnumerable<Type> GetAssemblyTypes(Type type)
    {
        return type.Assembly.GetTypes();
    }
}
