/// <summary>
/// Reads a list of string labels and a matching list of boolean flags from a named-value map. Each
/// of the two entries may be a single value or an array. Load runs LoadLabels first because that
/// method sizes both arrays. LoadFlags then fills the existing flags array without resizing it.
/// </summary>
internal sealed class LabelFlagSet
{
  private readonly INamedValueMap source;
  private string[] labels;
  private bool[] flags;
  internal LabelFlagSet()
  {
    // The parameterless constructor leaves source null and both arrays empty.
    SetLabels(new string[0]);
    SetFlags(new bool[0]);
  }
  internal LabelFlagSet(INamedValueMap source)
  {
    this.source = source;
    Load();
  }
  public string[] GetLabels()
  {
    return labels;
  }
  private void SetLabels(string[] value)
  {
    labels = value;
  }
  public bool[] GetFlags()
  {
    return flags;
  }
  private void SetFlags(bool[] value)
  {
    flags = value;
  }
  private void Load()
  {
    LoadLabels();
    LoadFlags();
  }
  private void LoadFlags()
  {
    // With no labels there is nothing to flag, so the flags entry is never read.
    if (GetFlags().Length == 0)
    {
      return;
    }
    int index, fillIndex;
    // A missing flags entry, or one that is neither a boolean nor an array, turns every flag on.
    if (!source.ContainsKey(StringDecoder2.GetString(1580727373)) || !source[StringDecoder2.GetString(1580727373)].HasFwk() && !source[StringDecoder2.GetString(1580727373)].HasSdl())
    {
      for (fillIndex = 0; fillIndex < GetFlags().Length; fillIndex++)
      {
        GetFlags()[fillIndex] = true;
      }
      return;
    }
    int valueIndex;
    IMutableNodeList items;
    if (source[StringDecoder2.GetString(1580727373)].HasFwk())
    {
      // A single boolean is copied to every flag.
      bool value = source[StringDecoder2.GetString(1580727373)].GetFwk().GetValue();
      for (valueIndex = 0; valueIndex < GetFlags().Length; valueIndex++)
      {
        GetFlags()[valueIndex] = value;
      }
      return;
    }
    if (source[StringDecoder2.GetString(1580727373)].HasSdl())
    {
      items = source[StringDecoder2.GetString(1580727373)].GetSdl();
      for (index = 0; index < GetFlags().Length; index++)
      {
        // Flags past the end of the array default to true, and extra array items are ignored. For
        // example, three labels with a one-element array of v give [v, true, true].
        if (index < items.GetCount())
        {
          GetFlags()[index] = items[index].GetFwk().GetValue();
        }
        else
        {
          GetFlags()[index] = true;
        }
      }
    }
  }
  private void LoadLabels()
  {
    if (!source.ContainsKey(StringDecoder2.GetString(1580566002)) || !source[StringDecoder2.GetString(1580566002)].HasYuv() && !source[StringDecoder2.GetString(1580566002)].HasSdl())
    {
      SetLabels(new string[0]);
      SetFlags(new bool[0]);
      return;
    }
    if (source[StringDecoder2.GetString(1580566002)].HasYuv())
    {
      // A single string becomes a one-label list. Its flag starts false until LoadFlags sets it.
      SetLabels(new string[1]);
      SetFlags(new bool[1]);
      GetLabels()[0] = source[StringDecoder2.GetString(1580566002)].GetYuv().GetValue();
      return;
    }
    if (source[StringDecoder2.GetString(1580566002)].HasSdl())
    {
      IMutableNodeList items = source[StringDecoder2.GetString(1580566002)].GetSdl();
      // Both arrays get the item count, which keeps labels and flags the same length.
      SetLabels(new string[items.GetCount()]);
      SetFlags(new bool[items.GetCount()]);
      for (int index = 0; index < items.GetCount(); index++)
      {
        GetLabels()[index] = items[index].GetYuv().GetValue();
      }
    }
  }
}
