/*
 * Exposes resource, settings and name-checking operations whose work happens in invoked code. Each
 * method boxes its arguments into an object array, with the instance first for instance methods.
 * It passes that array, the stream from ResourceLoader7.GetCodeStream and a fixed string to an
 * invoker from ResourceLoader7.CreateInvoker. Methods with a result cast what InvokeWithResult
 * returns to the declared type. The static constructor makes one such call before any member is
 * used, and the instance constructor fills initialized, settings and entries through
 * InitializeState.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using System.Xml;

internal sealed class ResourceLoader8
{
    /// <summary>
    /// Immutable pair of strings; both fields are fixed by the constructor.
    /// </summary>
    internal struct StringPair
    {
        internal readonly string Key;

        internal readonly string Value;

        internal StringPair(string key, string value)
        {
            Key = key;
            Value = value;
        }
    }

    /// <summary>
    /// Set only through InitializeState when the instance is created, together with settings and
    /// entries.
    /// </summary>
    private bool initialized;

    internal static bool enabled;

    /// <summary>
    /// Static and readonly, so after type initialization the reference cannot be reassigned by C#
    /// code, though the dictionary's contents can still change.
    /// </summary>
    internal static readonly Dictionary<string, LicenseRequestKind> requestKinds;

    internal string[] names;

    internal string path;

    internal DateTime startTime;

    internal DateTime endTime;

    internal SettingsData settings;

    internal List<LicenseRequestKind> entries;

    /// <summary>
    /// Shared loader instance, replaced by SetCurrent and returned as-is by GetCurrent.
    /// </summary>
    private static ResourceLoader8 current;

    internal static ItemSet4<string> cachedStringsA;

    internal static ItemSet4<string> cachedStringsB;

    internal static readonly StringPair[] pairs;

    public ResourceLoader8()
    {
        InitializeState(ref initialized, ref settings, ref entries);
    }

    /// <summary>
    /// Runs before the first use of any static or instance member. It passes no arguments, so any
    /// effect comes from the invoked code alone.
    /// </summary>
    static ResourceLoader8()
    {
        ArgumentInvoker invoker = ResourceLoader7.CreateInvoker();
        Stream stream = ResourceLoader7.GetCodeStream();
        string text = "!GH4`Ci+&1";
        invoker.Invoke(stream, text, null);
    }

    /// <summary>
    /// The boxed flag is a copy, so nothing the invoked code does to array[3] reaches the caller.
    /// </summary>
    internal void LoadFromAssembly(string name, Assembly assembly, bool flag)
    {
        object[] array = new object[4];
        array[0] = this;
        array[1] = name;
        array[2] = assembly;
        array[3] = flag;
        ArgumentInvoker invoker = ResourceLoader7.CreateInvoker();
        Stream stream = ResourceLoader7.GetCodeStream();
        string text = "d:d91Ci+&0";
        invoker.Invoke(stream, text, array);
    }

    internal void LoadAssemblyResource(string name, Assembly assembly)
    {
        object[] array = new object[3];
        array[0] = this;
        array[1] = name;
        array[2] = assembly;
        ArgumentInvoker invoker = ResourceLoader7.CreateInvoker();
        Stream stream = ResourceLoader7.GetCodeStream();
        string text = "E+j!%Ci+&/";
        invoker.Invoke(stream, text, array);
    }

    internal static void Initialize()
    {
        ArgumentInvoker invoker = ResourceLoader7.CreateInvoker();
        Stream stream = ResourceLoader7.GetCodeStream();
        string text = "%qo]nCi+&0";
        invoker.Invoke(stream, text, null);
    }

    /// <summary>
    /// The returned object is cast to Stream: a null result passes through as null, and an object
    /// of another type throws InvalidCastException.
    /// </summary>
    private static Stream OpenResourceStream(string name, Assembly assembly)
    {
        object[] array = new object[2];
        array[0] = name;
        array[1] = assembly;
        return (Stream)ResourceLoader7.CreateInvoker().InvokeWithResult(ResourceLoader7.GetCodeStream(), "4(rAECi+(:", array);
    }

    internal void LoadFromStream(Stream input)
    {
        object[] array = new object[2];
        array[0] = this;
        array[1] = input;
        ArgumentInvoker invoker = ResourceLoader7.CreateInvoker();
        Stream stream = ResourceLoader7.GetCodeStream();
        string text = "(2.GuCi+'l";
        invoker.Invoke(stream, text, array);
    }

    /// <summary>
    /// Static, so the argument array is null rather than empty; the result is cast straight to
    /// SettingsData.
    /// </summary>
    internal static SettingsData LoadSettings()
    {
        return (SettingsData)ResourceLoader7.CreateInvoker().InvokeWithResult(ResourceLoader7.GetCodeStream(), "TkeCYCi+'(", null);
    }

    internal static SettingsData LoadDefaultSettings()
    {
        return (SettingsData)ResourceLoader7.CreateInvoker().InvokeWithResult(ResourceLoader7.GetCodeStream(), "\"`%jgCi+'&", null);
    }

    internal static SettingsData LoadSettingsFor(LicenseRequestKind kind)
    {
        object[] array = new object[1];
        array[0] = kind;
        return (SettingsData)ResourceLoader7.CreateInvoker().InvokeWithResult(ResourceLoader7.GetCodeStream(), "6YgFPCi+'$", array);
    }

    /// <summary>
    /// Unboxing to bool throws if the invoked code returns null or a non-bool value, so callers get
    /// an exception rather than false.
    /// </summary>
    internal bool ReadFlag(Stream input)
    {
        object[] array = new object[2];
        array[0] = this;
        array[1] = input;
        return (bool)ResourceLoader7.CreateInvoker().InvokeWithResult(ResourceLoader7.GetCodeStream(), "9P\\BYCi+'\"", array);
    }

    internal static string ResolveString(string value)
    {
        object[] array = new object[1];
        array[0] = value;
        return (string)ResourceLoader7.CreateInvoker().InvokeWithResult(ResourceLoader7.GetCodeStream(), "=)2PdCi+&c", array);
    }

    /// <summary>
    /// Both strings are passed unchanged; whether they match is decided entirely by the invoked
    /// code.
    /// </summary>
    internal static bool NamesMatch(string first, string second)
    {
        object[] array = new object[2];
        array[0] = first;
        array[1] = second;
        return (bool)ResourceLoader7.CreateInvoker().InvokeWithResult(ResourceLoader7.GetCodeStream(), "7r)jTCi+&b", array);
    }

    /// <summary>
    /// Works like NamesMatch, with a ResourceSpec added as a third argument.
    /// </summary>
    internal static bool NamesMatchWith(string first, string second, ResourceSpec spec)
    {
        object[] array = new object[3];
        array[0] = first;
        array[1] = second;
        array[2] = spec;
        return (bool)ResourceLoader7.CreateInvoker().InvokeWithResult(ResourceLoader7.GetCodeStream(), "Chmd$Ci+&T", array);
    }

    /// <summary>
    /// Arrays are reference types, so the invoked code receives the caller's byte arrays
    /// themselves, not copies.
    /// </summary>
    internal static bool HashesMatch(byte[] first, byte[] second, string name)
    {
        object[] array = new object[3];
        array[0] = first;
        array[1] = second;
        array[2] = name;
        return (bool)ResourceLoader7.CreateInvoker().InvokeWithResult(ResourceLoader7.GetCodeStream(), "$YsKmCi+&g", array);
    }

    private static Stream OpenStream(string name, Assembly assembly, bool flag)
    {
        object[] array = new object[3];
        array[0] = name;
        array[1] = assembly;
        array[2] = flag;
        return (Stream)ResourceLoader7.CreateInvoker().InvokeWithResult(ResourceLoader7.GetCodeStream(), "Chmd$Ci+&;", array);
    }

    private static string ResolveResourceName(string name, Assembly assembly)
    {
        object[] array = new object[2];
        array[0] = name;
        array[1] = assembly;
        return (string)ResourceLoader7.CreateInvoker().InvokeWithResult(ResourceLoader7.GetCodeStream(), "6YgFPCi+&6", array);
    }

    private static string GetAssemblyName(Assembly assembly)
    {
        object[] array = new object[1];
        array[0] = assembly;
        return (string)ResourceLoader7.CreateInvoker().InvokeWithResult(ResourceLoader7.GetCodeStream(), "]PD7tCi+&6", array);
    }

    private static Stream GetManifestStream(Assembly assembly, string name)
    {
        object[] array = new object[2];
        array[0] = assembly;
        array[1] = name;
        return (Stream)ResourceLoader7.CreateInvoker().InvokeWithResult(ResourceLoader7.GetCodeStream(), ":hsf]Ci+&5", array);
    }

    private static Stream OpenNamedStream(string name)
    {
        object[] array = new object[1];
        array[0] = name;
        return (Stream)ResourceLoader7.CreateInvoker().InvokeWithResult(ResourceLoader7.GetCodeStream(), ".;N[6Ci+&4", array);
    }

    /// <summary>
    /// Returns the invoked code's ItemSet4 of strings, the same type as cachedStringsA and
    /// cachedStringsB.
    /// </summary>
    internal static ItemSet4<string> CreateStringList(string value, ResourceSpec spec)
    {
        object[] array = new object[2];
        array[0] = value;
        array[1] = spec;
        return (ItemSet4<string>)ResourceLoader7.CreateInvoker().InvokeWithResult(ResourceLoader7.GetCodeStream(), "_eX\"&Ci+&S", array);
    }

    private static XmlNodeList SelectNodes(string value)
    {
        object[] array = new object[1];
        array[0] = value;
        return (XmlNodeList)ResourceLoader7.CreateInvoker().InvokeWithResult(ResourceLoader7.GetCodeStream(), "0l(N>Ci+%u", array);
    }

    internal static ResourceSpec LoadSpec(string value)
    {
        object[] array = new object[1];
        array[0] = value;
        return (ResourceSpec)ResourceLoader7.CreateInvoker().InvokeWithResult(ResourceLoader7.GetCodeStream(), ":2=T[Ci+%t", array);
    }

    private static bool IsKnownName(string value)
    {
        object[] array = new object[1];
        array[0] = value;
        return (bool)ResourceLoader7.CreateInvoker().InvokeWithResult(ResourceLoader7.GetCodeStream(), "gM:P>Ci+%o", array);
    }

    private static bool IsValidName(string value)
    {
        object[] array = new object[1];
        array[0] = value;
        return (bool)ResourceLoader7.CreateInvoker().InvokeWithResult(ResourceLoader7.GetCodeStream(), "QYU>OCi+%m", array);
    }

    private static ResourceLoader8 GetCurrent()
    {
        return current;
    }

    /// <summary>
    /// Replaces the shared loader; passing null clears it.
    /// </summary>
    internal static void SetCurrent(ResourceLoader8 loader)
    {
        current = loader;
    }

    /// <summary>
    /// Ref parameters cannot be stored in an object array, so their current values are boxed into
    /// it and read back into the caller's variables in the finally block. The finally block runs
    /// even when the invoked code throws, so values already stored in the array still reach the
    /// fields before the exception propagates. The casts there throw if a slot holds an
    /// incompatible object.
    /// </summary>
    private static void InitializeState(ref bool flag, ref SettingsData data, ref List<LicenseRequestKind> kinds)
    {
        object[] array = new object[3];
        array[0] = flag;
        array[1] = data;
        array[2] = kinds;
        ArgumentInvoker invoker = ResourceLoader7.CreateInvoker();
        Stream stream = ResourceLoader7.GetCodeStream();
        try
        {
            invoker.Invoke(stream, "aCo=(Ci+&2", array);
        }
        finally
        {
            flag = (bool)array[0];
            data = (SettingsData)array[1];
            kinds = (List<LicenseRequestKind>)array[2];
        }
    }
}
