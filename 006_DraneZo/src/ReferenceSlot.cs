/*
 * Pairs a fixed enabled flag with a ContentBuffer2 handle that stays null until SetHandle assigns
 * it.
 */
#nullable disable
internal sealed class ReferenceSlot
{
  internal readonly bool IsEnabled;
  private ContentBuffer2 handle;

  internal ReferenceSlot(bool isEnabled) => this.IsEnabled = isEnabled;

  internal ContentBuffer2 GetHandle() => this.handle;

  internal void SetHandle(ContentBuffer2 value) => this.handle = value;
}
