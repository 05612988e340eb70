/// <summary>
/// Delegate combining an array of signature sets into one set.
/// </summary>
internal delegate ISignatureSet ItemTransform(ISignatureSet[] items);
