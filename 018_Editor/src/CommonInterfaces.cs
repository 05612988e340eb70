/*
 * Declares small contracts shared across the editor: block transforms, state snapshots,
 * serialization to strings or writers, logging, optional values and lists, navigation, image
 * conversion and rendering, localization, byte reading, key-value storage, lookup and style
 * creation. Every serialization call takes an ISerializationOptions, which is also cloneable.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;

internal interface IBlockTransform
{
    int InputSize();

    int OutputSize();

    int TransformBlock(byte[] input, int inputOffset, int inputCount, byte[] output, int outputOffset);
}

internal interface IStateProvider
{
    IStateSnapshot CurrentState();
}

internal interface IStateSnapshot
{
    bool IsValid();

    object GetValue();

    void Reset();
}

internal interface IRefreshable
{
    void Refresh();
}

internal interface IStringSerializable
{
    string Serialize(ISerializationOptions options);

    void SerializeTo(ISerializationOptions options, TextWriter writer);
}

internal interface IDescriptor : CssItem, Element2, IStringSerializable, IEquatable<CssItem>
{
    string GetDisplayName();
}

internal interface IVisitable : CssItem, Element2, IStringSerializable, IEquatable<CssItem>
{
    void SetNext(CompositeNode next);
}

internal interface ILogSink
{
    void Log(string message);

    void Warn(string message);

    void LogException(string message, Exception exception);
}

internal interface IDefaultValue : IEquatable<IDefaultValue>
{
    string SerializeDefault();

    bool IsDefault { get; }
}

internal interface IOptionalValue : IStringSerializable, IEquatable<IOptionalValue>
{
    bool IsDefault { get; }

    bool IsSerializable();
}

/// <summary>
/// IOptionList is both a list of optional values and serializable, so it carries the IList members,
/// including Contains, alongside IsEmpty and Contains2.
/// </summary>
internal interface IOptionList : IStringSerializable, IList<IOptionalValue>
{
    bool IsEmpty();

    bool Contains2(IOptionalValue value);
}

internal interface INavigable
{
    INavigable Next();

    INavigable Previous();

    INavigable Parent();
}

internal interface IConverter
{
    ImageMatchResult Convert(ImageResource image);
}

/// <summary>
/// SerializeDefault and IsDefault are redeclared with new, hiding the IDefaultValue members. An
/// implementer that wants different results for the two interfaces must implement one set
/// explicitly; otherwise one public member satisfies both.
/// </summary>
internal interface IOptionalSetting : IDefaultValue
{
    bool MatchesDefault(IOptionalSetting other);

    new string SerializeDefault();

    new bool IsDefault { get; }
}

internal interface IApplicable
{
    bool IsApplicableTo(NodeWrapper node);
}

internal interface IRenderer
{
    ImageMatchResult Render(ContentHolder content);
}

internal interface ILocalizer
{
    string Localize(string key);

    string LocalizeFor(string key, CultureInfo culture);
}

/// <summary>
/// Both read methods return void, so the byte comes back only through the out or ref parameter;
/// implementers must also provide Dispose.
/// </summary>
internal interface IByteReader : IDisposable
{
    void TryReadByte(int position, out byte value);

    void ReadByteInto(int position, ref byte value);
}

internal interface IKeyValueStore
{
    void Set(string key, object value);

    /// <summary>
    /// The caller picks the entry type at the call site, and the entry comes back through the out
    /// parameter next to the bool result.
    /// </summary>
    bool TryGet<TEntry>(string key, out TEntry entry);

    IEnumerable<string> KeysOf(string prefix);
}

internal interface IBindable
{
    void BindTo(HtmlCssDocument document);
}

internal interface ILookup
{
    FileSourceBase Find(string name);
}

internal interface INamedValue : IStringSerializable, IEquatable<INamedValue>
{
    string GetKey();

    string GetValue();
}

internal interface ISerializationOptions : ICloneable
{
    bool IsPrettyPrint();

    bool IsMinified();
}

internal interface IStyleFactory
{
    DetectedFormat CreateStyle(ReadOnlyMemoryStream stream);
}
