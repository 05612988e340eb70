/*
 * Abstract base for writing struct-typed values alone, with one tag pair, or with an array of
 * pairs.
 */
using System.Collections.Generic;
using System.ComponentModel.Design.Serialization;
using System.ComponentModel.Design;
using System.Collections.Concurrent;
using System.Reflection.Emit;
using System.Dynamic;
using System.Security.Cryptography;
using System.Drawing.Imaging;
using System.Linq.Expressions;
/// <summary>
/// T is restricted to value types, so a written T is never null.
/// </summary>
internal abstract class MetricWriter<T> : StringProviderBase where T : struct
{
public abstract void Write(T value);
public abstract void WriteWithPair(T value, KeyValuePair<string,object> tag);
public abstract void WriteWithPairs(T value, KeyValuePair<string,object>[] tags);
}
