/*
 * Decodes a raster frame from a reader stream, and defines a set of small model, operator, option
 * and resource types. ImageFrame.Decode reads the frame's geometry and sizes first, then fills
 * either a color array or an index array, depending on the context's color role and the frame's
 * decode mode. SubtractionOperator takes two operands from an execution context and pushes their
 * difference, as int, long or double. IntegerValue2 and ModeOption parse a short text option into
 * fields, copy those fields onto the text layout in Accept, and write them back out in ToString.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Drawing;
using System.IO;
using System.Runtime.CompilerServices;

internal sealed class ImageFrame : Pair6
{
	private System.Drawing.PointF startPoint;

	private System.Drawing.PointF endPoint;

	private System.Drawing.PointF controlPoint;

	private int rowCount;

	private int sampleWidth;

	private int bitDepth;

	private DecodeMode decodeMode;

	private System.Drawing.Color[] palette;

	private int[] indices;

	/// <summary>
	/// Fields are read in a fixed order: three points, then row count, sample width and bit depth,
	/// then the decode mode. A bit depth of 0 is replaced by the context's indexed or direct depth.
	/// The entry count is rowCount * sampleWidth; for example, 4 rows with width 3 gives 12
	/// entries. A Direct role fills the palette and an Indexed role fills the indices. Any other
	/// role leaves both arrays null.
	/// </summary>
	public static ImageFrame Decode(ReaderStream reader)
	{
		ImageFrame frame = new ImageFrame();
		frame.SetStartPoint(reader.CreatePointReader().ReadPoint());
		frame.SetEndPoint(reader.CreatePointReader().ReadPoint());
		frame.SetControlPoint(reader.CreatePointReader().ReadPoint());
		frame.SetRowCount(reader.CreateLengthReader().GetRowBytes());
		frame.SetSampleWidth(reader.CreateLengthReader().GetRowBytes());
		frame.SetBitDepth(reader.CreateLengthReader().GetRowBytes());
		if (frame.GetBitDepth() == 0)
		{
			if (reader.GetContext().GetColorRole() == ColorRole.Indexed)
			{
				frame.SetBitDepth(reader.GetContext().GetIndexedBitDepth());
			}
			else
			{
				frame.SetBitDepth(reader.GetContext().GetDirectBitDepth());
			}
		}
		frame.SetDecodeMode((DecodeMode)reader.CreateTextReader().ReadValue());
		int count = frame.GetRowCount() * frame.GetSampleWidth();
		// One bit reader is created before the branch and shared by every sample, so samples
		// narrower than 8 bits are packed one after another across calls.
		BitReader5 bitReader = reader.CreateBitReader();
		if (reader.GetContext().GetColorRole() == ColorRole.Direct)
		{
			frame.SetPalette(new System.Drawing.Color[count]);
			switch (frame.GetDecodeMode())
			{
			case DecodeMode.RunLength:
			{
				// Each run is a length followed by one color. remaining counts down from rowCount,
				// and when it reaches exactly zero a row is complete. If that row used an odd
				// number of bytes, one byte is skipped to keep rows even. For example, with
				// rowCount 4, runs of 3 and 1 over 5 bytes finish a row and cause one skip.
				int index = 0;
				int remaining = frame.GetRowCount();
				int bytesRead = 0;
				while (index < count)
				{
					PackedRows lengthReader = reader.CreateLengthReader();
					ColorImage colorReader = new ColorImage(reader.GetBuffer(), reader.GetContext(), frame.GetBitDepth());
					int runLength = lengthReader.GetRowBytes();
					System.Drawing.Color color = colorReader.GetColor();
					remaining -= runLength;
					bytesRead += lengthReader.ReadCount();
					bytesRead += colorReader.ReadCount();
					for (int i = 0; i < runLength; i++)
					{
						// A run that would write past count entries is cut short, and its extra
						// length is dropped.
						if (index >= frame.GetPalette().Length)
						{
							break;
						}
						frame.GetPalette()[index++] = color;
					}
					if (remaining == 0)
					{
						if (bytesRead % 2 == 1)
						{
							ReaderStream.SkipByte(reader.GetBuffer());
						}
						remaining = frame.GetRowCount();
						bytesRead = 0;
					}
				}
				break;
			}
			case DecodeMode.Raw:
			{
				// This is the raw data size in bytes: each row is rounded up to whole 16-bit
				// words, and that size is multiplied by sampleWidth. For example, depth 4 with
				// rowCount 10 is 40 bits, which is 3 words or 6 bytes; with sampleWidth 3 that
				// gives 18 bytes. The bytes still left in the buffer are then subtracted.
				int missing = 2 * frame.GetSampleWidth() * (1 + ((frame.GetBitDepth() * frame.GetRowCount()) - 1) / 16);
			    missing -= (int)(reader.GetBuffer().Length - reader.GetBuffer().Position);
				// If the buffer holds too few bytes, the shortfall is requested through
				// AppendBytes. Otherwise the source is moved back by the surplus; a zero result
				// seeks nowhere.
				if (missing > 0)
				{
					reader.AppendBytes(missing);
				}
				else
				{
				    reader.GetSource().Seek(missing, System.IO.SeekOrigin.Current);
				}
				for (int i = 0; i < count; i++)
				{
					frame.GetPalette()[i] = reader.CreateTableReader().GetColor();
				}
				// The rest of the frame's bytes are consumed, so the reader is left at its end for
				// whatever reads next.
				while (!reader.IsAtEnd())
				{
					reader.SkipByte();
				}
				break;
			}
			}
		}
		else if (reader.GetContext().GetColorRole() == ColorRole.Indexed)
		{
		    frame.SetIndices(new int[count]);
			switch (frame.GetDecodeMode())
			{
			case DecodeMode.RunLength:
			{
				int index = 0;
				int remaining = frame.GetRowCount();
				int bytesRead = 0;
				// lastBytesRead holds the bit reader's byte count. The row tally grows by one only
				// when a sample starts a new byte, so at depth 4 two samples that share a byte
				// count once.
				int lastBytesRead = 0;
				while (index < count)
				{
					PackedRows lengthReader = reader.CreateLengthReader();
					int sample;
					if (frame.GetBitDepth() < 8)
					{
						sample = bitReader.ReadBits(frame.GetBitDepth());
						if (lastBytesRead != bitReader.GetBytesRead())
						{
							lastBytesRead = bitReader.GetBytesRead();
							bytesRead++;
						}
					}
					else
					{
						// Samples of 8 bits or more are read through a fresh BlockStream, and the
						// bytes it consumed are added to the row tally.
						BlockStream blockStream = new BlockStream(reader.GetBuffer(), reader.GetContext(), frame.GetBitDepth());
						sample = blockStream.GetChunkSize();
						bytesRead += blockStream.ReadCount();
					}
					int runLength = lengthReader.GetRowBytes();
					remaining -= runLength;
					bytesRead += lengthReader.ReadCount();
					for (int i = 0; i < runLength; i++)
					{
						if (index >= frame.GetIndices().Length)
						{
							break;
						}
						frame.GetIndices()[index++] = sample;
					}
					if (remaining == 0)
					{
						if (bytesRead % 2 == 1)
						{
							ReaderStream.SkipByte(reader.GetBuffer());
						}
						remaining = frame.GetRowCount();
						bytesRead = 0;
					}
				}
				while (!reader.IsAtEnd())
				{
					reader.SkipByte();
				}
				break;
			}
			case DecodeMode.Raw:
			{
				int missing = 2 * frame.GetSampleWidth() * (1 + ((frame.GetBitDepth() * frame.GetRowCount()) - 1) / 16);
			    missing -= (int)(reader.GetBuffer().Length - reader.GetBuffer().Position);
				if (missing > 0)
				{
					reader.AppendBytes(missing);
				}
				else
				{
				    reader.GetSource().Seek(missing, System.IO.SeekOrigin.Current);
				}
				for (int i = 0; i < count; i++)
				{
					// As in the run-length branch, depths under 8 use the shared bit reader, while
					// wider samples use a new BlockStream for each entry.
					int sample = frame.GetBitDepth() < 8 ? bitReader.ReadBits(frame.GetBitDepth()) : new BlockStream(reader.GetBuffer(), reader.GetContext(), frame.GetBitDepth()).GetChunkSize();
					frame.GetIndices()[i] = sample;
				}
				while (!reader.IsAtEnd())
				{
					reader.SkipByte();
				}
				break;
			}
			}
		}
		return frame;
	}

	public System.Drawing.PointF GetStartPoint()
	{
		return startPoint;
	}

	public void SetStartPoint(System.Drawing.PointF value)
	{
		startPoint = value;
	}

	public System.Drawing.PointF GetEndPoint()
	{
		return endPoint;
	}

	public void SetEndPoint(System.Drawing.PointF value)
	{
		endPoint = value;
	}

	public System.Drawing.PointF GetControlPoint()
	{
		return controlPoint;
	}

	public void SetControlPoint(System.Drawing.PointF value)
	{
		controlPoint = value;
	}

	public int GetRowCount()
	{
		return rowCount;
	}

	public void SetRowCount(int value)
	{
		rowCount = value;
	}

	public int GetSampleWidth()
	{
		return sampleWidth;
	}

	public void SetSampleWidth(int value)
	{
		sampleWidth = value;
	}

	public int GetBitDepth()
	{
		return bitDepth;
	}

	public void SetBitDepth(int value)
	{
		bitDepth = value;
	}

	public DecodeMode GetDecodeMode()
	{
		return decodeMode;
	}

	public void SetDecodeMode(DecodeMode value)
	{
		decodeMode = value;
	}

	public System.Drawing.Color[] GetPalette()
	{
		return palette;
	}

	public void SetPalette(System.Drawing.Color[] value)
	{
		palette = value;
	}

	public int[] GetIndices()
	{
		return indices;
	}

	public void SetIndices(int[] value)
	{
		indices = value;
	}
}
/// <summary>
/// A tree node that holds a name, a material, a transform and lists of meshes, bones, child groups
/// and animations. The lists are created with the object and have no setters. Their getters return
/// the live lists, so callers add to them directly.
/// </summary>
internal sealed class ModelGroup
{
	private string groupName;

	private DefinitionKind material;

	private ItemHolder transform;

	private System.Collections.Generic.List<Digit> meshes = new System.Collections.Generic.List<Digit>();

	private System.Collections.Generic.List<LabelSettings> bones = new System.Collections.Generic.List<LabelSettings>();

	private System.Collections.Generic.List<ModelGroup> children = new System.Collections.Generic.List<ModelGroup>();

	private System.Collections.Generic.List<ItemStore> animations = new System.Collections.Generic.List<ItemStore>();

	public string GetGroupName()
	{
		return groupName;
	}

	public void SetGroupName(string value)
	{
		groupName = value;
	}

	public DefinitionKind GetMaterial()
	{
		return material;
	}

	public void SetMaterial(DefinitionKind value)
	{
		material = value;
	}

	public ItemHolder GetTransform()
	{
		return transform;
	}

	public void SetTransform(ItemHolder value)
	{
		transform = value;
	}

	public System.Collections.Generic.List<Digit> GetMeshes()
	{
		return meshes;
	}

	public System.Collections.Generic.List<LabelSettings> GetBones()
	{
		return bones;
	}

	public System.Collections.Generic.List<ModelGroup> GetChildren()
	{
		return children;
	}

	public System.Collections.Generic.List<ItemStore> GetAnimations()
	{
		return animations;
	}
}
/// <summary>
/// Double dispatch: the visitor is handed this node through its VisitLabel method.
/// </summary>
[Serializable]
internal sealed class VisitTarget : ElementBase5
{
	[DebuggerStepThrough]
	public override void Accept(IElementVisitor visitor)
	{
	    visitor.VisitLabel(this);
	}
}
[Serializable]
internal sealed class SubtractionOperator : BuiltinObjectList
{
	/// <summary>
	/// This flag is false in every new instance, so the default constructor always calls
	/// InitializeTypes. The serialization constructor skips that call.
	/// </summary>
	private bool initialized;

	public SubtractionOperator()
	{
		if (!initialized)
		{
			InitializeTypes();
			initialized = true;
		}
	}

	public SubtractionOperator(System.Runtime.Serialization.SerializationInfo info, System.Runtime.Serialization.StreamingContext context)
	{
	}

	public override string GetKindName()
	{
		return StringDecoder2.GetString(1580666349);
	}

	private void InitializeTypes()
	{
		// Both operand slots accept NumericValue3.
		allowedTypes = new Type[2]
		{
			typeof(NumericValue3),
			typeof(NumericValue3)
		};
	}

	/// <summary>
	/// The first value fetched is the right-hand operand and the second is the left, so the result
	/// is left minus right. If 3 is fetched first and 7 second, 4 is pushed. The first type given
	/// to CheckOperandTypes describes the operand fetched first. An int and an int give an int
	/// result, any mix of long and int gives a long, and every other pairing falls through to
	/// double. The method always returns true.
	/// </summary>
	public override bool Process(ExecutionContext context)
	{
		if (context.CheckOperandTypes(typeof(IntegerValue6), typeof(IntegerValue6)))
		{
			var right = context.PeekSsp();
			var left = context.PeekSsp();
			var num = left.GetIntValue() - right.GetIntValue();
		    context.Push(num);
		}
		else
		{
			if (context.CheckOperandTypes(typeof(LongValue), typeof(LongValue)))
			{
				var right = context.PeekZdl();
				var left = context.PeekZdl();
				long num2 = left.ToLong() - right.ToLong();
			    context.Push(num2);
			}
			else if (context.CheckOperandTypes(typeof(LongValue), typeof(IntegerValue6)))
			{
				var right = context.PeekZdl();
				var left = context.PeekSsp();
				var num = left.GetIntValue() - right.ToLong();
			    context.Push(num);
			}
			else if (context.CheckOperandTypes(typeof(IntegerValue6), typeof(LongValue)))
			{
				var right = context.PeekSsp();
				var left = context.PeekZdl();
				long num3 = left.ToLong() - right.GetIntValue();
				context.Push(num3);
			}
			else
			{
				var right = context.PeekDnh();
				var left = context.PeekDnh();
				double num4 = left.ToDouble() - right.ToDouble();
				context.Push(num4);
			}
		}
		return true;
	}
}
/// <summary>
/// The constructor, through Initialize, and both Load overloads pass this instance and their
/// argument to an invoker loaded from ResourceLoader7's resource stream. Each call is selected by a
/// fixed string key. The string overload also passes the calling assembly. enabled is a plain flag
/// with no other logic here.
/// </summary>
[PortingNoteAttribute2("This was manually ported some time ago. Keep as is for now.")]
internal sealed class DiagnosticHook
{
	private bool enabled;

	public DiagnosticHook()
	{
		Initialize();
	}

	public bool IsEnabled()
	{
		return enabled;
	}

	public void SetEnabled(bool value)
	{
		enabled = value;
	}

	public void Load(string value)
	{
		ResourceLoader7.GetInvoker().InvokeWithAssembly(ResourceLoader7.GetResourceStream(), "IVih8Ci+'F", new object[2] { this, value }, null, null, new object[1] { System.Reflection.Assembly.GetCallingAssembly() });
	}

	public void Load(System.IO.Stream value)
	{
		ResourceLoader7.GetInvoker().Invoke(ResourceLoader7.GetResourceStream(), "kA=sLCi+'Z", new object[2] { this, value });
	}

	private void Initialize()
	{
		ResourceLoader7.GetInvoker().Invoke(ResourceLoader7.GetResourceStream(), "DJa-(Ci+'H", new object[1] { this });
	}
}
internal sealed class LayerIndex : Pair6
{
	private int index;

	/// <summary>
	/// Stores the given index, which cannot be changed afterwards; the base receives fixed
	/// arguments.
	/// </summary>
	public LayerIndex(int value) : base(3, 1)
	{
		index = value;
	}

	public int GetIndex()
	{
		return index;
	}
}
/// <summary>
/// Each getter returns a string that StringDecoder2 looks up by a fixed numeric key. The two static
/// arrays are not given values in this class.
/// </summary>
internal sealed class ResourceStrings
{
	public static char[] separators;

	public static UnicodeBlock[][] glyphTables;

	public static string GetString1()
	{
		return StringDecoder2.GetString(1580698067);
	}

	public static string GetString2()
	{
		return StringDecoder2.GetString(1580469627);
	}

	public static string GetString3()
	{
		return StringDecoder2.GetString(1580469517);
	}

	public static string GetString4()
	{
		return StringDecoder2.GetString(1580698099);
	}

	public static string GetString5()
	{
		return StringDecoder2.GetString(1580469511);
	}

	public static string GetString6()
	{
		return StringDecoder2.GetString(1580698085);
	}

	public static string GetString7()
	{
		return StringDecoder2.GetString(1580469525);
	}

	public static string GetString8()
	{
		return StringDecoder2.GetString(1580724941);
	}
}
/// <summary>
/// Plain public fields with no logic. title and description start as empty strings, not null.
/// </summary>
internal sealed class ConfigRecord
{
	public int valueA;

	public int valueB;

	public int valueC;

	public int valueD;

	public int valueE;

	public int valueF;

	public int valueG;

	public int valueH;

	public int valueI;

	public int valueJ;

	public int valueK;

	public int valueL;

	public int valueM;

	public string title = string.Empty;

	public string description = string.Empty;

	public int valueN;

	public int valueO;

	public int valueP;
}
/// <summary>
/// A processing element with an optional parent link. Subclasses supply Process, which turns a
/// context into a node, and GetGeometry.
/// </summary>
internal abstract class Component3
{
	private Component3 parent;

	[SkipPort(true)]
	public abstract Node5 Process(ProcessingContext context);

	public abstract ElementGeometry GetGeometry();

	public Component3 GetParent()
	{
		return parent;
	}

	public void SetParent(Component3 value)
	{
		parent = value;
	}
}
internal sealed class IntegerValue2 : NumberFormatterBase
{
	/// <summary>
	/// Defaults to 1, so Accept applies a position of 1 when nothing has been parsed.
	/// </summary>
	private int number = 1;

	[System.Runtime.CompilerServices.SpecialName]
	public override string GetKey()
	{
		return StringDecoder2.GetString(1581196443);
	}

	public int GetValue()
	{
		return number;
	}

	public void SetValue(int value)
	{
		number = value;
	}

	/// <summary>
	/// Only text longer than two characters is parsed. The first two characters are dropped and the
	/// first token of the rest becomes number, which also sets IsEnabled. Shorter text leaves both
	/// fields unchanged. int.Parse throws if the token is not an integer. The return value is
	/// always 0.
	/// </summary>
	public override int Parse(string text)
	{
		if (text.Length > 2)
		{
			Tokenizer tokenizer = new Tokenizer(text.Substring(2), StringDecoder2.GetString(1581196675));
			number = int.Parse(tokenizer.NextToken());
			IsEnabled = true;
		}
		return 0;
	}

	public override void Accept(IGraphicsContext3 context)
	{
        context.GetState().GetTextLayout().SetPosition(number);
	}

	/// <summary>
	/// The key is always written. The number is added only when enabled, and a ';' always closes
	/// the string.
	/// </summary>
	public override string ToString()
	{
		System.Text.StringBuilder stringBuilder = new System.Text.StringBuilder(StringDecoder2.GetString(1581196443));
		if (IsEnabled)
		{
			stringBuilder.Append(number);
		}
		stringBuilder.Append(';');
		return stringBuilder.ToString();
	}
}
internal sealed class ModeOption : NumberFormatterBase
{
	private int level;

	private CurveKind curve;

	public ModeOption()
	{
		Reset();
	}

	/// <summary>
	/// Called from the constructor, so level starts at 0 and curve starts Straight.
	/// </summary>
	private void Reset()
	{
		level = 0;
		curve = CurveKind.Straight;
	}

	[System.Runtime.CompilerServices.SpecialName]
	public override string GetKey()
	{
		return StringDecoder2.GetString(1581196543);
	}

	public int GetLevel()
	{
		return level;
	}

	public void SetLevel(int value)
	{
		level = value;
	}

	public CurveKind GetFlag()
	{
		return curve;
	}

	public void SetFlag(CurveKind value)
	{
		curve = value;
	}

	/// <summary>
	/// The first token sets level; 0 to 3 map to themselves and any other number becomes 0, so 5
	/// gives 0. An optional second token of 1 selects Curved, and any other number selects
	/// Straight. If there is no second token, the current curve is kept. Text of two characters or
	/// fewer changes nothing.
	/// </summary>
	public override int Parse(string text)
	{
		if (text.Length > 2)
		{
			Tokenizer tokenizer = new Tokenizer(text.Substring(2), StringDecoder2.GetString(1581196675));
			switch (int.Parse(tokenizer.NextToken()))
			{
			case 0:
				level = 0;
				break;
			case 1:
				level = 1;
				break;
			case 2:
				level = 2;
				break;
			case 3:
				level = 3;
				break;
			default:
				level = 0;
				break;
			}
			if (tokenizer.HasNext())
			{
				int num = int.Parse(tokenizer.NextToken());
				if (num == 1)
				{
					curve = CurveKind.Curved;
				}
				else
				{
					curve = CurveKind.Straight;
				}
			}
			IsEnabled = true;
		}
		return 0;
	}

	/// <summary>
	/// Both fields are copied onto the text layout, including their defaults when Parse set
	/// nothing.
	/// </summary>
	public override void Accept(IGraphicsContext3 context)
	{
        context.GetState().GetTextLayout().SetLevel(level);
        context.GetState().GetTextLayout().SetCurve(curve);
	}

	/// <summary>
	/// When enabled, the level and the numeric curve value are written separated by a comma, so
	/// level 2 with Curved gives the key, then "2,", then Curved's integer value, then ';'.
	/// </summary>
	public override string ToString()
	{
		System.Text.StringBuilder stringBuilder = new System.Text.StringBuilder(StringDecoder2.GetString(1581196543));
		if (IsEnabled)
		{
			stringBuilder.Append(level);
			stringBuilder.Append(',');
			stringBuilder.Append((int)curve);
		}
		stringBuilder.Append(';');
		return stringBuilder.ToString();
	}
}
