/// <summary>
/// Writes a fixed command sequence through the context's encoder: a first byte chosen by the clip
/// flag, then constant bytes, a zero 16-bit value, a rectangle, another byte pair and the 32-bit
/// value 1.
/// </summary>
internal sealed class ModeCommandSender : ContextHolder4
{
  public void SendModeCommands(bool clip)
  {
    PathEncoder2 encoder = this.GetContextData();
    encoder.WriteByte(clip ? 67 : 70);
    this.GetContextData().WriteByte(87);
    this.GetContextData().WriteByte(83);
    this.GetContextData().WriteByte(11);
    this.GetContextData().WriteInt16(0);
    this.GetContextData().WriteRectangle(0, 20000, 0, 12000);
    this.GetContextData().WriteByte(0);
    this.GetContextData().WriteByte(24);
    this.GetContextData().WriteInt32(1);
  }
}
