/*
 * Holds several separate pieces that share no state: a settings object for an image encoder that
 * checks how its settings combine, operators for a stack interpreter, a reader that yields 4-bit
 * values from a stream, a named element for a visitor, and fixed tables of error definitions and
 * codes. The operators work through an ExecutionContext. They read operands from its stack and
 * push results or report errors through ProtocolMessage.SendError. The text operator builds a
 * second instance of itself that carries the string and widths, and each later call on that
 * instance handles one character.
 */
using System;
/// <summary>
/// Most settings are paired getter/setter methods with no checks. Only the Quality setter checks
/// its range, and Validate checks rules that span several fields. Defaults are Flate compression,
/// quality 95, threshold 8 and primaryFlag true.
/// </summary>
internal sealed class TiffEncoderOptions
{
	private SignatureSettings writer;
	private bool useExtendedHeader;
	private ListEntry geometry;
	private int tileWidth;
	private int tileHeight;
	private int stripCount;
	private StreamFilterKind compression = StreamFilterKind.Flate;
	private ImageCompression predictor;
	private int quality = 95;
	private bool useTiles;
	private ColorModel photometric;
	private bool auxiliaryFlag;
	private bool writeAlpha;
	private bool primaryFlag = true;
	private ImageHeader4 imageInfo = new ImageHeader4();
	private HandlerRegistry4 palette = new HandlerRegistry4();
	private ByteOrder2 endianness = ByteOrder2.Default;
	private ColorValue9 sampling = ColorValue9.Default;
	private bool usePlanar;
	private IFilterPredicate metadata;
	private uint threshold = 8u;
	public TiffEncoderOptions()
	{
	}
	/// <summary>
	/// The grayscale checks run first, so a grayscale setup that also has geometry throws for the
	/// geometry before the geometry's own fields are looked at. For a grayscale or
	/// grayscale-with-alpha model, geometry must be unset, compression must not be Lzw, and the
	/// predictor must be neither LZW predictor. Any model with geometry then needs a label or a
	/// description with length, and the two must not compare equal.
	/// </summary>
	public void Validate()
	{
		if (IsGrayscaleModel())
		{
			if (HasGeometry())
			{
				throw new ArgumentException(StringDecoder2.GetString(1580866299));
			}
			if (Compression() == StreamFilterKind.Lzw)
			{
				throw new ArgumentException(StringDecoder2.GetString(1580885358));
			}
			if (Predictor() == ImageCompression.LzwBaselinePredictor || Predictor() == ImageCompression.LzwOptimizedPredictor)
			{
				throw new ArgumentException(StringDecoder2.GetString(1580885282));
			}
		}
		if (geometry != null)
		{
			if (!UtilityHelpers.HasLength(geometry.GetLabel()) && !UtilityHelpers.HasLength(geometry.GetDescription()))
			{
				throw new ArgumentException(StringDecoder2.GetString(1580250404));
			}
			if (geometry.GetLabel() == geometry.GetDescription())
			{
				throw new ArgumentException(StringDecoder2.GetString(1580885488));
			}
		}
	}
	public int TileWidth()
	{
		return tileWidth;
	}
	public void TileWidth(int value)
	{
		tileWidth = value;
	}
	public int TileHeight()
	{
		return tileHeight;
	}
	public void TileHeight(int value)
	{
		tileHeight = value;
	}
	public int StripCount()
	{
		return stripCount;
	}
	public void StripCount(int value)
	{
		stripCount = value;
	}
	public StreamFilterKind Compression()
	{
		return compression;
	}
	public void Compression(StreamFilterKind value)
	{
		compression = value;
	}
	public ImageCompression Predictor()
	{
		return predictor;
	}
	public void Predictor(ImageCompression value)
	{
		predictor = value;
	}
	public int Quality()
	{
		return quality;
	}
	/// <summary>
	/// The range is 0 to 100 inclusive: 100 is stored, while 101 or -1 throw and leave the earlier
	/// quality unchanged.
	/// </summary>
	public void Quality(int value)
	{
		if (value < 0 || value > 100)
		{
			throw new ArgumentException(StringDecoder2.GetString(1580704460));
		}
		quality = value;
	}
	public bool UseTiles()
	{
		return useTiles;
	}
	public void UseTiles(bool value)
	{
		useTiles = value;
	}
	public ColorModel Photometric()
	{
		return photometric;
	}
	public void Photometric(ColorModel value)
	{
		photometric = value;
	}
	public ImageHeader4 ImageInfo()
	{
		return imageInfo;
	}
	public void ImageInfo(ImageHeader4 value)
	{
		imageInfo = value;
	}
	/// <summary>
	/// Only the two grayscale models count, so grayscale-with-alpha also gets the grayscale limits
	/// in Validate.
	/// </summary>
	public bool IsGrayscaleModel()
	{
		ColorModel model = photometric;
		if (model == ColorModel.Grayscale || model == ColorModel.GrayscaleAlpha)
		{
			return true;
		}
		return false;
	}
	public ListEntry Geometry()
	{
		return geometry;
	}
	public void Geometry(ListEntry value)
	{
		geometry = value;
	}
	internal bool HasGeometry()
	{
		return geometry != null;
	}
	public ColorValue9 Sampling()
	{
		return sampling;
	}
	public void Sampling(ColorValue9 value)
	{
		sampling = value;
	}
	public bool UsePlanar()
	{
		return usePlanar;
	}
	public void UsePlanar(bool value)
	{
		usePlanar = value;
	}
	public SignatureSettings Writer()
	{
		return writer;
	}
	public void Writer(SignatureSettings value)
	{
		writer = value;
	}
	public bool WriteAlpha()
	{
		return writeAlpha;
	}
	public void WriteAlpha(bool value)
	{
		writeAlpha = value;
	}
	/// <summary>
	/// No setter exists, so every call returns the instance created with the options object.
	/// </summary>
	public HandlerRegistry4 Palette()
	{
		return palette;
	}
	public ByteOrder2 Endianness()
	{
		return endianness;
	}
	public void Endianness(ByteOrder2 value)
	{
		endianness = value;
	}
	public IFilterPredicate Metadata()
	{
		return metadata;
	}
	public void Metadata(IFilterPredicate value)
	{
		metadata = value;
	}
	public uint Threshold()
	{
		return threshold;
	}
	public void Threshold(uint value)
	{
		threshold = value;
	}
	public bool UseExtendedHeader()
	{
		return useExtendedHeader;
	}
	public void UseExtendedHeader(bool value)
	{
		useExtendedHeader = value;
	}
}
/// <summary>
/// Requires two operands, a RecordBase2 and a TextSegment2, through allowedTypes. The normal
/// constructor always sets allowedTypes, because initialized is still false when it runs. The
/// serialization constructor does not set it.
/// </summary>
[Serializable]
internal sealed class ReadBytesOperation : ComponentRegistry6
{
	private bool initialized = false;
	public ReadBytesOperation()
	{
		if (!initialized)
		{
			InitializeAllowedTypes();
			initialized = true;
		}
	}
	public ReadBytesOperation(System.Runtime.Serialization.SerializationInfo info, System.Runtime.Serialization.StreamingContext streamingContext)
	{
	}
	public override string GetKindName()
	{
		return StringDecoder2.GetString(1581228075);
	}
	private void InitializeAllowedTypes()
	{
		allowedTypes = new System.Type[2]
		{
			typeof(RecordBase2),
			typeof(TextSegment2)
		};
	}
	/// <summary>
	/// Peeks the buffer string and the source record. It then fills the buffer one byte per slot
	/// from the source's stream. If the stream ends early, it pushes only the filled prefix and
	/// false. For example, a 4-slot buffer over a 2-byte stream pushes a 2-character slice and
	/// false. A full read pushes the whole buffer and true. A source that isn't a
	/// SignableDocumentStream ends in the InvalidCastException error, and a failing read ends in
	/// the IOException error.
	/// </summary>
	public override bool Process(ExecutionContext context)
	{
		TextSegment2 buffer = context.PeekAbei();
		RecordBase2 source = context.PeekJgd();
		// A buffer of size zero is reported as an error and nothing is read.
		if (buffer.Size() <= 0)
		{
			ProtocolMessage.SendError(context, new LabelProvider12());
		}
		else
		{
			try
			{
				System.IO.Stream input = new ByteReader5(((SignableDocumentStream)(object)source).GetStream(), true);
				int index;
				int value;
				for (index = 0; index < buffer.Size(); index++)
				{
					value = input.ReadByte();
					if (value < 0)
					{
						context.Push((ProtocolMessage)buffer.Slice(0, index));
						context.Push(false);
						return true;
					}
					// Negative values have already returned above, so value is 0 to 255 here.
					buffer.SetChar(index, value & 0xFF);
				}
				context.Push((ProtocolMessage)buffer.Slice(0));
				context.Push(true);
			}
			catch (System.IO.IOException)
			{
				ProtocolMessage.SendError(context, new DescribedItem3());
			}
			catch (InvalidCastException)
			{
				ProtocolMessage.SendError(context, new DefaultStringProvider());
			}
		}
		return true;
	}
}
/// <summary>
/// Groups three handlers as children. Process always throws, with the concrete type name in the
/// message.
/// </summary>
[Serializable]
internal class CommandSequence : ArgumentHandler
{
	[Serializable]
	private sealed class CommandFactory
	{
		public static readonly CommandFactory Instance = new CommandFactory();
		internal ArgumentHandler[] CreateCommands()
		{
			return new ArgumentHandler[3]
			{
				new SspValueSerializer(),
				new SegmentTransformer(),
				new SequenceDiffPatch()
			};
		}
	}
	/// <summary>
	/// The children array comes from CommandFactory.CreateCommands, supplied to PerThreadCache.
	/// </summary>
	private static PerThreadCache<ArgumentHandler[]> commands = new PerThreadCache<ArgumentHandler[]>(CommandFactory.Instance.CreateCommands);
	public override ArgumentHandler[] GetChildren()
	{
		return commands.GetValue();
	}
	public override bool Process(ExecutionContext context)
	{
		throw new System.Exception(StringDecoder2.GetString(1580233120) + GetType());
	}
}
[Serializable]
internal sealed class WriteValueOperation : OperatorSet
{
	private bool initialized = false;
	public WriteValueOperation()
	{
		if (!initialized)
		{
			InitializeAllowedTypes();
			initialized = true;
		}
	}
	public WriteValueOperation(System.Runtime.Serialization.SerializationInfo info, System.Runtime.Serialization.StreamingContext streamingContext)
	{
	}
	public override string GetKindName()
	{
		return StringDecoder2.GetString(1581231948);
	}
	private void InitializeAllowedTypes()
	{
		allowedTypes = new System.Type[1] { typeof(DrawingState) };
	}
	/// <summary>
	/// Pops a saved DrawingState and copies it onto the current scope.
	/// </summary>
	public override bool Process(ExecutionContext context)
	{
		context.PopDrawingState().CopyTo(context.GetCurrentScope());
		return true;
	}
}
/// <summary>
/// Shows a string with an explicit width for each character. On the first call, text is null: the
/// call checks the operands, builds a text matrix and puts a new instance on the value stack. Each
/// call on that new instance moves by the last character's width and then handles the next
/// character.
/// </summary>
[Serializable]
internal sealed class MatrixTransformedPath : TextRun5, System.Runtime.Serialization.ISerializable
{
	private float[] advances;
	public MatrixTransformedPath(string content, float[] widths, int renderMode, TextRunBuilder2 builder)
		: base(content, 1.0, 1.0, renderMode, builder)
	{
		advances = widths;
		// Starting at -1 makes the first per-character call skip the move and step to index 0.
		charIndex = -1;
	}
	/// <summary>
	/// Restores only text, charIndex and advances, with the same keys GetObjectData writes. The
	/// render mode and the builder are not stored.
	/// </summary>
	public MatrixTransformedPath(System.Runtime.Serialization.SerializationInfo info, System.Runtime.Serialization.StreamingContext streamingContext)
	{
		text = (string)info.GetValue(StringDecoder2.GetString(1580669769), typeof(string));
		charIndex = (int)info.GetValue(StringDecoder2.GetString(1580710985), typeof(int));
		advances = (float[])info.GetValue(StringDecoder2.GetString(1580448165), typeof(float[]));
	}
	public override void GetObjectData(System.Runtime.Serialization.SerializationInfo info, System.Runtime.Serialization.StreamingContext streamingContext)
	{
		info.AddValue(StringDecoder2.GetString(1580669769), text, typeof(string));
		info.AddValue(StringDecoder2.GetString(1580710985), charIndex, typeof(int));
		info.AddValue(StringDecoder2.GetString(1580448165), advances, typeof(float[]));
	}
	public override string GetKindName()
	{
		return StringDecoder2.GetString(1581232229);
	}
	public override bool Process(ExecutionContext context)
	{
		DrawingState state = context.GetCurrentScope();
		if (text == null)
		{
			if (context.CheckOperandTypes(typeof(TextSegment2), typeof(ArrayNode)))
			{
				System.Nullable<System.Drawing.PointF> currentPoint = state.GetCurrentPoint();
				if (!currentPoint.HasValue)
				{
					ProtocolMessage.SendError(context, new BlankStringRule());
					return true;
				}
				// The current point becomes the translation part of the text matrix.
				float x = (float)currentPoint.Value.X;
				float y = (float)currentPoint.Value.Y;
				float[] widths = context.PeekAnb().ToFloatArray();
				string content = context.PeekAbei().ToText();
				// Extra widths are allowed, but fewer widths than characters is an error: "abc"
				// with two widths fails.
				if (content.Length > widths.Length)
				{
					ProtocolMessage.SendError(context, new LabelProvider12());
					return true;
				}
				// The first four font-matrix entries form the linear part of the matrix.
				float[] fontMatrix = state.GetTextStyle().GetArray(StringDecoder2.GetString(1580572494)).ToFloatArray();
				System.Drawing.Drawing2D.Matrix matrix = new System.Drawing.Drawing2D.Matrix(fontMatrix[0], fontMatrix[1], fontMatrix[2], fontMatrix[3], x, y);
				int renderMode = state.GetTextStyle().GetRenderMode();
				TextRunBuilder2 builder = null;
				// A run builder is made only for render mode 0 and stays null otherwise.
				if (renderMode == 0)
				{
					builder = new TextRunBuilder2(x, y, matrix);
				}
				// The operands are replaced by the new instance before RunPending, so the pending
				// step runs that instance.
				context.GetValueStackView().PopOperands();
				((ObjectArrayList)context.GetValueStackView()).Append(new MatrixTransformedPath(content, widths, renderMode, builder));
				context.RunPending();
				state.SetTextMatrix(matrix);
				return false;
			}
			else if (context.CheckOperandTypes(typeof(TextSegment2), typeof(TextSegment2)))
			{
				ProtocolMessage.SendError(context, new SerializableFault());
				return true;
			}
			ProtocolMessage.SendError(context, new NameOnlyHandler());
			return true;
		}
		// The move happens after a character is drawn and uses that character's width, scaled by
		// the inverse font size. With fontMatrix[3] = 0.01 and width 2, scale is 100 and the move
		// is (0, 200). If fontMatrix[3] is 0, the division gives infinity without throwing, and
		// the scale is then recomputed from fontMatrix[1] and applied along x.
		if (charIndex >= 0)
		{
			double[] fontMatrix = state.GetTextStyle().GetArray(StringDecoder2.GetString(1580572494)).ToDoubleArray();
			float scale = (float)(1.0 / fontMatrix[3]);
			if (fontMatrix[3] == 0.0)
			{
				scale = (float)(1.0 / fontMatrix[1]);
				context.GetCurrentScope().Translate((double)(advances[charIndex] * scale), 0.0);
			}
			else
			{
				context.GetCurrentScope().Translate(0.0, (double)(advances[charIndex] * scale));
			}
		}
		charIndex++;
		// After the last character, a render-mode-0 run is finished and drawn if it has segments,
		// and the builder is released. Otherwise PopTimestamp runs. Returning true ends the
		// sequence.
		if (charIndex >= text.Length)
		{
			if (mode == 0 && runBuilder.GetRuns() != null)
			{
				runBuilder.FinishRun();
			}
			if (mode == 0 && runBuilder.GetRuns() != null && runBuilder.GetRuns().Count > 0)
			{
				DrawSegments(context, mode);
				runBuilder = null;
			}
			else
			{
				context.PopTimestamp();
			}
			return true;
		}
		// Returning false after each character keeps the instance in use for the next call.
		ProcessOpcode(context, text[charIndex]);
		return false;
	}
}
internal sealed class ErrorText
{
	public static string GetLabel()
	{
		return StringDecoder2.GetString(1581235434);
	}
}
/// <summary>
/// Dispatches to VisitAttribute. The constructor starts with an empty list, so Items() is not null
/// unless null is set later.
/// </summary>
[Serializable]
internal sealed class NamedNodeGroup : ElementBase5, IVisitable
{
	private string name;
	private System.Collections.Generic.List<string> items;
	private ElementBase5 parent;
	public string Name()
	{
		return name;
	}
	public void Name(string value)
	{
		name = value;
	}
	public System.Collections.Generic.List<string> Items()
	{
		return items;
	}
	public void Items(System.Collections.Generic.List<string> value)
	{
		items = value;
	}
	public ElementBase5 Parent()
	{
		return parent;
	}
	public void Parent(ElementBase5 value)
	{
		parent = value;
	}
	[System.Diagnostics.DebuggerStepThrough]
	public override void Accept(IElementVisitor visitor)
	{
		visitor.VisitAttribute(this);
	}
	public NamedNodeGroup()
	{
		Items(new System.Collections.Generic.List<string>());
	}
}
/// <summary>
/// Gives 4-bit values high nibble first. nibbleIndex is 1 when the high nibble is next, 0 when the
/// low nibble is next, and -1 when a new byte must be read.
/// </summary>
internal sealed class NibbleReader : IByteSink, System.IDisposable
{
	private System.IO.Stream stream;
	private int nibbleIndex = -1;
	private byte currentByte;
	public bool CanSeek()
	{
		return stream.CanSeek;
	}
	/// <summary>
	/// Resetting nibbleIndex drops any half-used byte, so the next read starts at the high nibble
	/// of byte 0.
	/// </summary>
	public void Rewind()
	{
		stream.Seek(0L, System.IO.SeekOrigin.Begin);
		nibbleIndex = -1;
	}
	/// <summary>
	/// count is in nibbles. If the current byte still holds enough, only the index moves. Otherwise
	/// the remaining nibbles are used up, whole bytes are skipped by seeking, and an odd leftover
	/// reads one byte and points at its low nibble. For example, nibbleIndex 0 and count 4 gives
	/// count 3, seeks 1 byte, reads the next byte and sets nibbleIndex to 0.
	/// </summary>
	public void SkipBits(int count)
	{
		if (count - 1 <= nibbleIndex)
		{
			nibbleIndex -= count;
			return;
		}
		count -= nibbleIndex + 1;
		int byteCount = count / 2;
		stream.Seek(byteCount, System.IO.SeekOrigin.Current);
		count -= byteCount * 2;
		if (count > 0)
		{
			currentByte = (byte)stream.ReadByte();
			nibbleIndex = 1 - count;
		}
	}
	public bool CanRead()
	{
		if (stream != null)
		{
			return stream.CanRead;
		}
		return false;
	}
	public NibbleReader(System.IO.Stream source)
	{
		stream = source;
	}
	public void ReadBit(byte[] buffer)
	{
		if (nibbleIndex < 0)
		{
			currentByte = (byte)stream.ReadByte();
			nibbleIndex = 1;
		}
		// The mask is 0xF0 for index 1 and 0x0F for index 0, and the shift brings the nibble down.
		// A byte 0xA7 yields 0xA and then 0x7.
		buffer[0] = (byte)((15 << 4 * nibbleIndex & currentByte) >> 4 * nibbleIndex);
		nibbleIndex--;
	}
	public void ReadBits(byte[] buffer, int count)
	{
		for (int i = 0; i < count; i++)
		{
			if (nibbleIndex < 0)
			{
				currentByte = (byte)stream.ReadByte();
				nibbleIndex = 1;
			}
			buffer[i] = (byte)((15 << 4 * nibbleIndex & currentByte) >> 4 * nibbleIndex);
			nibbleIndex--;
		}
	}
	/// <summary>
	/// Reads one whole byte and reports 7 through bitCount, without changing nibbleIndex.
	/// </summary>
	public void ReadRemainder(byte[] buffer, out int bitCount)
	{
		buffer[0] = (byte)stream.ReadByte();
		bitCount = 7;
	}
	/// <summary>
	/// After Dispose the stream is null, so CanRead returns false.
	/// </summary>
	public void Dispose()
	{
		stream.Dispose();
		stream = null;
	}
}
/// <summary>
/// Three fixed definition instances. Only Strict is built with stripMetadata true, so only it gets
/// the extra child node. Each instance is sealed at the end of its constructor.
/// </summary>
internal sealed class ErrorDefinitions : GroupNode3, IRenderable3, IRenderable, INamed3
{
	public sealed class ErrorDefinition : EnumBase
	{
		public static readonly ErrorDefinition Lenient = new ErrorDefinition(StringDecoder2.GetString(1581226900), false);
		public static readonly ErrorDefinition Standard = new ErrorDefinition(StringDecoder2.GetString(1581226917), false);
		public static readonly ErrorDefinition Strict = new ErrorDefinition(StringDecoder2.GetString(1581226934), true);
		private ErrorDefinition(string name, bool stripMetadata = false)
			: base(name, System.Array.Empty<ErrorDetail>())
		{
			if (stripMetadata)
			{
				AddChildren(new ErrorDetail[] { new NodeGroup3(StringDecoder2.GetString(1581226964), new XmlWrapper(StringDecoder2.GetString(1581246747))) });
			}
			Seal();
		}
	}
}
/// <summary>
/// Four codes from 1501 to 1504, each paired with its message text.
/// </summary>
internal static class ErrorCodes3
{
	public static ErrorInfo5 GeneralFailure = new ErrorInfo5(1501u, StringDecoder2.GetString(1580568980));
	public static ErrorInfo5 TruncatedData = new ErrorInfo5(1502u, StringDecoder2.GetString(1580568703));
	public static ErrorInfo5 UnsupportedLayout = new ErrorInfo5(1503u, StringDecoder2.GetString(1580568630));
	public static ErrorInfo5 CorruptChunk = new ErrorInfo5(1504u, StringDecoder2.GetString(1580568728));
}
