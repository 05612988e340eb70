using System;

/// <summary>
/// Converts ECDSA signatures between the DER form and the concatenation of r and s.
/// </summary>
internal static class EcdsaSignatureConverter
{
  /// <summary>
  /// Converts a DER-encoded signature into the concatenation of r and s.
  /// </summary>
  /// <param name="signature">DER-encoded signature data.</param>
  /// <param name="digestSize">Size in bits.</param>
  /// <returns>result</returns>
  internal static byte[] DecodeSignature(byte[] signature, int digestSize)
  {
    var derSequence = new DerNode(signature);

    // The sequence must hold exactly two integers, r and s.
    if (derSequence.dggh() != 2)
    {
      throw new DraneZo.PdfException("Malformed RS signature");
    }

    byte[] r = derSequence[0].dgga();
    byte[] s = derSequence[1].dgga();

    // Each half is digestSize rounded up to whole bytes. For example, 521 bits gives 66 bytes, for
    // a 132-byte output.
    var size = EcdsaSignatureConverter.GetByteLength(digestSize);
    var n = 2 * size;
    var sig = new byte[n];
    byte[] tmp;
    int offset;

    // Shorter values are right-aligned, and the zeroed array supplies the leading padding.
    tmp = EcdsaSignatureConverter.FitToLength(r, size, out offset);
    System.Array.Copy(tmp, 0, sig, offset, tmp.Length);

    tmp = EcdsaSignatureConverter.FitToLength(s, size, out offset);
    System.Array.Copy(tmp, 0, sig, size + offset, tmp.Length);

    return sig;
  }

  private static byte[] FitToLength(byte[] bytes, int length, out int offset)
  {
    if (bytes.Length > length)
    {
      // One extra byte is allowed only if it is DER sign padding: a 0 followed by a byte of at
      // least 0x80. That zero is dropped, and anything else that is too long throws.
      if (bytes.Length != length + 1 || bytes[0] != 0 || bytes[1] < 0x80)
      {
        throw new ArgumentException("Malformed RS signature");
      }

      bytes = DictionaryHelper.cdtr(bytes, 1);
    }

    offset = length - bytes.Length;

    return bytes;
  }

  private static int GetByteLength(int digestSize)
  {
    var myResult = (digestSize + 7) / 8;

    return myResult;
  }

  /// <summary>
  /// Converts the concatenation of r and s into a DER sequence.
  /// </summary>
  /// <param name="sig">Concatenated r and s values.</param>
  /// <returns>The DER sequence.</returns>
  internal static DerNode EncodeSignature(byte[] sig)
  {
    var length = sig.Length / 2;
    var rbytes = DictionaryHelper.cdtr(sig, 0, length);
    var sbytes = DictionaryHelper.cdtr(sig, length, length);

    // 48 is 0x30, the DER SEQUENCE tag.
    var response = new DerNode((byte)48);
    response.dghf(EcdsaSignatureConverter.ToDerInteger(rbytes));
    response.dghf(EcdsaSignatureConverter.ToDerInteger(sbytes));

    return response;
  }

  private static DerNode ToDerInteger(byte[] data)
  {
    // DER integers are minimal and signed. Leading zeros are removed, then a 0 is prepended if the
    // high bit is set, so 00 00 9A becomes 00 9A.
    data = EcdsaSignatureConverter.StripLeadingZeros(data);
    if (data[0] >= 128)
    {
      data = EcdsaSignatureConverter.PrependZero(data);
    }

    var myData = new DerNode(DerTag.Integer, data);

    return myData;
  }

  private static byte[] PrependZero(byte[] data)
  {
    var myData = new byte[data.Length + 1];

    Array.Copy(data, 0, myData, 1, data.Length);

    return myData;
  }

  private static byte[] StripLeadingZeros(byte[] data)
  {
    if (data[0] != 0)
    {
      return data;
    }

    var nonZeroIndex = EcdsaSignatureConverter.IndexOfNonZero(data);

    // An all-zero value becomes a single zero byte, which encodes 0.
    return nonZeroIndex == -1 ? new byte[1] : DictionaryHelper.cdtr(data, nonZeroIndex);
  }

  private static int IndexOfNonZero(byte[] data)
  {
    for (var i = 0; i < data.Length; i++)
    {
      if (data[i] != 0)
      {
        return i;
      }
    }

    // All zero data
    return -1;
  }
}
