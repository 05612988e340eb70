/*
 * Writes and reads PDF syntax tokens, from booleans, names, keywords, null, numbers and literal or
 * hex strings to references, streams, arrays, dictionaries and indirect objects, over binary
 * writers and readers. Every write method has an async twin returning a Task, and value writers
 * return a long while the closing writers return nothing. Arrays, dictionaries and objects get
 * separate start and end methods on both the writing and the reading side. Reading yields plain
 * values, with ReadNumber nullable and TryReadReference reporting success as a bool.
 */
using System.Threading.Tasks;

internal interface IObjectSerializer {
    long WriteBoolean(IBinaryWriter writer, bool value);
    long WriteName(IBinaryWriter writer, string name);
    long WriteKeyword(IBinaryWriter writer, string keyword);
    long WriteNull(IBinaryWriter writer);
    long WriteNumber(IBinaryWriter writer, double value);
    long WriteNumber(IBinaryWriter writer, long value);
    /// <summary>
    /// This overload carries encryption inputs: a crypto settings object plus an object number and
    /// generation that are both nullable.
    /// </summary>
    long WriteString(IBinaryWriter writer, string value, bool isHex, bool encrypt, ICryptoSettings crypto, int? objectNumber, int? generation);
    long WriteString(IBinaryWriter writer, string value);
    long WriteHexString(IBinaryWriter writer, string value);
    /// <summary>
    /// A reference is given by object number and generation, the same pair WriteObjectStart and
    /// ReadObjectStart use.
    /// </summary>
    long WriteReference(IBinaryWriter writer, int objectNumber, int generation);
    void WriteStream(IBinaryWriter writer, System.IO.Stream stream);
    long WriteArrayStart(IBinaryWriter writer);
    void WriteArrayEnd(IBinaryWriter writer);
    long WriteDictionaryStart(IBinaryWriter writer);
    void WriteDictionaryEnd(IBinaryWriter writer);
    long WriteObjectStart(IBinaryWriter writer, int objectNumber, int generation);
    void WriteObjectEnd(IBinaryWriter writer);
    System.Threading.Tasks.Task<long> WriteBooleanAsync(IBinaryWriter writer, bool value);
    System.Threading.Tasks.Task<long> WriteNameAsync(IBinaryWriter writer, string name);
    System.Threading.Tasks.Task<long> WriteKeywordAsync(IBinaryWriter writer, string keyword);
    System.Threading.Tasks.Task<long> WriteNullAsync(IBinaryWriter writer);
    System.Threading.Tasks.Task<long> WriteNumberAsync(IBinaryWriter writer, double value);
    System.Threading.Tasks.Task<long> WriteNumberAsync(IBinaryWriter writer, long value);
    System.Threading.Tasks.Task<long> WriteStringAsync(IBinaryWriter writer, string value, bool isHex, bool encrypt, ICryptoSettings crypto, int? objectNumber, int? generation);
    System.Threading.Tasks.Task<long> WriteStringAsync(IBinaryWriter writer, string value);
    System.Threading.Tasks.Task<long> WriteHexStringAsync(IBinaryWriter writer, string value);
    System.Threading.Tasks.Task<long> WriteReferenceAsync(IBinaryWriter writer, int objectNumber, int generation);
    System.Threading.Tasks.Task WriteStreamAsync(IBinaryWriter writer, System.IO.Stream stream);
    System.Threading.Tasks.Task<long> WriteArrayStartAsync(IBinaryWriter writer);
    System.Threading.Tasks.Task WriteArrayEndAsync(IBinaryWriter writer);
    System.Threading.Tasks.Task<long> WriteDictionaryStartAsync(IBinaryWriter writer);
    System.Threading.Tasks.Task WriteDictionaryEndAsync(IBinaryWriter writer);
    System.Threading.Tasks.Task<long> WriteObjectStartAsync(IBinaryWriter writer, int objectNumber, int generation);
    System.Threading.Tasks.Task WriteObjectEndAsync(IBinaryWriter writer);
    bool ReadBoolean(IBinaryReader reader);
    string ReadName(IBinaryReader reader);
    string ReadKeyword(IBinaryReader reader);
    void ReadNull(IBinaryReader reader);
    /// <summary>
    /// The return type is nullable, so callers must handle a null result.
    /// </summary>
    double? ReadNumber(IBinaryReader reader);
    string ReadString(IBinaryReader reader);
    string ReadHexString(IBinaryReader reader);
    bool TryReadReference(IBinaryReader reader, out int objectNumber, out int generation);
    /// <summary>
    /// Takes the stream length as an argument from the caller and returns a dvi.
    /// </summary>
    dvi ReadStream(IBinaryReader reader, long length);
    void ReadArrayStart(IBinaryReader reader);
    void ReadArrayEnd(IBinaryReader reader);
    void ReadDictionaryStart(IBinaryReader reader);
    void ReadDictionaryEnd(IBinaryReader reader);
    void ReadObjectStart(IBinaryReader reader, out int objectNumber, out int generation);
    void ReadObjectEnd(IBinaryReader reader);
    /// <summary>
    /// Prefix and found are ref, so their incoming values reach the method and may be changed; rest
    /// is out and must be assigned before a normal return.
    /// </summary>
    void SplitToken(string token, ref string prefix, out string rest, ref bool found);
    bool IsCompatible(PdfObjectKind first, PdfObjectKind second, int depth);
}
