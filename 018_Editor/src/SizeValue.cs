/*
 * Immutable sizing value that is either a keyword or a length, distinguished by a kind byte. Kind
 * 0 is Auto, 1 is a length, and 2 to 4 are MaxContent, MinContent and FitContent. Keyword
 * instances come from the static fields and lengths from FromLength. It serializes as an attribute
 * with a fixed key and the text from GetValueText, and two values compare equal when both kind and
 * length match.
 */
using System;
using System.IO;
using GalnoRas.Editor.HtmlCss.Css.DataTypes;

internal struct SizeValue : ICssValue, IOptionalValue, IStringSerializable, IEquatable<IOptionalValue>, IEquatable<SizeValue> {
	public const string Name = "top";
	private readonly byte kind;
	private readonly Length length;
	private SizeValue(byte kind) {
		this.kind = kind;
		// Keywords store UnitlessZero so that equality and hashing, which both include the length,
		// agree for equal keywords.
		length = Length.UnitlessZero;
	}
	private SizeValue(Length length) {
		kind = (byte)1;
		this.length = length;
	}
	public static readonly SizeValue Auto = new SizeValue((byte)0);
	public static readonly SizeValue MaxContent = new SizeValue((byte)2);
	public static readonly SizeValue MinContent = new SizeValue((byte)3);
	public static readonly SizeValue FitContent = new SizeValue((byte)4);
	public string GetKeyword() {
		return StringResolver.bsm(-1069049735);
	}
	public bool IsSerializable() {
		return false;
	}
	public ValueKind GetValueKind() {
		return (ValueKind)35;
	}
	public bool IsDefault {
		get {
			return kind==0;
		}
	}
	public bool IsContentKeyword() {
		// True for kinds 2, 3 and 4 only.
		return kind>=2&&!(kind>4);
	}
	public bool HasLength() {
		return kind==1;
	}
	public Length GetLength() {
		if ((HasLength())) {
			return length;
		}
		throw new InvalidOperationException(StringResolver.bsm(-1069121487));
	}
	public string GetValueText() {
		switch (kind) {
		case 0:
			return StringResolver.bsm(-1069072309);
		case 1:
			return length.SerializeDefault();
		case 2:
			return StringResolver.bsm(-1069031508);
		case 3:
			return StringResolver.bsm(-1069031580);
		case 4:
			return StringResolver.bsm(-1069031620);
		default:
			// Any kind outside 0 to 4 is reported as invalid.
			throw new InvalidOperationException(string.Format(StringResolver.bsm(-1069114007), kind));
		}
	}
	public string Serialize(ISerializationOptions options) {
		return MarkupWriter.SerializeAttribute(StringResolver.bsm(-1069049735), GetValueText(), options);
	}
	public void SerializeTo(ISerializationOptions options, TextWriter writer) {
		MarkupWriter.WriteAttribute(StringResolver.bsm(-1069049735), GetValueText(), options, writer);
	}
	public bool Equals(SizeValue other) {
		return kind==other.kind&&length==other.length;
	}
	bool IEquatable<IOptionalValue>.Equals(IOptionalValue other) {
		// Routes through the object overload, so a null or a non-SizeValue argument gives false.
		return Equals((object)other);
	}
	public override bool Equals(object obj) {
		if (obj==null) {
			return false;
		}
		return obj is SizeValue&&Equals((SizeValue)obj);
	}
	public override int GetHashCode() {
		// The kind is multiplied by 397 before the XOR with the length hash. For MaxContent that
		// is 794 XOR the hash of UnitlessZero.
		return kind.GetHashCode()*397^length.GetHashCode();
	}
	public static bool operator ==(SizeValue left, SizeValue right) {
		return left.Equals(right);
	}
	public static bool operator !=(SizeValue left, SizeValue right) {
		return !left.Equals(right);
	}
	public static SizeValue FromLength(Length value) {
		// A length whose UnitType casts to byte zero is rejected, so this factory never stores
		// such a unit under kind 1.
		if ((byte)value.UnitType==0) {
			throw new ArgumentOutOfRangeException(StringResolver.bsm(-1069106528));
		}
		return new SizeValue(value);
	}
}
