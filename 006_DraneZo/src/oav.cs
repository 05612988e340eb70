/*
 * Pixel-format converters and small collection helpers. Each converter overrides a base conversion
 * method that reads packed bytes from a source array and writes another pixel layout into a
 * destination array, using row steps and lookup tables held in inherited or static members such as
 * botf, fbfm and frbx. The other classes parse comma-separated values, test strings for
 * whitespace, register six named properties on a binding, and keep a dictionary's keys in
 * insertion order in a side collection that the class's own setter, Add, Remove and ClearAll keep
 * in step.
 */
using System;
using System.Collections.Generic;


internal sealed class YuvToRgbConverter : ColorConverterBase {
	/// <summary>
	/// Reads three bytes per pixel and writes three. Each output channel sums three fbfm entries,
	/// one per input byte at a fixed 256-entry block offset, then shifts the sum right by 16 and
	/// cuts it to a byte. Each source row starts at botf times the row number, and the destination
	/// is filled contiguously from index 0.
	/// </summary>
	protected override void  ConvertPixels (byte[] source, int sourceOffset, int length, int width, int height, byte[] destination, int destinationOffset, int destinationStride) {
		var target = 0;
		for (var row = 0; row < height; row++) {
			var index = botf * row;
			for (var column = 0; column < width; column++) {
				var first = source[index++];
				var second = source[index++];
				var third = source[index++];
				var red = (byte)((fbfm[third] + fbfm[second + 256] + fbfm[first + 512]) >> 16);
				var green = (byte)((fbfm[third + 768] + fbfm[second + 1024] + fbfm[first + 1280]) >> 16);
				var blue = (byte)((fbfm[third + 1280] + fbfm[second + 1536] + fbfm[first + 1792]) >> 16);
				destination[target++] = red;
				destination[target++] = green;
				destination[target++]  = blue;
			}
		}
	}
}
internal sealed class ValueListParser : System.Collections.Generic.List<object> {
	/// <summary>
	/// Splits on commas and recurses once per part. A part holds no comma, so the recursive call
	/// always takes the single-token branch. For "1, x" the result is 1, then whatever fdbr returns
	/// for "x", or the string "x" if that is null.
	/// </summary>
	public static ValueListParser ParseValues(string text) {
		object value;
		var result = new ValueListParser();
		var parts = text.Split(',');
		if (parts.Length > 1) {
			foreach (var part in parts) {
				var parsed = ParseValues(part);
				result.AddRange(parsed);
			}
		}
		else {
			var token = parts[0].Trim();
			value = null;
			try {
				value = int.Parse(token);
			}
			catch (Exception ex) {
				// Only format failures are handled. An overflowing number such as "99999999999"
				// throws OverflowException, leaves value null and adds nothing.
				if (ex is FormatException) {
					value = NameResolver.fdbr(token);
					if (value == null) {
						value = (object)token;
					}
				}
			}
			if (value != null) {
				result.Add(value);
			}
		}
		return result;
	}
}
internal sealed partial class ComponentRegistration : BindingBase {
	/// <summary>
	/// Fixes, once per class, the type that ComponentType returns.
	/// </summary>
	static ComponentRegistration () {
		betk = typeof(ComponentBaseType);
	}
	/// <summary>
	/// Registers six Property entries through ecpn, each keyed by a string taken from StringTable.
	/// </summary>
	public override void RegisterDefaults () {
		this.ecpn((StringTable.aavq(244010138)), ComponentKind.Property);
		this.ecpn((StringTable.aavq(244007668)), ComponentKind.Property);
		this.ecpn((StringTable.aavq(244044165)), ComponentKind.Property);
		this.ecpn((StringTable.aavq(244007613)), ComponentKind.Property);
		this.ecpn((StringTable.aavq(243639394)), ComponentKind.Property);
		this.ecpn((StringTable.aavq(244007587)), ComponentKind.Property);
	}
	public override System.Type ComponentType () {
		return betk;
	}
	protected override System.Type __nabbe45c18e3237e27db31899 () {
		return ScriptObjectBinder.dpps;
	}
	/// <summary>
	/// Adds no behaviour and passes the call straight to the base implementation.
	/// </summary>
	protected override ActionResult __n537e8eda76dcac68c6d434ab (string name, ActionResult target, ActionResult[] arguments) {
		return base.__n537e8eda76dcac68c6d434ab(name, target, arguments);
	}
}
internal sealed partial class WrappedSource : SourceWrapperBase {
	internal WrappedSource (SourceContext context, SourceOptions options) : base(context) {
		bfgs = options;
	}
}
internal sealed class GrayToRgbaConverter : PixelConverterBase {
	/// <summary>
	/// Source pixels are two bytes wide, and only the first byte of each pair is read. Each one
	/// becomes an opaque gray RGBA pixel, so bytes [10, 99, 20, 99] give [10,10,10,255,
	/// 20,20,20,255].
	/// </summary>
	protected override void ConvertPixels(byte[] source, int sourceOffset, int length, int width, int height, byte[] destination, int destinationOffset, int destinationStride) {
		int target;
		for (var row = 0; row < height; row++) {
			var rowStart = sourceOffset + botf * row;
			// Each output row starts at its own stride-based position, so bytes past width*4 in a
			// row are left untouched.
			var targetStart = row * destinationStride + destinationOffset;
			target = targetStart;
			var index = rowStart;
			for (var column = 0; column < width; column++) {
				var gray = source[index];
				destination[target++] = gray;
				destination[target++] = gray;
				destination[target++] = gray;
				destination[target++] = 255;
				index += 2;
			}
		}
	}
}
internal sealed class WhitespaceList : System.Collections.Generic.List<string> {
	/// <summary>
	/// An empty list counts as blank. Otherwise the result is true only if every character of every
	/// item is a space, tab, line feed, form feed or carriage return. A null item throws on Length.
	/// </summary>
	public bool IsBlank() {
		string current = default(string);
		int currentLength = default(int);
		if (this.Count == 0) {
			return true;
		}
		foreach (var item in this) {
			current = item;
			currentLength = current.Length;
			for (var position = 0; position < currentLength; ++position) {
				var character = current[position];
				if (character != ' ' && character != '\t' && character != '\n' && character != '\f' && character != '\r') {
					return false;
				}
			}
		}
		return true;
	}
}
internal sealed class YuvLookupConverter : ColorConverterBase2 {
	/// <summary>
	/// Walks the whole source array three bytes at a time, ignoring width and height, and writes
	/// each pixel in blue, green, red order. Each channel indexes clampTable at clampOffset plus
	/// luma plus a chroma-derived offset.
	/// </summary>
	protected override void ConvertPixels(byte[] source, int sourceOffset, int length, int width, int height, byte[] destination, int destinationOffset, int destinationStride) {
		int target, index, lookupIndex;
		byte chromaBlue, chromaRed;
		var clampOffset = LookupTables.avaj();
		var clampTable = LookupTables.aval();
		var redTable = ColorConverterBase2.frbx;
		var greenBlueTable = ColorConverterBase2.frbv;
		var greenRedTable = ColorConverterBase2.frbw;
		var blueTable = ColorConverterBase2.frbu;
		for (index = 0, target = 0; index < source.Length; index += 3) {
			var luma = source[index];
			chromaBlue = source[index + 1];
			chromaRed = source[index + 2];
			lookupIndex = clampOffset + luma;
			var red = clampTable[lookupIndex + redTable[chromaRed]];
			// Green combines both chroma terms, and their sum is shifted right by 16 before it is
			// added to the luma position.
			var green = clampTable[lookupIndex + ((greenBlueTable[chromaBlue] + greenRedTable[chromaRed])>> 16)];
			var blue = clampTable[lookupIndex + blueTable[chromaBlue]];
			destination[target++] = blue;
			destination[target++] = green;
			destination[target++] = red;
		}
	}
	/// <summary>
	/// Reads three separate planes at one shared index, so the planes must share layout and stride.
	/// The walk starts at offset + bosa() + bosc()*stride and covers rows rows, with columns from
	/// bosa() up to bose(). Output is packed from destination index 0.
	/// </summary>
	protected override void ConvertPlanes (PlaneSource plane, byte[][] planes, int offset, int width, int height, int rows, byte[] destination, int destinationOffset, int destinationStride, int stride) {
		int index;
		var target = 0;
		int row, column, lookupIndex;
		byte chromaBlue, chromaRed;
		// After each row, index advances by skip. When borw() equals the number of columns walked,
		// this lands on the same starting column one stride down: stride 10 and 4 columns give
		// skip 6, and 4 + 6 = 10.
		var skip = stride - plane.borw();
		index = offset + plane.bosa() + plane.bosc() * stride;
		var clampOffset = LookupTables.avaj();
		var clampTable = LookupTables.aval();
		var lumaPlane = planes[0];
		var chromaBluePlane = planes[1];
		var chromaRedPlane = planes[2];
		var redTable = ColorConverterBase2.frbx;
		var greenBlueTable = ColorConverterBase2.frbv;
		var greenRedTable = ColorConverterBase2.frbw;
		var blueTable = ColorConverterBase2.frbu;
		for (row = 0; row < rows; row++) {
			for (column = plane.bosa(); column < plane.bose(); column++) {
				var luma = lumaPlane[index];
				chromaBlue = chromaBluePlane[index];
				chromaRed = chromaRedPlane[index];
				lookupIndex = clampOffset + luma;
				var red = clampTable[lookupIndex + redTable[chromaRed]];
				var green = clampTable[lookupIndex + ((greenBlueTable[chromaBlue] + greenRedTable[chromaRed]) >> 16)];
				var blue = clampTable[lookupIndex + blueTable[chromaBlue]];
				destination[target++] = blue;
				destination[target++] = green;
				destination[target++] = red;
				++index;
			}
			index += skip;
		}
	}
}
internal sealed partial class BitPackerConverter : BitConverterBase {
	/// <summary>
	/// Packs one value per source pixel into bytes, several values per byte, and accumulates them
	/// in the bhxm field. Each row restarts at startShift and at its own destination position.
	/// </summary>
	protected override void PackBits (byte[] source, int sourceOffset, int length, int width, int height, byte[] destination, int destinationOffset, int destinationStride, int startShift) {
		int index, row, column, shift, value, target;
		for (row = 0; row < height; ++row) {
			var rowStart = sourceOffset + botf * row;
			target = row * destinationStride + destinationOffset;
			shift = startShift;
			for (column = 0; column < width; ++column) {
				index = column * ebqz + rowStart;
				var first = source[index++];
				var second = source[index++];
				var third = source[index++];
				// The four source bytes form a little-endian 32-bit pixel, with the first byte as
				// the low byte and the fourth as the high byte.
				var pixel = (source[index] << 24) | (third << 16) | (second << 8) | first;
				value = BitDepthHelper.__n1f209706546836402391149b(pixel);
				if (value > ebqv) {
					value = botp;
				}
				// The cast to byte drops any bits shifted above bit 7.
				var bits = (byte)(value<< shift);
				this.bhxm|= bits;
				shift-= botb;
				// A byte is flushed when shift drops below zero or at the row's last pixel, so a
				// partial byte never carries into the next row. With a step of 2 starting at 6,
				// four values go to shifts 6, 4, 2 and 0; shift then becomes -2 and the byte is
				// written. Later bytes in the row start at ebqx.
				if (shift < 0 || column + 1 == width) {
					shift = ebqx;
					destination[target++] = this.bhxm;
					this.bhxm = 0;
				}
			}
		}
	}
}
internal sealed partial class OrderedDictionary<T0, T1> : System.Collections.Generic.Dictionary<T0, T1> {
	/// <summary>
	/// A new key is appended to bhya before the value is stored, and assigning to an existing key
	/// keeps its place. Because the indexer is declared new, code that holds this object as a
	/// Dictionary uses the base indexer, and bhya is not updated.
	/// </summary>
	public new T1 this[T0 key]
 {
		get {
			return base[key];
		}
		set {
			if (!base.ContainsKey(key)) {
				this.bhya.Add(key);
			}
			base[key] = value;
		}
	}
	/// <summary>
	/// Returns the bhya collection itself, so callers see later changes.
	/// </summary>
	public System.Collections.Generic.ICollection<T0> GetKeys() {
		return this.bhya;
	}
	/// <summary>
	/// Goes through the indexer, so a duplicate key overwrites its value instead of throwing as
	/// Dictionary.Add does.
	/// </summary>
	public void Add(T0 key, T1 value) {
		this[key] = value;
	}
	public void Add(System.Collections.Generic.KeyValuePair<T0, T1> pair) {
		this[pair.Key] = pair.Value;
	}
	public void ClearAll() {
		this.bhya.Clear();
		base.Clear();
	}
	/// <summary>
	/// bhya is changed only when the key was present. A missing key returns false and leaves both
	/// collections as they were.
	/// </summary>
	public bool Remove(T0 key) {
		if (base.Remove(key)) {
			this.bhya.Remove(key);
			return true;
		}
		return false;
	}
	public bool Remove(System.Collections.Generic.KeyValuePair<T0, T1> pair) {
		return this.Remove(pair.Key);
	}
}
internal sealed class YuvToRgbaConverter : ColorConverterBase2 {
	/// <summary>
	/// Uses row-based source and destination positions and writes red, green, blue, then an opaque
	/// 255. Green's chroma sum goes through BitMath.cgyb with 16 before it is added to the luma
	/// position in clampTable.
	/// </summary>
	protected override void ConvertPixels(byte[] source, int sourceOffset, int length, int width, int height, byte[] destination, int destinationOffset, int destinationStride) {
		var target = 0;
		int index, row;
		var clampOffset = LookupTables.avaj();
		var clampTable = LookupTables.aval();
		for (row = 0; row < height; row++) {
			index = sourceOffset + botf * row;
			var rowTarget = destinationOffset + destinationStride * row;
			target = rowTarget;
			for (var column = 0; column < width; column++) {
				var luma = source[index++];
				var chromaBlue = source[index++];
				var chromaRed = source[index++];
				destination[target++] = clampTable[clampOffset + luma + frbx[chromaRed]];
				destination[target++] = clampTable[clampOffset + luma + BitMath.cgyb((frbv[chromaBlue] + frbw[chromaRed]), 16)];
				destination[target++] = clampTable[clampOffset + luma + frbu[chromaBlue]];
				destination[target++] = 255;
			}
		}
	}
}
