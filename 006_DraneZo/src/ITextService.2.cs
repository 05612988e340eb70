/*
 * Text helper that decodes bytes by encoding kind, keeps a string-to-string store, reads and
 * writes text on streams, hashes streams, formats int ranges and supplies an encoder and
 * separator.
 */
#nullable disable
internal interface ITextService
{
  TextEncoder GetEncoder();

  string DecodeRaw(byte[] p0, EncodingKind p1, string p2);

  string Decode(byte[] p0, EncodingKind p1, string p2);

  bool TryGetValue(string p0, ref string p1);

  void Store(string p0, string p1);

  string ReadText(System.IO.Stream p0, string p1);

  void WriteText(System.IO.Stream p0, string p1);

  string FormatRange(int p0, int p1);

  string ComputeHash(System.IO.Stream p0, string p1);

  string GetSeparator();
}
