/*
 * Turns a rectangle of pixel heights into a grid of unit surface normals, and also holds several
 * small helpers: name lookups for two enums, a view over part of an array, field and visitor
 * nodes, and a three-entry table builder. HeightGrid.BuildNormals first copies one height per
 * pixel into the shared heights array, then hands each row to a row builder that reads that array.
 * Each row builder slides a window of neighbouring heights across the row and applies a weighted
 * difference suited to that row's edges and corners. OrientationNames and ModeNames turn enum
 * values into decoded strings and back.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;
using System.Runtime.CompilerServices;
using System.Text;
using System.Threading;

internal sealed class HeightGrid {
	/// <summary>
	/// Written only by the constructor; SetNormal multiplies each cell's height by this value and
	/// not by scaleX or scaleY.
	/// </summary>
	private float scale;

	private float scaleX;

	private float scaleY;

	private float factorX;

	private float factorY;

	/// <summary>
	/// Row-major: the height at column c and row r of the bounds sits at c + r * width. It is
	/// reallocated on every BuildNormals call, and the row builders read only this array.
	/// </summary>
	private float[] heights;

	/// <summary>
	/// scaleX and scaleY are computed once here; for example, scale 2 with factorX 0.5 gives scaleX
	/// 1.
	/// </summary>
	internal HeightGrid(float scale,float factorX,float factorY) {
		this.scaleX=((scale*factorX));
		this.scaleY=((scale*factorY));
		this.scale=scale;
		this.factorX=factorX;
		this.factorY=factorY;
	}

	private float GetHeight(int index) {
		return this.heights[index];
	}

	private void SetNormal(float[] cell,float gradientX,float gradientY,float height) {
		// Normalises the vector (gx, gy, 1): for gx = 2 and gy = 2 the length factor is 1/sqrt(9)
		// = 1/3, so the cell becomes (2/3, 2/3, 1/3). A flat area gives (0, 0, 1).
		float length = ((float)(1d/Math.Sqrt(((gradientX*gradientX)+(gradientY*gradientY))+1f)));
		cell[0] = (gradientX*length);
		cell[1] = (gradientY*length);
		cell[2] = length;
		cell[3] = (height*this.scale);
	}

	/// <summary>
	/// Same as SetNormal with the y gradient fixed at 0; it serves a grid that is only one row
	/// tall.
	/// </summary>
	private void SetFlatNormal(float[] cell,float gradientX,float height) {
		float length = ((float)(1d/Math.Sqrt((gradientX*gradientX)+1f)));
		cell[0] = (gradientX*length);
		cell[1] = 0f;
		cell[2] = length;
		cell[3] = (height*this.scale);
	}

	public float[][][] BuildNormals(PixelBuffer pixels,Bounds4 bounds,CancellationToken cancellationToken) {
		int width = bounds.Width();
		int height = bounds.Height();
		// Only the fourth component read for each pixel is kept; the three colour values are
		// discarded.
		this.heights=(new float[bounds.Width()*bounds.Height()]);
		int column = 0;
		for (int x = bounds.Left(); x<bounds.Right(); x++, column++) {
			// Cancellation is checked once per column here and once per row in the loops below,
			// and it surfaces as OperationCanceledException.
			cancellationToken.ThrowIfCancellationRequested();
			int row = 0;
			for (int y = bounds.Top(); y<bounds.Bottom(); y++, row++) {
				float red;
				float green;
				float blue;
				pixels.GetColorComponents(x,y,out red,out green,out blue,out this.heights[(column+(row*bounds.Width()))]);
			}
		}
		// normals is indexed [row][column], unlike the x-major fill loop above, and each cell
		// holds x, y, z and the scaled height.
		float[][][] normals = new float[height][][];
		for (int row = 0; (row<height); row++) {
			normals[row] = new float[width][];
			cancellationToken.ThrowIfCancellationRequested();
			for (int cell = 0; (cell<width); cell++) {
				normals[row][cell] = new float[4];
			}
		}
		// Empty bounds return the allocated, empty jagged array without calling any row builder.
		if ((width<=0) || (height<=0)) return normals;
		int lastColumn = (width-1);
		int lastRow = (height-1);
		// A single row has no vertical neighbours, so only x differences are used.
		if (lastRow==0) {
			this.BuildSingleRow(normals[0],lastColumn);
			return normals;
		}
		// Each stencil is scaled so that a constant slope s along a direction always yields a
		// gradient of -2 * scale * s there, at corners, edges and interior alike. For heights
		// equal to the column number and scaleX 1, every cell gets gx = -2.
		this.BuildTopRow(normals[0],width,lastColumn);
		for (int row = 1; (row<lastRow); row++) {
			cancellationToken.ThrowIfCancellationRequested();
			this.BuildMiddleRow(normals[row],(row*width),width,lastColumn);
		}
		this.BuildBottomRow(normals[lastRow],(lastRow*width),width,lastColumn);
		return normals;
	}

	/// <summary>
	/// Works on heights starting at index 0, so it relies on BuildNormals having only one row.
	/// </summary>
	private void BuildSingleRow(float[][] cells,int lastColumn) {
		int column = 0;
		int index = 0;
		float center = this.GetHeight(index);
		float left;
		float right;
		if (column<lastColumn) {
			right = this.GetHeight((index+1));
			// At the first cell only the right neighbour exists, so the one-sided difference is
			// doubled. For heights 0, 1, 3 and scaleX 1 the cells get gx = -2, -3 and -4.
			this.SetFlatNormal(cells[column],((2f*this.scaleX)*(center-right)),center);
			index++;
			column++;
			left = center;
			center = right;
		} else {
			left = center;
		}
		// Interior cells use the central difference left minus right; the window shifts by one, so
		// only the new right height is read each step.
		while (column<lastColumn) {
			right = this.GetHeight((index+1));
			this.SetFlatNormal(cells[column],(this.scaleX*(left-right)),center);
			index++;
			left = center;
			center = right;
			column++;
		}
		// With a single column, left was set equal to center, so the gradient is 0 and the normal
		// is (0, 0, 1).
		this.SetNormal(cells[column],((2f*this.scaleX)*(left-center)),0f,center);
	}

	/// <summary>
	/// The row above is missing, so vertical differences compare the next row with this row, and
	/// horizontal sums use weights 2 for this row and 1 for the row below, 3 in total instead of
	/// the interior 4.
	/// </summary>
	private void BuildTopRow(float[][] cells,int width,int lastColumn) {
		float halfY = (this.scaleY/2f);
		float thirdX = (this.scaleX/3f);
		float twoThirdsX = ((this.scaleX*2f)/3f);
		float twoThirdsY = ((this.scaleY*2f)/3f);
		int column = 0;
		int index = 0;
		float center = this.GetHeight(index);
		float bottom = this.GetHeight((index+width));
		float left;
		float bottomLeft;
		float right;
		float bottomRight;
		if (column<lastColumn) {
			right = this.GetHeight((index+1));
			bottomRight = this.GetHeight((index+width+1));
			// The corner is one-sided in both directions: the factor is doubled for the one-sided
			// step and divided by the total weight of 3, giving two thirds.
			this.SetNormal(cells[column],(-twoThirdsX*((2f*right)+bottomRight-(2f*center)-bottom)),(-twoThirdsY*((2f*bottom)+bottomRight-(2f*center)-right)),center);
			index++;
			column++;
			left = center;
			bottomLeft = bottom;
			center = right;
			bottom = bottomRight;
		} else {
			left = center;
			bottomLeft = bottom;
		}
		while (column<lastColumn) {
			right = this.GetHeight((index+1));
			bottomRight = this.GetHeight((index+width+1));
			// The one-sided vertical difference spans half the distance of a central one, so its
			// weight is a half instead of a quarter.
			this.SetNormal(cells[column],(-thirdX*((2f*right)+bottomRight-((2f*left)+bottomLeft))),(-halfY*(bottomLeft+(2f*bottom)+bottomRight-(left+(2f*center)+right))),center);
			index++;
			left = center;
			bottomLeft = bottom;
			center = right;
			bottom = bottomRight;
			column++;
		}
		// When the row has one column, left and bottomLeft equal center and bottom, so gx comes
		// out as 0.
		this.SetNormal(cells[column],(-twoThirdsX*((2f*center)+bottom-((2f*left)+bottomLeft))),(-twoThirdsY*((2f*bottom)+bottomLeft-((2f*center)+left))),center);
	}

	/// <summary>
	/// rowStart is row * width. The caller passes only rows that have a row above and below, so
	/// index - width and index + width stay in range.
	/// </summary>
	private void BuildMiddleRow(float[][] cells,int rowStart,int width,int lastColumn) {
		float quarterX = (this.scaleX/4f);
		float quarterY = (this.scaleY/4f);
		float halfX = (this.scaleX/2f);
		float thirdY = (this.scaleY/3f);
		int column = 0;
		int index = rowStart;
		float top = this.GetHeight((index-width));
		float center = this.GetHeight(index);
		float bottom = this.GetHeight((index+width));
		float topLeft;
		float left;
		float bottomLeft;
		float topRight;
		float right;
		float bottomRight;
		if (column<lastColumn) {
			right = this.GetHeight((index+1));
			topRight = this.GetHeight((index-width+1));
			bottomRight = this.GetHeight((index+width+1));
			// First column: one-sided horizontally with weights 1, 2, 1, giving a factor of 2/4 =
			// 1/2; vertical weights are 2 and 1, giving 1/3.
			this.SetNormal(cells[column],(-halfX*(topRight+(2f*right)+bottomRight-(top+(2f*center)+bottom))),(-thirdY*((2f*bottom)+bottomRight-((2f*top)+topRight))),center);
			index++;
			column++;
			topLeft = top;
			left = center;
			bottomLeft = bottom;
			top = topRight;
			center = right;
			bottom = bottomRight;
		} else {
			topLeft = top;
			left = center;
			bottomLeft = bottom;
		}
		// Interior cells use the full 3x3 weighted kernel with weights 1, 2, 1 and a factor of 1/4
		// on both axes. Three new heights are read per step and the other six are shifted from the
		// previous step.
		while (column<lastColumn) {
			topRight = this.GetHeight((index-width+1));
			right = this.GetHeight((index+1));
			bottomRight = this.GetHeight((index+width+1));
			this.SetNormal(cells[column],(-quarterX*(topRight+(2f*right)+bottomRight-(topLeft+(2f*left)+bottomLeft))),(-quarterY*(bottomLeft+(2f*bottom)+bottomRight-(topLeft+(2f*top)+topRight))),center);
			index++;
			topLeft = top;
			left = center;
			bottomLeft = bottom;
			top = topRight;
			center = right;
			bottom = bottomRight;
			column++;
		}
		// Mirror of the first column: left values stand in for the missing right column.
		this.SetNormal(cells[column],(-halfX*(top+(2f*center)+bottom-(topLeft+(2f*left)+bottomLeft))),(-thirdY*(bottomLeft+(2f*bottom)-(topLeft+(2f*top)))),center);
	}

	/// <summary>
	/// Mirror of BuildTopRow with the row above in place of the row below, so vertical differences
	/// are this row minus the row above.
	/// </summary>
	private void BuildBottomRow(float[][] cells,int rowStart,int width,int lastColumn) {
		float halfY = (this.scaleY/2f);
		float thirdX = (this.scaleX/3f);
		float twoThirdsX = ((this.scaleX*2f)/3f);
		float twoThirdsY = ((this.scaleY*2f)/3f);
		int column = 0;
		int index = rowStart;
		float center = this.GetHeight(index);
		float top = this.GetHeight((index-width));
		float left;
		float topLeft;
		float right;
		float topRight;
		if (column<lastColumn) {
			right = this.GetHeight((index+1));
			topRight = this.GetHeight((index-width+1));
			this.SetNormal(cells[column],(-twoThirdsX*((2f*right)+topRight-(2f*center)-top)),(-twoThirdsY*((2f*center)+right-(2f*top)-topRight)),center);
			index++;
			column++;
			left = center;
			topLeft = top;
			center = right;
			top = topRight;
		} else {
			left = center;
			topLeft = top;
		}
		while (column<lastColumn) {
			right = this.GetHeight((index+1));
			topRight = this.GetHeight((index-width+1));
			this.SetNormal(cells[column],(-thirdX*((2f*right)+topRight-((2f*left)+topLeft))),(-halfY*(left+(2f*center)+right-(topLeft+(2f*top)+topRight))),center);
			index++;
			left = center;
			topLeft = top;
			center = right;
			top = topRight;
			column++;
		}
		// For heights equal to the row number, this corner gets gy = -2/3 * 3 * scaleY = -2 *
		// scaleY, matching the rest of the grid.
		this.SetNormal(cells[column],(-twoThirdsX*((2f*center)+top-((2f*left)+topLeft))),(-twoThirdsY*((2f*center)+left-((2f*top)+topLeft))),center);
	}
}

internal static class DelegateInvoker2 {
	/// <summary>
	/// Gets a factory delegate of this exact signature from TypeRegistry7.Get&lt;short&gt;() and
	/// returns whatever it builds from pair and state.
	/// </summary>
	public static IDisposable CreateDisposable(Pair2<bool, uint[]> pair,object state) {
		Func<Pair2<bool, uint[]>, object, IDisposable> factory = TypeRegistry7<Func<Pair2<bool, uint[]>, object, IDisposable>>.Get<short>();
		return factory(pair,state);
	}
}

internal sealed class NamedField : ModelBase {
	public NamedField(string name,ReportElement element) {
		// The name goes into eqwd; eqwe is set later and only from this value.
		eqwd = name;
		target = element;
	}

	public override void __nf63639a1497252807e5ada94(ReportElement element) {
	}

	public override void __nb8defe3c7382b964bf469f5e() {
		// int.MinValue is the result treated as no number. Only when parsing succeeds is eqwd
		// copied into eqwe; otherwise eqwe is left unchanged.
		if (ValueConverter5.ParseIntegerRounded(eqwd)!=int.MinValue) {
			eqwe = eqwd;
		}
	}
}

internal sealed class DefaultValueProvider : AccumulatingSeries {
	[SpecialName]
	public override ColorValue3 GetColor() {
		// Returns the zero-initialised ColorValue3 every time, whatever the series holds.
		return default(ColorValue3);
	}
}

internal static class OrientationNames {
	/// <summary>
	/// None maps to null and any value outside the five named cases throws ArgumentException.
	/// </summary>
	public static string GetName(ExtraStyle.TextAlignment alignment) {
		switch (alignment) {
		case ExtraStyle.TextAlignment.Left:
			return StringDecoder2.GetString(1580697898);
		case ExtraStyle.TextAlignment.Center:
			return StringDecoder2.GetString(1580718322);
		case ExtraStyle.TextAlignment.Right:
			return StringDecoder2.GetString(1580456450);
		case ExtraStyle.TextAlignment.Justify:
			return StringDecoder2.GetString(1580719880);
		case ExtraStyle.TextAlignment.None:
			return null;
		default:
			throw new ArgumentException(StringDecoder2.GetString(1580446610));
		}
	}

	/// <summary>
	/// Comparison is ordinal and case-sensitive. None is matched against its own decoded string,
	/// whereas GetName returns null for None.
	/// </summary>
	public static bool TryParse(string value,out ExtraStyle.TextAlignment alignment) {
		if (value==StringDecoder2.GetString(1580697898)) {
			alignment = ExtraStyle.TextAlignment.Left;
			return true;
		}
		if (value==StringDecoder2.GetString(1580718322)) {
			alignment = ExtraStyle.TextAlignment.Center;
			return true;
		}
		if (value==StringDecoder2.GetString(1580456450)) {
			alignment = ExtraStyle.TextAlignment.Right;
			return true;
		}
		if (value==StringDecoder2.GetString(1580719880)) {
			alignment = ExtraStyle.TextAlignment.Justify;
			return true;
		}
		if (value==StringDecoder2.GetString(1580666726)) {
			alignment = ExtraStyle.TextAlignment.None;
			return true;
		}
		// On failure the out value is still set to Left, so callers must test the return value
		// instead of the output.
		alignment = ExtraStyle.TextAlignment.Left;
		return false;
	}

	public static bool TryParseIgnoreCase(string value,out ExtraStyle.TextAlignment alignment) {
		// ToLower uses the current culture and throws NullReferenceException on a null value.
		string lower = value.ToLower();
		if (lower==StringDecoder2.GetString(1580697898)) {
			alignment = ExtraStyle.TextAlignment.Left;
			return true;
		}
		if (lower==StringDecoder2.GetString(1580718322)) {
			alignment = ExtraStyle.TextAlignment.Center;
			return true;
		}
		if (lower==StringDecoder2.GetString(1580456450)) {
			alignment = ExtraStyle.TextAlignment.Right;
			return true;
		}
		if (lower==StringDecoder2.GetString(1580719880)) {
			alignment = ExtraStyle.TextAlignment.Justify;
			return true;
		}
		if (lower==StringDecoder2.GetString(1580666726)) {
			alignment = ExtraStyle.TextAlignment.None;
			return true;
		}
		alignment = ExtraStyle.TextAlignment.Left;
		return false;
	}
}

internal sealed class ExportContext : IGlyphTables {
	private DualSlotNode source;

	private FieldSet target;

	private PairedValueProvider fallback;

	internal DualSlotNode GetSource() {
		return this.source;
	}

	internal void SetSource(DualSlotNode value) {
		this.source = value;
	}

	internal FieldSet GetTarget() {
		return this.target;
	}

	internal void SetTarget(FieldSet value) {
		this.target = value;
	}

	internal PairedValueProvider GetFallback() {
		return this.fallback;
	}

	internal void SetFallback(PairedValueProvider value) {
		this.fallback = value;
	}

	public PropertyEntry2[] GetTablesA() {
		// A new empty array is returned on each call.
		return new PropertyEntry2[0];
	}

	public ConfigNode2[] GetTablesB() {
		// All three entries share the same first and fourth strings and differ in the second
		// string and the wrapped object. An explicit cast throws InvalidCastException on an object
		// that does not implement IGlyphTables, while null passes through.
		ConfigNode2[] tables = new ConfigNode2[3];
		tables[0] = new ConfigNode2(StringDecoder2.GetString(1580275138),StringDecoder2.GetString(1580274823),(IGlyphTables)this.source,StringDecoder2.GetString(1580275156));
		tables[1] = new ConfigNode2(StringDecoder2.GetString(1580275138),StringDecoder2.GetString(1580274837),(IGlyphTables)this.target,StringDecoder2.GetString(1580275156));
		tables[2] = new ConfigNode2(StringDecoder2.GetString(1580275138),StringDecoder2.GetString(1580274858),(IGlyphTables)this.GetFallback(),StringDecoder2.GetString(1580275156));
		return tables;
	}
}

internal sealed class ReadOnlyNamedField : ModelBase {
	public ReadOnlyNamedField(string name,ReportElement element) {
		eqwd = name;
		target = element;
		// The only differences from NamedField are that isActive starts true and the second
		// override leaves eqwe untouched.
		isActive = true;
	}

	public override void __nf63639a1497252807e5ada94(ReportElement element) {
	}

	public override void __nb8defe3c7382b964bf469f5e() {
	}
}

internal sealed class FormField {
	public string Name { get; set; }

	public int PageIndex { get; set; }

	public Nullable<DraneZo.Annotations.AnnotationFlags> Flags { get; set; }

	public string Value { get; set; }

	/// <summary>
	/// Child fields of the same type allow a tree of fields; like every auto-property here it
	/// starts as null.
	/// </summary>
	public List<FormField> Fields { get; set; }
}

internal partial struct BufferSegment<T> {
	private T[] array;

	private readonly int offset;

	private readonly int count;

	public BufferSegment(T[] array,int offset,int count) {
		this.offset = offset;
		this.count = count;
		// A null array is accepted only as an empty segment and is replaced by a zero-length
		// array. For a non-null array, offset and count are stored unchecked, and bounds are
		// enforced later by the indexer or by the runtime.
		if (array==null) {
			if ((offset!=0) || (count!=0)) {
				throw new ArgumentException(StringDecoder2.GetString(1579456021));
			}
			this.array = new T[0];
			return;
		}
		this.array = array;
	}

	public static implicit operator BufferSegment<T>(T[] array) {
		return new BufferSegment<T>(array);
	}

	public static implicit operator ArraySlice<T>(BufferSegment<T> segment) {
		return new ArraySlice<T>(segment.array,segment.offset,segment.count);
	}

	/// <summary>
	/// Both values are relative to the current view: offset 2 with count 5 and Slice(3) gives
	/// offset 5 with count 2 over the same array.
	/// </summary>
	public BufferSegment<T> Slice(int start) {
		return new BufferSegment<T>(this.array,(this.offset+start),(this.count-start));
	}

	public BufferSegment<T> Slice(int start,int length) {
		// Like the one-argument overload, start is relative to offset and nothing is copied.
		return new BufferSegment<T>(this.array,(this.offset+start),length);
	}

	public void CopyTo(BufferSegment<T> destination) {
		if (!this.TryCopyTo(destination)) {
			throw new ArgumentException(StringDecoder2.GetString(1579456221));
		}
	}

	public bool TryCopyTo(BufferSegment<T> destination) {
		int length = this.count;
		int available = destination.GetCount();
		// An empty source succeeds even when the destination is empty or shorter.
		if (length==0) {
			return true;
		}
		// The unsigned comparison also rejects a negative count.
		if ((uint)length>(uint)available) {
			return false;
		}
		// Writes go through the destination indexer. The destination is a struct copy but refers
		// to the same array, so the caller's array is changed.
		for (int i = 0; i<this.GetCount(); i++) {
			destination[i] = this[i];
		}
		return true;
	}

	public void Reverse() {
		// Only the visible slice is reversed, in place.
		Array.Reverse(this.array,this.offset,this.count);
	}

	public void Fill(T value) {
		// Fill writes only the items in offset..offset+count.
		for (int i = 0; i<this.count; i++) {
			this.array[(this.offset+i)] = value;
		}
	}

	internal T this[int index] {
		get {
			// The index is checked against count, so only the visible slice can be read or
			// written.
			if ((uint)index>=(uint)this.count) {
				throw new ArgumentOutOfRangeException(StringDecoder2.GetString(1579456157));
			}
			return this.array[(index+this.offset)];
		}
		set {
			// Casting to uint turns a negative index into a large value, so -1 fails the same
			// check as an index past the end.
			if ((uint)index>=(uint)this.count) {
				throw new ArgumentOutOfRangeException(StringDecoder2.GetString(1579456150));
			}
			this.array[(index+this.offset)] = value;
		}
	}

	internal int GetCount() {
		return this.count;
	}

	public T[] ToArray() {
		// The copy holds only the visible count items and never shares storage with the segment.
		T[] result = new T[this.count];
		for (int i = 0; i<this.count; i++) {
			result[i] = this.array[(this.offset+i)];
		}
		return result;
	}

	public override string ToString() {
		if (typeof(T)==typeof(char)) {
			StringBuilder builder = new StringBuilder();
			for (int i = 0; i<this.count; i++) {
				builder.Append(this.array[(this.offset+i)]);
			}
			return builder.ToString();
		}
		// The non-char form reports the length of the whole underlying array, not count.
		return string.Format(StringDecoder2.GetString(1579456225),typeof(T),this.array.Length);
	}
}

internal static class ModeNames {
	/// <summary>
	/// Same scheme as OrientationNames: None gives null and unknown values throw ArgumentException.
	/// </summary>
	public static string GetName(ReportSettings.ExportFormat format) {
		switch (format) {
		case ReportSettings.ExportFormat.Text:
			return StringDecoder2.GetString(1580722351);
		case ReportSettings.ExportFormat.Html:
			return StringDecoder2.GetString(1580336359);
		case ReportSettings.ExportFormat.Xml:
			return StringDecoder2.GetString(1580296410);
		case ReportSettings.ExportFormat.None:
			return null;
		default:
			throw new ArgumentException(StringDecoder2.GetString(1580446610));
		}
	}

	public static bool TryParse(string value,out ReportSettings.ExportFormat format) {
		if (value==StringDecoder2.GetString(1580722351)) {
			format = ReportSettings.ExportFormat.Text;
			return true;
		}
		if (value==StringDecoder2.GetString(1580336359)) {
			format = ReportSettings.ExportFormat.Html;
			return true;
		}
		if (value==StringDecoder2.GetString(1580296410)) {
			format = ReportSettings.ExportFormat.Xml;
			return true;
		}
		if (value==StringDecoder2.GetString(1580666726)) {
			format = ReportSettings.ExportFormat.None;
			return true;
		}
		// A failed parse still writes Text to the out value.
		format = ReportSettings.ExportFormat.Text;
		return false;
	}

	public static bool TryParseIgnoreCase(string value,out ReportSettings.ExportFormat format) {
		string lower = value.ToLower();
		if (lower==StringDecoder2.GetString(1580722351)) {
			format = ReportSettings.ExportFormat.Text;
			return true;
		}
		if (lower==StringDecoder2.GetString(1580336359)) {
			format = ReportSettings.ExportFormat.Html;
			return true;
		}
		// This Xml check reads a different decoded string from the one used by GetName and
		// TryParse.
		if (lower==StringDecoder2.GetString(1580296424)) {
			format = ReportSettings.ExportFormat.Xml;
			return true;
		}
		if (lower==StringDecoder2.GetString(1580666726)) {
			format = ReportSettings.ExportFormat.None;
			return true;
		}
		format = ReportSettings.ExportFormat.Text;
		return false;
	}
}

[Serializable]
internal sealed class VisitorPair : ElementBase5 {
	private TypeNode head;

	private ElementBase5 tail;

	public VisitorPair(TypeNode head,ElementBase5 tail) {
		// The constructor stores both parts through the public setters, which do nothing beyond
		// assignment.
		this.SetHead(head);
		this.SetTail(tail);
	}

	public TypeNode GetHead() {
		return this.head;
	}

	public void SetHead(TypeNode value) {
		this.head = value;
	}

	public ElementBase5 GetTail() {
		return this.tail;
	}

	public void SetTail(ElementBase5 value) {
		this.tail = value;
	}

	[DebuggerStepThrough]
	public override void __n8434553e4cedd6c23429b2a2(IElementVisitor visitor) {
		visitor.VisitReturn(this);
	}
}
