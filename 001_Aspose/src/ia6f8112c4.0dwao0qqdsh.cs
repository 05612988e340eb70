/*
 * Declares internal contracts with no method bodies, plus two plain structs and a small sealed
 * class, so any data or control path runs through their implementers. Two contracts extend a
 * common token interface: FormulaValue2, which adds many evaluation members taking EvalContext3,
 * and Token2, which adds members that return Token2. Several cipher-shaped interfaces share an
 * initializer taking a bool and a CipherParameters but differ in how output is returned. ShaState
 * and LinkEntry are value types, so assigning one copies all of its fields.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Text;

/// <summary>
/// Holds thirteen uint words, Word0 through Word12, as public mutable fields. Because it is a
/// struct, passing it by value hands the callee a copy, and changes made there do not reach the
/// caller.
/// </summary>
internal struct ShaState
{
    /// <summary>
    /// DebuggerBrowsableState.Never hides a field from debugger variable windows only; code can
    /// still read and write it. Every field in this struct and in LinkEntry carries the same
    /// attribute.
    /// </summary>
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    public uint Word0;
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    public uint Word1;
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    public uint Word2;
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    public uint Word3;
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    public uint Word4;
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    public uint Word5;
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    public uint Word6;
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    public uint Word7;
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    public uint Word8;
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    public uint Word9;
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    public uint Word10;
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    public uint Word11;
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    public uint Word12;
}

internal interface INameProvider
{
    string Name();
}

/// <summary>
/// The buffer, offset and count describe a slice of the caller's array, and position is a separate
/// int passed alongside it.
/// </summary>
internal interface IBufferWriter2
{
    void Write(int position, byte[] buffer, int offset, int count);
}

/// <summary>
/// An implementer must provide every member of IRowCursor and FormulaCopy as well as the two
/// methods declared here.
/// </summary>
internal interface IScalable2 : IRowCursor, FormulaCopy
{
    void EnsureOwnArray();
    /// <summary>
    /// The element is typed as FormulaValue2, so anything stored here must implement that whole
    /// contract.
    /// </summary>
    bool SetElementAt(int index, FormulaValue2 value);
}

/// <summary>
/// Compared with BlockCipher2, ProcessBlock here returns a byte array rather than writing into a
/// caller-supplied output. Offset and Length are plain int queries.
/// </summary>
internal interface CipherBase5
{
    string AlgorithmName();
    /// <summary>
    /// This method is named Initialize, while BlockCipher2, CipherBase3 and IBinaryCodec name
    /// theirs Init. A class serving both kinds of interface therefore needs both methods.
    /// </summary>
    void Initialize(bool forEncryption, CipherParameters parameters);
    int Offset();
    int Length();
    byte[] ProcessBlock(byte[] input, int offset, int length);
}

internal interface BlockCipher2
{
    string AlgorithmName();
    void Init(bool forEncryption, CipherParameters parameters);
    int Count();
    /// <summary>
    /// The output array and outOffset come from the caller. The int result is the only size the
    /// signature reports back.
    /// </summary>
    int ProcessBlock(byte[] input, int inOffset, byte[] output, int outOffset);
}

/// <summary>
/// Pairs a uint with a ushort. Both fields are internal and hidden from debugger windows in the
/// same way as ShaState's.
/// </summary>
internal struct LinkEntry
{
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    internal uint Position;
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    internal ushort Flags;
}

internal interface IKeyMaterial
{
    byte[] PublicKey();
    byte[] PrivateKey();
}

/// <summary>
/// FormulaValue2.Visit takes one of these, which is how a value reaches an object of this type.
/// Accept receives a FormulaValue2 and Current hands one back.
/// </summary>
internal interface NodeBase
{
    int GetPriority();
    bool Accept(FormulaValue2 value);
    FormulaValue2 Current();
    bool AtEnd();
}

/// <summary>
/// Both FormulaValue2 and Token2 extend this interface, so a parameter typed IFormulaToken accepts
/// either kind.
/// </summary>
internal interface IFormulaToken
{
    byte PeekByte();
    ValueKind6 Peek();
}

/// <summary>
/// Most members take the source as a char[] together with a FormulaParser3, and Resolve and
/// ReduceWith also take a FrameBuffer. Because many members return Token2, calls can be chained.
/// ReduceTo is the one member that yields a FormulaValue2.
/// </summary>
internal interface Token2 : IFormulaToken
{
    bool IsTerminal();
    bool CanContinue();
    bool IsEmpty();
    bool ReportError(Token2 token, FormulaParser3 parser);
    /// <summary>
    /// The overload with only a StringBuilder gets no source array or parser, so whatever it
    /// appends has to come from the token's own state.
    /// </summary>
    void AppendTo(StringBuilder builder);
    void AppendTo(char[] source, FormulaParser3 parser, StringBuilder builder);
    Token2 ResolveSelf(char[] source, FormulaParser3 parser);
    Token2 Resolve(char[] source, FormulaParser3 parser, FrameBuffer frame);
    Token2 ReduceWith(char[] source, FormulaParser3 parser, FrameBuffer frame);
    FormulaValue2 ReduceTo(char[] source, FormulaParser3 parser);
    /// <summary>
    /// Index and FromIndex both deal in an int, with FromIndex mapping one back to a Token2.
    /// </summary>
    int Index();
    Token2 FromIndex(int index);
    Token2 Reset();
    /// <summary>
    /// Accept returns a Token2, while VisitChildren returns nothing for the same filter type.
    /// </summary>
    Token2 Accept(PassThroughFilter filter);
    void VisitChildren(PassThroughFilter filter);
}

/// <summary>
/// Item takes no index, unlike ICurveMultiplier.Item(int).
/// </summary>
internal interface FormatRecordBase
{
    int Count();
    BlockCipherParams Item();
}

internal interface StreamBase
{
    void SetInput(ByteSequenceBase input);
    IByteStream Source();
    int Transform(byte[] buffer, int offset, int count);
}

/// <summary>
/// Inheriting IComparable obliges every implementer to supply CompareTo(object) in addition to the
/// members below.
/// </summary>
internal interface FormulaValue2 : IFormulaToken, IComparable
{
    ValueKind4 GetValueKind();
    object GetRawValue();
    bool IsNumeric();
    bool IsScalar();
    bool IsText();
    bool IsBoolean();
    bool IsError();
    bool IsReference();
    bool IsArea();
    bool IsName();
    bool IsVolatile();
    object GetValue(EvalContext3 context);
    ValueKind6 GetKind(EvalContext3 context);
    void Clear();
    /// <summary>
    /// Overloads the parameterless IsNumeric. One answer needs no evaluation context and the other
    /// is computed against an EvalContext3.
    /// </summary>
    bool IsNumeric(EvalContext3 context);
    void AppendTo(StringBuilder builder, FormatOptions options);
    string Format(FormatOptions options);
    FormulaValue2 ToScalar(EvalContext3 context);
    FormulaValue2 ToSingleValue(EvalContext3 context);
    FormulaValue2 Dereference(EvalContext3 context);
    NumberValue ToNumber(EvalContext3 context, ConversionMode mode);
    StringValue2 ToStringValue(EvalContext3 context);
    BoolValue CastTo(EvalContext3 context);
    /// <summary>
    /// These queries take an int index with the context, so a single value can answer per element.
    /// </summary>
    bool HasNumberAt(EvalContext3 context, int index);
    bool HasTextAt(EvalContext3 context, int index);
    bool HasErrorAt(EvalContext3 context, int index);
    long GetLongAt(EvalContext3 context, int index);
    /// <summary>
    /// GetItem, GetRow and GetColumn share one shape: an int[] of indices, the context and an int
    /// of flags.
    /// </summary>
    FormulaValue2 GetItem(int[] indices, EvalContext3 context, int flags);
    FormulaValue2 GetRow(int[] indices, EvalContext3 context, int flags);
    FormulaValue2 GetColumn(int[] indices, EvalContext3 context, int flags);
    Cursor2 GetCursor(EvalContext3 context, int index);
    bool HasValue();
    void SetFlags(int flags);
    CalcCache GetFormat();
    void SetFormat(CalcCache cache);
    bool IsScalarAt(EvalContext3 context, int index);
    bool IsArray();
    bool IsMissing();
    bool IsSameAs(FormulaValue2 other);
    AccessKind GetAccess(EvalContext3 context, int index);
    /// <summary>
    /// Takes the public Aspose.Cells.Workbook type in addition to the context and index.
    /// </summary>
    FormulaValue2 ResolveIn(EvalContext3 context, int index, Aspose.Cells.Workbook workbook);
    FormulaValue2 Combine(FormulaValue2 other);
    CacheKind GetCacheKind(EvalContext3 context, bool flag);
    bool CanCache(EvalContext3 context, bool flag);
    bool IsInRange(EvalContext3 context, int row, int column, bool flag);
    FormulaValue2 GetAt(int index);
    void Normalize();
    /// <summary>
    /// Takes EvalContext2, whereas the other context-bound members here take EvalContext3.
    /// </summary>
    Token2 Coerce(EvalContext2 context);
    void Visit(NodeBase node);
}

internal interface ProxyBase
{
    bool IsSet();
}

internal interface PairBase
{
    EncryptionOptions Header();
    TypedValue2 Footer();
}

/// <summary>
/// Members come in primary and secondary pairs with identical signatures, each pair taking either a
/// ushort checksum or an offset and count into a buffer.
/// </summary>
internal interface BinaryRecordBase2
{
    int PrimaryBlockSize();
    int SecondaryBlockSize();
    void AppendPrimaryChecksum(byte[] buffer, ushort checksum);
    void AppendSecondaryChecksum(byte[] buffer, ushort checksum);
    void AppendPrimaryRange(byte[] buffer, int offset, int count);
    void AppendSecondaryRange(byte[] buffer, int offset, int count);
}

/// <summary>
/// Returns object, so callers must cast the result to whatever type they expect.
/// </summary>
internal interface IDataEncoder
{
    object Create(bool forEncryption, CipherParameters parameters);
}

internal interface IBlockFactory
{
    KeyMaterial2 Load(byte[] data);
}

/// <summary>
/// Scope returns a BaseVisitor, whose Merge takes an IPoint and returns an IPoint.
/// </summary>
internal interface IPointCodec
{
    BaseVisitor Scope();
    bool IsScoped();
}

internal interface BaseVisitor
{
    IPoint Merge(IPoint point);
}

/// <summary>
/// Each Visit overload returns a bool. Source hands back an EvalContext2.
/// </summary>
internal interface FormulaVisitor
{
    bool Visit(Aspose.Cells.Worksheet sheet);
    bool Visit(ActionKind action);
    bool Visit(byte[] data, int offset, int count);
    byte[] GetData();
    bool HasData();
    bool IsReadOnly();
    EvalContext2 Source();
}

/// <summary>
/// Declares 51 parameterless bool callbacks. An implementer must define all of them, and because
/// none takes arguments, any data they use has to come from the implementer's own state.
/// </summary>
internal interface ExpressionSource2
{
    bool OnExp();
    bool OnTbl();
    bool OnAdd();
    bool OnSub();
    bool OnMul();
    bool OnDiv();
    bool OnPower();
    bool OnConcat();
    bool OnLessThan();
    bool OnLessEqual();
    bool OnEqual();
    bool OnGreaterEqual();
    bool OnGreaterThan();
    bool OnNotEqual();
    bool OnIntersect();
    bool OnUnion();
    bool OnRange();
    bool OnUnaryPlus();
    bool OnUnaryMinus();
    bool OnPercent();
    bool OnParen();
    bool OnMissingArg();
    bool OnStr();
    bool OnExtended();
    bool OnAttr();
    bool OnErr();
    bool OnBool();
    bool OnInt();
    bool OnNum();
    bool OnArray();
    bool OnFunc();
    bool OnFuncVar();
    bool OnName();
    bool OnRef();
    bool OnArea();
    bool OnMemArea();
    bool OnMemErr();
    bool OnMemNoMem();
    bool OnMemFunc();
    bool OnRefErr();
    bool OnAreaErr();
    bool OnRefN();
    bool OnAreaN();
    bool OnMemAreaN();
    bool OnMemNoMemN();
    bool OnNameX();
    bool On3dRef();
    bool OnArea3d();
    bool OnRefErr3d();
    bool OnAreaErr3d();
    bool ReportUnsupported();
}

internal interface StyleCacheBase
{
    void Apply(int row, int column, CellFormatState3 state, Aspose.Cells.StyleModifyFlag flag);
}

/// <summary>
/// The two Compute overloads differ only by the RandomSource3 argument. Generate takes that same
/// random source.
/// </summary>
internal interface BlockParams
{
    int GetInputSize();
    byte[] Process(byte[] input);
    int GetOutputSize();
    byte[] Reverse(byte[] input);
    int Compute(byte[] first, byte[] second, byte[] output);
    int Compute(byte[] first, byte[] second, byte[] output, RandomSource3 random);
    void Generate(byte[] first, byte[] second, RandomSource3 random);
    int Size();
    int Offset();
}

/// <summary>
/// GetChild returns CertificateSource again, so results can be navigated recursively. SerialNumber
/// uses the BouncyCastle BigInteger type, and the kind arguments are short values.
/// </summary>
internal interface CertificateSource
{
    CipherProcessor GetProcessor(int index);
    IOpener GetOpener(short kind);
    IStreamAccess GetStream(int index);
    byte[] GetEncoded();
    byte[] GetExtension(ObjectIdentifier oid);
    Org.BouncyCastle.Math.BigInteger SerialNumber();
    string GetName();
    WritableContent Algorithm();
    short Version();
    bool Supports(short kind);
    bool Allows(short kind);
    CertificateSource GetChild(int index);
}

internal interface Content
{
    byte[] GetBlob();
    void SetBlob(byte[] blob);
    Decoder Encoder();
}

[InterfaceOnly]
internal interface IStreamLoader
{
    bool IsLoaded();
    void WriteTo(IMessageWriter writer);
    void Load(Stream stream);
    int Length();
    bool Matches(object other);
    int Position();
    string Name();
    ByteSequence2 Metadata();
    byte[] Bytes();
    void Save(Stream stream);
}

/// <summary>
/// Column queries take a single column, cell queries take a row and column, and the last two
/// members take int arrays.
/// </summary>
internal interface CellFormatBuffer
{
    bool HasColumnWidth(int column);
    double GetColumnWidth(int column);
    int Rows(int column);
    double GetColumnInches(int column);
    double GetCellPercentage(int row, int column);
    int GetCellPixels(int row, int column);
    double GetCellWidthUnits(int row, int column);
    void FillCellPixels(int[] values);
    void ScalePercentRange(int[] values);
}

/// <summary>
/// Maps between a double value and an int index in both directions.
/// </summary>
internal interface ConverterBase
{
    int ToIndex(double value);
    double ToValue(int index);
}

/// <summary>
/// Shares GetCipher returning object with FormulaContext2, and both produce an IByteReader from
/// byte input.
/// </summary>
internal interface IBuilder2
{
    object GetCipher();
    IByteReader TransformBlock(byte[] input, int offset, int length);
}

internal interface AlgorithmSpec
{
    void Attach(CipherParameters parameters);
    string AlgorithmName();
    int Length();
    void ProcessByte(byte input);
    void ProcessBytes(byte[] input, int offset, int length);
    /// <summary>
    /// Takes the output array and a start offset and returns an int.
    /// </summary>
    int DoFinal(byte[] output, int offset);
    void Flush();
}

internal interface FormulaContext2
{
    object GetCipher();
    IByteReader Create(byte[] data);
}

/// <summary>
/// Getters and setters are method overloads rather than properties. Pairs such as ImageData,
/// Rotation, Tiled, OffsetX and CropLeft share one name, while Border and Placement, Font and
/// StretchMode, and Color and FillType match only by type. The interface also extends IDisposable.
/// </summary>
internal interface IConfigBlock : IDisposable
{
    byte[] ImageData();
    void ImageData(byte[] data);
    int Rotation();
    void Rotation(int rotation);
    bool Tiled();
    void Tiled(bool tiled);
    double OffsetX();
    void OffsetX(double value);
    double OffsetY();
    void OffsetY(double value);
    double ScaleX();
    void ScaleX(double value);
    double ScaleY();
    void ScaleY(double value);
    RectangleAlignCode Border();
    void Placement(RectangleAlignCode alignment);
    MirrorCode Font();
    void StretchMode(MirrorCode mode);
    FillPictureCode Color();
    void FillType(FillPictureCode fillType);
    double CropLeft();
    void CropLeft(double value);
    double CropRight();
    void CropRight(double value);
    double Margin();
    void CropTop(double value);
    double Padding();
    void CropBottom(double value);
    double Spacing();
    void Scale(double value);
}

/// <summary>
/// Encoding and decoding are symmetric: each has a ratio query and a method taking input and output
/// arrays with offsets and returning an int.
/// </summary>
internal interface ICipherTransform
{
    int GetEncodeRatio();
    int Encode(byte[] input, int inOffset, int length, byte[] output, int outOffset);
    int GetDecodeRatio();
    int Decode(byte[] input, int inOffset, int length, byte[] output, int outOffset);
}

/// <summary>
/// ReadAt returns its byte through an out parameter, which the implementer must assign. WriteAt
/// takes its byte by ref, which lets the implementer read and also reassign the caller's variable.
/// Clone returns the same interface.
/// </summary>
internal interface WriterBase : IDisposable
{
    int Count();
    void ReadAt(int index, out byte value);
    void WriteAt(int index, ref byte value);
    void Clear();
    WriterBase Clone();
}

internal interface IRequestHandler
{
    ICipher Create(IBlobReader reader);
}

internal interface ITextBuffer
{
    int Read();
    int Read(char[] buffer, int length);
}

/// <summary>
/// The second overload adds a long position ahead of the data.
/// </summary>
internal interface IByteSink
{
    void Write(byte[] data);
    void Write(long position, byte[] data);
}

internal interface IStateHandler
{
    void Sign(byte[] data);
    void Verify(byte[] data);
}

/// <summary>
/// Each matcher takes a char array and a start index and returns either an int or a FormatToken.
/// The AM and PM matchers also receive a StringBuilder.
/// </summary>
internal interface ConnectionHandler
{
    void ResetDateSeen();
    int MatchPositiveSign(char[] chars, int index);
    int MatchNegativeSign(char[] chars, int index);
    int MatchPercentSymbol(char[] chars, int index, bool flag);
    int MatchCurrencySymbol(char[] chars, int index, bool flag);
    int Skip(char[] chars, int index);
    int Count(char[] chars, int index);
    FormatToken Token(char[] chars, int index);
    FormatToken MatchCjkDateUnit(char[] chars, int index, int kind);
    int MatchAmDesignator(char[] chars, int index, StringBuilder builder);
    int MatchPmDesignator(char[] chars, int index, StringBuilder builder);
    int Consume(char[] chars, int index);
}

internal interface IMapper
{
    StateBase Resolve(StateBase state);
}

internal interface ICurveMultiplier
{
    int Count();
    IPoint GetPoint(int index);
    IPoint Item(int index);
}

/// <summary>
/// Declares Dispose without extending IDisposable, so a using statement does not accept a variable
/// of this type.
/// </summary>
internal interface WorkerTask
{
    void Dispose();
}

internal interface ISheetReader
{
    CellCollection Style();
    int ColumnIndex();
    int RowIndex();
    Aspose.Cells.Row Row();
    Aspose.Cells.Cell Cell();
    TreeNode Format();
    CellRecord4 Value();
}

/// <summary>
/// ProcessByte returns its result directly, while ProcessBytes writes into a caller-supplied output
/// array at outOffset.
/// </summary>
internal interface CipherBase3
{
    string AlgorithmName();
    void Init(bool forEncryption, CipherParameters parameters);
    byte ProcessByte(byte input);
    void ProcessBytes(byte[] input, int inOffset, int length, byte[] output, int outOffset);
    void Flush();
}

/// <summary>
/// Next returns the same interface, so streams can be walked one after another.
/// </summary>
internal interface IBlockStream2
{
    void Write(byte[] buffer, int offset, int count);
    byte[] ReadAll();
    IBlockStream2 Next();
    void Rewind();
}

internal interface IFieldElement
{
    Org.BouncyCastle.Math.BigInteger Value();
    int Bits();
}

/// <summary>
/// IExtensionElement already inherits IFieldElement, so listing IFieldElement again adds no
/// members. One implementation satisfies both.
/// </summary>
internal interface ElementBase : IExtensionElement, IFieldElement
{
    ICountedIndices Exponent();
}

internal interface IExtensionElement : IFieldElement
{
    IFieldElement Scaled();
    int Scale();
}

internal sealed class EncodedIndex : ItemOperand
{
    /// <summary>
    /// Being readonly, this array reference can only be assigned in an initializer or a
    /// constructor. The contents of the array can still be changed.
    /// </summary>
    private readonly byte[] data;
}

internal interface IStatusSource
{
    bool IsValid();
    int Minimum();
    int Maximum();
}
