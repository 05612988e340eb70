/// <summary>
/// Binary block that exposes its data, header, compression flag, kind and length.
/// </summary>
internal interface IBinaryBlock { byte[] GetData(); byte[] GetHeader(); bool IsCompressed(); pon GetKind(); int GetLength(); }
