/*
 * Stores the given channel state in the parent's entry map under one fixed key, adding a child if
 * the key exists and setting it otherwise; does nothing without a parent.
 */
using DraneZo;
internal sealed class AnnotationEntryWriter : TextMeasurer7
{
  internal override void WriteStream(IChannelState state)
  {
    if (this.GetParent() == null)
      return;
    INamedValueMap entries = this.GetParent().GetEntries();
    if (entries.ContainsKey(StringDecoder2.GetString(1580228628)))
      entries.AddChild(StringDecoder2.GetString(1580228628), (IStreamObject) state);
    else
      entries.SetChild(StringDecoder2.GetString(1580228628), (IStreamObject) state);
  }
}
