/*
 * Declares a byte transformer with identifier, direction-flagged initialization, buffered count,
 * completion check, offset-based transform and finish.
 */
using System.CodeDom.Compiler;
#nullable disable
internal interface IStreamEncoder
{
  string GetIdentifier();

  void Initialize(bool forEncoding, EncodingState state);

  int GetBufferedCount();

  bool IsComplete();

  int Transform(byte[] input, int inputOffset, byte[] output, int outputOffset);

  void Finish();
}
