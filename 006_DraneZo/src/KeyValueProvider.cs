/*
 * Keeps two strings and exposes them as a two-entry resource list, secondary text first and
 * primary text second, each under its own fixed key; it offers no link entries.
 */
using System.Collections.Generic;

internal sealed  class KeyValueProvider: IResources
{
  
  private string primaryText;

  
  private string secondaryText;

  
  public string GetPrimaryText()
  {
    return this.primaryText;
  }

  
  public void SetPrimaryText(string value)
  {
    this.primaryText = value;
  }

  
  public string GetSecondaryText()
  {
    return this.secondaryText;
  }

  
  public void SetSecondaryText(string value)
  {
    this.secondaryText = value;
  }

  
  public ItemDescriptor2[] BuildEntries()
  {
    List<ItemDescriptor2> entries = new List<ItemDescriptor2>();
    entries.Add(new ItemDescriptor2(StringDecoder2.GetString(1580696750), this.secondaryText));
    entries.Add(new ItemDescriptor2(StringDecoder2.GetString(1580718051), this.primaryText));
    return entries.ToArray();
  }

  
  public ItemDescriptor4[] BuildLinkEntries()
  {
    // Returns an empty array rather than null.
    return new ItemDescriptor4[0];
  }
}
