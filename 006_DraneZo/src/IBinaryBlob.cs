/// <summary>
/// Binary content offering its bytes, hash, compression flag, length and a vsy reader.
/// </summary>
[ExtensionKind((ElementKind)2)]
internal interface IBinaryBlob {
    byte[] GetBytes();
    byte[] GetHash();
    bool IsCompressed();
    vsy GetReader();
    int GetLength();
}
