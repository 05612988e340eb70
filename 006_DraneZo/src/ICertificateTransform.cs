using DraneZo;

/// <summary>
/// Takes raw certificate bytes and returns transformed bytes, both as plain byte arrays.
/// </summary>
internal interface ICertificateTransform {
    byte[] Transform(byte[] cert);
}
