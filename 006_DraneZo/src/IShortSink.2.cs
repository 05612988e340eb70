/// <summary>
/// Accepts one 16-bit signed value per WriteShort call.
/// </summary>
interface IShortSink {
  void WriteShort ( short value ) ; 
}
