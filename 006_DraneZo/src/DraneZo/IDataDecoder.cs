/*
 * Decoding contract in the Try pattern: each method returns success and outputs an sq.
 */
#nullable disable
namespace DraneZo;

internal interface IDataDecoder
{
  bool TryDecode(byte[] arg0, out sq arg1);

  bool TryDecodeWith(byte[] arg0, string arg1, out sq arg2);

  bool TryParse(byte[] arg0, out sq arg1);
}
