using System.IO;
using System.Threading.Tasks;

/// <summary>
/// Writes and reads PDF primitives; most writers return a long, while End calls return nothing.
/// </summary>
internal interface IDataWriter
{
    long WriteBoolean(IBinaryWriter writer, bool value);
    long WriteName(IBinaryWriter writer, string name);
    long WriteComment(IBinaryWriter writer, string comment);
    long WriteNull(IBinaryWriter writer);
    long WriteNumber(IBinaryWriter writer, double value);
    long WriteNumber(IBinaryWriter writer, long value);
    /// <summary>
    /// Full overload choosing hex or literal form; PDF string encryption is keyed by object number
    /// and generation, which are nullable here.
    /// </summary>
    long WriteString(IBinaryWriter writer, string value, bool hex, bool literal, IEncryptionSettings encryption, int? objectNumber, int? generation);
    long WriteString(IBinaryWriter writer, string value);
    long WriteHexString(IBinaryWriter writer, string value);
    long WriteReference(IBinaryWriter writer, int objectNumber, int generation);
    void WriteStream(IBinaryWriter writer, Stream stream);
    /// <summary>
    /// Each Begin needs its matching End, or the output is left with unbalanced PDF delimiters.
    /// </summary>
    long BeginArray(IBinaryWriter writer);
    void EndArray(IBinaryWriter writer);
    long BeginDictionary(IBinaryWriter writer);
    void EndDictionary(IBinaryWriter writer);
    long BeginObject(IBinaryWriter writer, int objectNumber, int generation);
    void EndObject(IBinaryWriter writer);
    /// <summary>
    /// Async forms take the same arguments and return the same values as the synchronous writers.
    /// </summary>
    Task<long> WriteBooleanAsync(IBinaryWriter writer, bool value);
    Task<long> WriteNameAsync(IBinaryWriter writer, string name);
    Task<long> WriteCommentAsync(IBinaryWriter writer, string comment);
    Task<long> WriteNullAsync(IBinaryWriter writer);
    Task<long> WriteNumberAsync(IBinaryWriter writer, double value);
    Task<long> WriteNumberAsync(IBinaryWriter writer, long value);
    Task<long> WriteStringAsync(IBinaryWriter writer, string value, bool hex, bool literal, IEncryptionSettings encryption, int? objectNumber, int? generation);
    Task<long> WriteStringAsync(IBinaryWriter writer, string value);
    Task<long> WriteHexStringAsync(IBinaryWriter writer, string value);
    Task<long> WriteReferenceAsync(IBinaryWriter writer, int objectNumber, int generation);
    Task WriteStreamAsync(IBinaryWriter writer, Stream stream);
    Task<long> BeginArrayAsync(IBinaryWriter writer);
    Task EndArrayAsync(IBinaryWriter writer);
    Task<long> BeginDictionaryAsync(IBinaryWriter writer);
    Task EndDictionaryAsync(IBinaryWriter writer);
    Task<long> BeginObjectAsync(IBinaryWriter writer, int objectNumber, int generation);
    Task EndObjectAsync(IBinaryWriter writer);
    bool ReadBoolean(IStreamReader reader);
    string ReadName(IStreamReader reader);
    string ReadString(IStreamReader reader);
    void ReadNull(IStreamReader reader);
    /// <summary>
    /// Returns double?, so a missing number can be told apart from zero.
    /// </summary>
    double? ReadNumber(IStreamReader reader);
    string ReadKeyword(IStreamReader reader);
    string ReadComment(IStreamReader reader);
    /// <summary>
    /// Try pattern: check the result before using the out numbers.
    /// </summary>
    bool TryReadReference(IStreamReader reader, out int objectNumber, out int generation);
    DataBlock ReadStream(IStreamReader reader, long length);
    void ReadArrayStart(IStreamReader reader);
    void ReadArrayEnd(IStreamReader reader);
    void ReadDictionaryStart(IStreamReader reader);
    void ReadDictionaryEnd(IStreamReader reader);
    void ReadObjectStart(IStreamReader reader, out int objectNumber, out int generation);
    void ReadObjectEnd(IStreamReader reader);
    /// <summary>
    /// prefix and escaped are passed by ref, so callers must initialise them; name is out.
    /// </summary>
    void SplitName(string text, ref string prefix, out string name, ref bool escaped);
    bool IsCompatible(PdfObjectType left, PdfObjectType right, int depth);
}
