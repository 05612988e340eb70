/*
 * Declares a writer and reader for a token format. Each value kind has a Write method on an
 * IByteWriter, an Async twin, and a Read method on an IStreamReader2. The value kinds are boolean,
 * comment, name, null, number, string, indirect reference and stream. Arrays, dictionaries and
 * objects are written as Begin/End pairs: the Begin call returns a long, the End call returns
 * nothing, and contents are emitted between them. Indirect references and objects take two ints
 * when written and return objectNumber and generation through out parameters when read.
 */
using System;
internal interface ConverterBase {
    long WriteBoolean(IByteWriter grip, bool newMapAllocation);
    long WriteComment(IByteWriter grip, string fileName);
    long WriteName(IByteWriter grip, string filePath);
    long WriteNull(IByteWriter grip);
    long WriteNumber(IByteWriter grip, double value);
    long WriteNumber(IByteWriter grip, long value);
    /// <summary>
    /// Unlike the other writers, this one also takes two flags, a security handler, and two
    /// Nullable&lt;int&gt; positions that may hold no value.
    /// </summary>
    long WriteStringValue(IByteWriter grip, string filePath, bool optimizeForWeb, bool removeUnusedObjects, ISecurityHandler saveFormat, Nullable<int> selstart, Nullable<int> selend);
    long WriteEscapedString(IByteWriter grip, string filePath);
    long WriteHeader(IByteWriter grip, string fileName);
    long WriteIndirectReference(IByteWriter grip, int width, int height);
    void WriteStream(IByteWriter grip, System.IO.Stream stream);
    long BeginArray(IByteWriter grip);
    void EndArray(IByteWriter grip);
    long BeginDictionary(IByteWriter grip);
    void EndDictionary(IByteWriter grip);
    long BeginObject(IByteWriter grip, int width, int height);
    void EndObject(IByteWriter grip);
    /// <summary>
    /// Each Async method mirrors the synchronous method with the same parameters; long results
    /// become Task&lt;long&gt; and void results become Task.
    /// </summary>
    System.Threading.Tasks.Task<long> WriteBooleanAsync(IByteWriter grip, bool newMapAllocation);
    System.Threading.Tasks.Task<long> WriteCommentAsync(IByteWriter grip, string fileName);
    System.Threading.Tasks.Task<long> WriteNameAsync(IByteWriter grip, string filePath);
    System.Threading.Tasks.Task<long> WriteNullAsync(IByteWriter grip);
    System.Threading.Tasks.Task<long> WriteNumberAsync(IByteWriter grip, double value);
    System.Threading.Tasks.Task<long> WriteNumberAsync(IByteWriter grip, long value);
    System.Threading.Tasks.Task<long> WriteStringValueAsync(IByteWriter grip, string filePath, bool optimizeForWeb, bool removeUnusedObjects, ISecurityHandler saveFormat, Nullable<int> selstart, Nullable<int> selend);
    System.Threading.Tasks.Task<long> WriteEscapedStringAsync(IByteWriter grip, string filePath);
    System.Threading.Tasks.Task<long> WriteHeaderAsync(IByteWriter grip, string fileName);
    System.Threading.Tasks.Task<long> WriteIndirectReferenceAsync(IByteWriter grip, int width, int height);
    System.Threading.Tasks.Task WriteStreamAsync(IByteWriter grip, System.IO.Stream stream);
    System.Threading.Tasks.Task<long> BeginArrayAsync(IByteWriter grip);
    System.Threading.Tasks.Task EndArrayAsync(IByteWriter grip);
    System.Threading.Tasks.Task<long> BeginDictionaryAsync(IByteWriter grip);
    System.Threading.Tasks.Task EndDictionaryAsync(IByteWriter grip);
    System.Threading.Tasks.Task<long> BeginObjectAsync(IByteWriter grip, int width, int height);
    System.Threading.Tasks.Task EndObjectAsync(IByteWriter grip);
    bool ReadBoolean(IStreamReader2 reader);
    string ReadString(IStreamReader2 reader);
    string ReadName(IStreamReader2 reader);
    void ReadNull(IStreamReader2 reader);
    /// <summary>
    /// Returns Nullable&lt;double&gt;, so a caller has to test for a missing value before using the
    /// number.
    /// </summary>
    Nullable<double> ReadNumber(IStreamReader2 reader);
    string ReadRawToken(IStreamReader2 reader);
    string ReadComment(IStreamReader2 reader);
    /// <summary>
    /// Unlike ReadObjectStart, which returns nothing, this reports through a bool alongside the
    /// same two out numbers.
    /// </summary>
    bool TryReadIndirectReference(IStreamReader2 reader, out int objectNumber, out int generation);
    /// <summary>
    /// The length comes from the caller rather than being returned, so it has to be known before
    /// the stream is read.
    /// </summary>
    PdfRawStream ReadStream(IStreamReader2 reader, long length);
    void ReadArrayStart(IStreamReader2 reader);
    void SkipCharacter(IStreamReader2 reader);
    void ReadDictionaryStart(IStreamReader2 reader);
    void ReadDictionaryEnd(IStreamReader2 reader);
    void ReadObjectStart(IStreamReader2 reader, out int objectNumber, out int generation);
    void ReadObjectEnd(IStreamReader2 reader);
    /// <summary>
    /// text is input only; result and flag are ref, so their incoming values are passed in and may
    /// be replaced; remainder is out and must be assigned by any implementation.
    /// </summary>
    void UnescapePdfString(string text, ref string result, out string remainder, ref bool flag);
    bool IsKindCompatible(PdfObjectKind expected, PdfObjectKind actual, int depth);
}
