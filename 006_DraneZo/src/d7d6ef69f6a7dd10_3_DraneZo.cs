/*
 * Node7 carries either a value or an ExportException, and HasValue and HasHandle report which one
 * was supplied. ScopeFactory8 creates a disposable scope by invoking a delegate taken from a type
 * registry.
 */
using System;
using System.IO.Compression;
using Microsoft.Win32.SafeHandles;
using System.Xml.Serialization;
using System.Web;
using System.Text.Json;
using System.Net.Http.Json;
using System.Collections.Concurrent;
using System.Text.Json.Serialization;

#region Node7
internal class Node7<T>
    where T : class
{
    private readonly ExportException exception;
    private T value;

    /// <summary>
    /// This constructor leaves exception null and the other leaves value null, so passing null to
    /// either makes both checks false.
    /// </summary>
    public Node7(T value)
    {
        SetValue(value);
    }

    public Node7(ExportException value)
    {
        exception = value;
    }

    internal T GetValue()
    {
        return value;
    }

    private void SetValue(T value)
    {
        this.value = value;
    }

    internal bool HasValue()
    {
        return GetValue() != null;
    }

    internal bool HasHandle()
    {
        return exception != null;
    }
}
#endregion

#region ScopeFactory8
internal static class ScopeFactory8
{
    public static IDisposable CreateScope(object container, object node, string message)
    {
        // Fetches the delegate registered in TypeRegistry7 under the short type argument, calls it
        // with the three arguments, and returns the scope it produces.
        return TypeRegistry7<Func<object, object, string, IDisposable>>.Get<short>().Invoke(container, node, message);
    }
}
#endregion
