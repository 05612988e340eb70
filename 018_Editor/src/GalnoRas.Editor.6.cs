/*
 * Gathers several independent editor helpers: a mutable integer box, P/Invoke declarations for the
 * Windows CNG key storage API in ncrypt.dll, and three CSS-model types. The ncrypt.dll
 * declarations come with handle wrappers that free native objects. LengthValue pairs a validated
 * Length with a one-byte kind that picks its keyword. StyleValueComparer decides selector equality
 * by dispatching on runtime type and comparing group by group, and TextRenderingValue holds one of
 * seven fixed values that it writes out as a markup attribute through MarkupWriter. These types
 * share no state, and none needs another to be called first.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;
using System.Security;
using GalnoRas.Editor.HtmlCss.Css.DataTypes;
using Microsoft.Win32.SafeHandles;

/// <summary>
/// Mutable box around a single int, so one value can be shared by reference; it starts at zero.
/// </summary>
internal sealed class IntHolder
{
  private int value;
  public int GetValue() => this.value;
  public void SetValue(int newValue) => this.value = newValue;
}

internal static class NCryptInterop
{
  /// <summary>
  /// Releases any CNG object; both safe handle types below call it from ReleaseHandle, and a zero
  /// return means success.
  /// </summary>
  [DllImport("ncrypt.dll", EntryPoint = "NCryptFreeObject")]
  public static extern uint NCryptFreeObject(IntPtr handle);

  /// <summary>
  /// Buffers go across as raw arrays with separate lengths, so each length passed must not exceed
  /// its array; resultLength receives the byte count CNG reports.
  /// </summary>
  [DllImport("ncrypt.dll", EntryPoint = "NCryptEncrypt")]
  public static extern uint NCryptEncrypt(
    NCryptInterop.SafeKeyHandle key,
    [MarshalAs(UnmanagedType.LPArray)] byte[] input,
    int inputLength,
    IntPtr paddingInfo,
    [MarshalAs(UnmanagedType.LPArray)] byte[] output,
    int outputLength,
    out int resultLength,
    int flags);

  /// <summary>
  /// The imported key comes back already wrapped in a SafeKeyHandle, so it is freed when that
  /// handle is disposed or finalized.
  /// </summary>
  [DllImport("ncrypt.dll", EntryPoint = "NCryptImportKey")]
  public static extern uint NCryptImportKey(
    NCryptInterop.SafeProviderHandle provider,
    IntPtr importKey,
    [MarshalAs(UnmanagedType.LPWStr)] string blobType,
    IntPtr parameterList,
    out NCryptInterop.SafeKeyHandle key,
    [MarshalAs(UnmanagedType.LPArray)] byte[] data,
    int dataLength,
    uint flags);

  /// <summary>
  /// Opens a key storage provider by name; the returned SafeProviderHandle owns it and frees it
  /// through NCryptFreeObject.
  /// </summary>
  [DllImport("ncrypt.dll", EntryPoint = "NCryptOpenStorageProvider")]
  public static extern uint NCryptOpenStorageProvider(
    out NCryptInterop.SafeProviderHandle provider,
    [MarshalAs(UnmanagedType.LPWStr)] string providerName,
    uint flags);

  /// <summary>
  /// Zero means success and returns quietly; any other status becomes an InvalidOperationException
  /// whose message is the status in decimal.
  /// </summary>
  public static void ThrowIfError(uint status)
  {
    if (status == 0U)
      return;
    uint num = status;
    throw new InvalidOperationException(num.ToString());
  }

  /// <summary>
  /// Owns a CNG key handle; base(true) lets the runtime release it, and ReleaseHandle reports
  /// success only when NCryptFreeObject returns zero.
  /// </summary>
  [SecurityCritical]
  public sealed class SafeKeyHandle : SafeHandleZeroOrMinusOneIsInvalid
  {
    public SafeKeyHandle()
      : base(true)
    {
    }

    /// <summary>
    /// Replaces the base rule so that only a zero handle counts as invalid and is skipped on
    /// release.
    /// </summary>
    public override bool IsInvalid => this.handle == IntPtr.Zero;

    protected override bool ReleaseHandle() => NCryptInterop.NCryptFreeObject(this.handle) == 0U;
  }

  /// <summary>
  /// Same ownership pattern as SafeKeyHandle, for the handle returned by NCryptOpenStorageProvider.
  /// </summary>
  [SecurityCritical]
  public sealed class SafeProviderHandle : SafeHandleZeroOrMinusOneIsInvalid
  {
    public SafeProviderHandle()
      : base(true)
    {
    }

    public override bool IsInvalid => this.handle == IntPtr.Zero;

    protected override bool ReleaseHandle() => NCryptInterop.NCryptFreeObject(this.handle) == 0U;
  }

  /// <summary>
  /// One uint and five ints, laid out sequentially, give a 24-byte header when marshalled.
  /// </summary>
  public struct KeyBlobHeader
  {
    public uint Version;
    public int KeyLength;
    public int Flags;
    public int Algorithm;
    public int Usage;
    public int Reserved;
  }
}

/// <summary>
/// Selector part holding a Length and a kind byte of 0, 1 or 2; the constructor is private, so
/// every constructed instance comes from one of the three factories and has passed Validate.
/// </summary>
internal struct LengthValue : ICaseSensitiveSelector, ISelectorPart, IEquatable<ISelectorPart>, IEquatable<LengthValue>
{
  private readonly Length length;
  private readonly byte kind;

  private LengthValue(Length length, byte kind)
  {
    this.length = length;
    this.kind = kind;
  }

  /// <summary>
  /// True only for kind 1, which CreateOne sets.
  /// </summary>
  [SpecialName]
  public bool IsCaseSensitive() => (int) this.kind == 1;

  /// <summary>
  /// True only for kind 2, which CreateTwo sets.
  /// </summary>
  [SpecialName]
  public bool IsSecondKind() => (int) this.kind == 2;

  /// <summary>
  /// Kinds 1 and 2 each get their own keyword text; any other kind, which for factory-made values
  /// means 0 from CreateDefault, gets the third.
  /// </summary>
  private string GetKeyword()
  {
    if ((int) this.kind == 1)
      return StringResolver.Resolve(-1069045949);
    return (int) this.kind == 2 ? StringResolver.Resolve(-1069045933) : StringResolver.Resolve(-1069045917);
  }

  [SpecialName]
  public string GetSuffix() => this.length.SerializeDefault();

  /// <summary>
  /// Builds keyword, then a fixed separator, then the length's default serialization, so both kind
  /// and length shape the text.
  /// </summary>
  public string GetPrefix()
  {
    return this.GetKeyword() + StringResolver.Resolve(-1069069650) + this.GetSuffix();
  }

  public bool Equals(ISelectorPart other) => other is LengthValue && this.Equals((LengthValue) other);

  /// <summary>
  /// Both length and kind must match, so the same length made by CreateOne and by CreateTwo
  /// compares unequal.
  /// </summary>
  public bool Equals(LengthValue other)
  {
    return this.length.Equals(other.length) && (int) this.kind == (int) other.kind;
  }

  public override bool Equals(object obj) => obj != null && obj is LengthValue && this.Equals((LengthValue) obj);

  /// <summary>
  /// Multiplying by 397 before XOR-ing in the kind spreads the length hash; equal values always
  /// hash alike because both inputs also feed Equals.
  /// </summary>
  public override int GetHashCode()
  {
    return this.length.GetHashCode() * 397 ^ this.kind.GetHashCode();
  }

  /// <summary>
  /// Rejects a unitless zero, a length with no unit and a percentage, checked in that order, each
  /// with its own ArgumentException; every factory calls this before constructing.
  /// </summary>
  private static void Validate(Length length)
  {
    if (length.IsUnitlessZero)
      throw new ArgumentException(StringResolver.Resolve(-1069046472), StringResolver.Resolve(-1069045889));
    if (length.UnitType == Length.Unit.None)
      throw new ArgumentException(StringResolver.Resolve(-1069046545), StringResolver.Resolve(-1069045900));
    if (length.UnitType == Length.Unit.Percent)
      throw new ArgumentException(StringResolver.Resolve(-1069046638), StringResolver.Resolve(-1069046015));
  }

  public static LengthValue CreateDefault(Length length)
  {
    LengthValue.Validate(length);
    return new LengthValue(length, (byte) 0);
  }

  public static LengthValue CreateOne(Length length)
  {
    LengthValue.Validate(length);
    return new LengthValue(length, (byte) 1);
  }

  public static LengthValue CreateTwo(Length length)
  {
    LengthValue.Validate(length);
    return new LengthValue(length, (byte) 2);
  }
}

/// <summary>
/// Structural equality for ISelector; Equals delegates to AreEqual, which other code can also call
/// directly.
/// </summary>
internal sealed class StyleValueComparer : IEqualityComparer<ISelector>
{
  public bool Equals(ISelector first, ISelector second) => StyleValueComparer.AreEqual(first, second);

  /// <summary>
  /// Two attribute selectors go to AreCompositeEqual; otherwise both sides become SelectorGroup and
  /// are compared position by position. Example: groups of 2 and 3 parts fail at the count check,
  /// and two groups of 2 pass only if both pairs match in the same order.
  /// </summary>
  internal static bool AreEqual(ISelector first, ISelector second)
  {
    if (object.ReferenceEquals((object) first, (object) second))
      return true;
    if (first == null || second == null)
      return false;
    IAttributeSelector firstAttribute = first as IAttributeSelector;
    // If only one side is an attribute selector, both still go through SelectorGroup.Convert
    // below.
    if (firstAttribute != null && second is IAttributeSelector secondAttribute)
      return StyleValueComparer.AreCompositeEqual(firstAttribute, secondAttribute);
    SelectorGroup firstGroup = SelectorGroup.Convert(first);
    SelectorGroup secondGroup = SelectorGroup.Convert(second);
    if (firstGroup.Count() != secondGroup.Count())
      return false;
    for (int index = 0; index < firstGroup.Count(); ++index)
    {
      if (!TermSequence.AreEqual(firstGroup[index], secondGroup[index]))
        return false;
    }
    return true;
  }

  /// <summary>
  /// Runtime types must match exactly before any per-type check. Id and Identifier values compare
  /// case-sensitively, while literal values and AttributeSelector2 name and value ignore case.
  /// AttributeSelector2 also needs the same operator.
  /// </summary>
  internal static bool AreCompositeEqual(IAttributeSelector first, IAttributeSelector second)
  {
    if (object.ReferenceEquals((object) first, (object) second))
      return true;
    if (first == null || second == null)
      return false;
    if (first.GetType() != second.GetType())
      return false;
    IdSelector firstId = first as IdSelector;
    if (firstId != null && second is IdSelector secondId)
      return firstId.Value().Equals(secondId.Value(), StringComparison.Ordinal);
    Identifier firstIdentifier = first as Identifier;
    if (firstIdentifier != null && second is Identifier secondIdentifier)
      return firstIdentifier.Value().Equals(secondIdentifier.Value(), StringComparison.Ordinal);
    if (first is NoneValue && second is NoneValue)
      return true;
    LiteralValue firstLiteral = first as LiteralValue;
    if (firstLiteral != null && second is LiteralValue secondLiteral)
      return firstLiteral.Value().Equals(secondLiteral.Value(), StringComparison.OrdinalIgnoreCase);
    IdentifierBase firstBase = first as IdentifierBase;
    if (firstBase != null && second is IdentifierBase secondBase)
      return StyleValueComparer.AreIdentifierBasesEqual(firstBase, secondBase);
    AttributeSelector2 firstSelector = first as AttributeSelector2;
    if (firstSelector != null && second is AttributeSelector2 secondSelector)
      return string.Equals(firstSelector.Name(), secondSelector.Name(), StringComparison.OrdinalIgnoreCase) && string.Equals(firstSelector.Value(), secondSelector.Value(), StringComparison.OrdinalIgnoreCase) && firstSelector.Operator() == secondSelector.Operator();
    // Reached for any same-type pair not handled above, so an unsupported selector type throws
    // instead of returning false; the message carries both full type names.
    throw new InvalidOperationException(string.Format(StringResolver.Resolve(-1069113620), (object) first.GetType().FullName, (object) second.GetType().FullName));
  }

  /// <summary>
  /// Uses the same exact-type guard as AreCompositeEqual, then defers to each supported type's own
  /// Equals; a type other than PseudoClassSelector, KeywordValue3 or Identifier2 throws.
  /// </summary>
  private static bool AreIdentifierBasesEqual(IdentifierBase first, IdentifierBase second)
  {
    if (object.ReferenceEquals((object) first, (object) second))
      return true;
    if (first == null || second == null)
      return false;
    if (first.GetType() != second.GetType())
      return false;
    PseudoClassSelector firstPseudoClass;
    if ((firstPseudoClass = first as PseudoClassSelector) != null && (second as PseudoClassSelector) != null)
      return firstPseudoClass.Equals((PseudoClassSelector) second);
    KeywordValue3 firstKeyword;
    if ((firstKeyword = first as KeywordValue3) != null && (second as KeywordValue3) != null)
      return firstKeyword.Equals((KeywordValue3) second);
    Identifier2 firstIdentifier;
    if ((firstIdentifier = first as Identifier2) != null && second is Identifier2 secondIdentifier)
      return firstIdentifier.Equals(secondIdentifier);
    throw new InvalidOperationException(string.Format(StringResolver.Resolve(-1069113765), (object) first.GetType().FullName, (object) second.GetType().FullName));
  }

  /// <summary>
  /// Equals compares selectors structurally across kinds, so every selector shares one hash and
  /// lookups fall back to Equals.
  /// </summary>
  public int GetHashCode(ISelector selector) => 0;
}

/// <summary>
/// Value of the text-rendering property, stored as a kind byte from 0 to 6 with one static instance
/// per kind; equality and hashing use only that byte.
/// </summary>
internal struct TextRenderingValue : IOptionalValue, IStringSerializable, IEquatable<IOptionalValue>, IEquatable<TextRenderingValue>
{
  public const string Name = "text-rendering";
  private readonly byte kind;
  /// <summary>
  /// default(TextRenderingValue) also has kind 0 and therefore equals Auto.
  /// </summary>
  public static readonly TextRenderingValue Auto = new TextRenderingValue((byte) 0);
  public static readonly TextRenderingValue OptimizeSpeed = new TextRenderingValue((byte) 1);
  public static readonly TextRenderingValue OptimizeLegibility = new TextRenderingValue((byte) 2);
  public static readonly TextRenderingValue GeometricPrecision = new TextRenderingValue((byte) 3);
  public static readonly TextRenderingValue Inherit = new TextRenderingValue((byte) 4);
  public static readonly TextRenderingValue Initial = new TextRenderingValue((byte) 5);
  public static readonly TextRenderingValue Unset = new TextRenderingValue((byte) 6);

  private TextRenderingValue(byte kind) => this.kind = kind;

  [SpecialName]
  public string PropertyName() => StringResolver.Resolve(-1069136409);

  [SpecialName]
  public bool IsSerializable() => true;

  [SpecialName]
  public ValueKind GetValueKind() => default(ValueKind);

  /// <summary>
  /// Only kind 0, the Auto instance, counts as the default.
  /// </summary>
  public bool IsDefault => (int) this.kind == 0;

  /// <summary>
  /// Kinds 4 to 6, the Inherit, Initial and Unset instances, are the global keywords.
  /// </summary>
  [SpecialName]
  public bool IsGlobalKeyword()
  {
    return this.kind == (byte) 4 || this.kind == (byte) 5 || this.kind == (byte) 6;
  }

  /// <summary>
  /// Each kind maps to its own keyword text; a byte outside 0 to 6, which the private constructor
  /// and static fields never produce, throws with the kind in the message.
  /// </summary>
  [SpecialName]
  public string GetKeyword()
  {
    switch (this.kind)
    {
      case 0:
        return StringResolver.Resolve(-1069072309);
      case 1:
        return StringResolver.Resolve(-1069108136);
      case 2:
        return StringResolver.Resolve(-1069108116);
      case 3:
        return StringResolver.Resolve(-1069108213);
      case 4:
        return StringResolver.Resolve(-1069031508);
      case 5:
        return StringResolver.Resolve(-1069031580);
      case 6:
        return StringResolver.Resolve(-1069031620);
      default:
        throw new InvalidOperationException(string.Format(StringResolver.Resolve(-1069114007), (object) this.kind));
    }
  }

  /// <summary>
  /// Returns the attribute as a string, whereas SerializeTo writes the same attribute straight to a
  /// TextWriter; both take the name from the same resolved string and the value from GetKeyword.
  /// </summary>
  public string Serialize(ISerializationOptions options)
  {
    return MarkupWriter.SerializeAttribute(StringResolver.Resolve(-1069136409), this.GetKeyword(), options);
  }

  public void SerializeTo(ISerializationOptions options, TextWriter writer)
  {
    MarkupWriter.WriteAttribute(StringResolver.Resolve(-1069136409), this.GetKeyword(), options, writer);
  }

  public bool Equals(TextRenderingValue other) => (int) this.kind == (int) other.kind;

  /// <summary>
  /// Routes through Equals(object), so any IOptionalValue that is not a TextRenderingValue compares
  /// unequal.
  /// </summary>
  bool IEquatable<IOptionalValue>.Equals(IOptionalValue other) => this.Equals((object) other);

  public override bool Equals(object obj) => obj != null && obj is TextRenderingValue && this.Equals((TextRenderingValue) obj);

  public override int GetHashCode() => this.kind.GetHashCode();

  public static bool operator ==(TextRenderingValue left, TextRenderingValue right) => left.Equals(right);

  public static bool operator !=(TextRenderingValue left, TextRenderingValue right) => !left.Equals(right);

  /// <summary>
  /// Compares case-insensitively against the keyword texts for kinds 0 to 3 only. It returns null
  /// for anything else, including the global keywords and a null argument.
  /// </summary>
  public static TextRenderingValue? TryFromKeyword(string keyword)
  {
    if (string.Equals(StringResolver.Resolve(-1069072309), keyword, StringComparison.OrdinalIgnoreCase))
      return new TextRenderingValue?(TextRenderingValue.Auto);
    if (string.Equals(StringResolver.Resolve(-1069108136), keyword, StringComparison.OrdinalIgnoreCase))
      return new TextRenderingValue?(TextRenderingValue.OptimizeSpeed);
    if (string.Equals(StringResolver.Resolve(-1069108116), keyword, StringComparison.OrdinalIgnoreCase))
      return new TextRenderingValue?(TextRenderingValue.OptimizeLegibility);
    return string.Equals(StringResolver.Resolve(-1069108213), keyword, StringComparison.OrdinalIgnoreCase) ? new TextRenderingValue?(TextRenderingValue.GeometricPrecision) : new TextRenderingValue?();
  }
}
