/*
 * Holds an integer index that defaults to 133 and a limit that defaults to 1000. The index can be
 * set directly or from one of seven names, and GetName turns it back into a name using the same
 * lookup keys the string setter accepts.
 */
using System;

#nullable disable

internal sealed class ElementPropertySetting : GraphNodeBase
{
  private int index = 133;
  private int limit = 1000;

  public ElementPropertySetting()
  {
  }

  /// <summary>
  /// Accepts any integer without a check, so a value outside the seven that GetName handles makes
  /// that later call throw.
  /// </summary>
  public void SetIndex(int format) => this.index = format;

  public void SetIndex(string format)
  {
    // ToLower is culture-sensitive and makes the match ignore case, and a null format throws here.
    // A name that matches none of the seven keys leaves the index unchanged.
    string lower = format.ToLower();
    if (lower == StringTable5.Lookup(-844740331))
    {
      this.SetIndex(36);
    }
    else
    {
      if (lower == StringTable5.Lookup(-844740328))
      {
        this.SetIndex(31);
        return;
      }
      if (lower == StringTable5.Lookup(-844740309))
      {
        this.SetIndex(133);
        return;
      }
      if (lower == StringTable5.Lookup(-844740289))
      {
        this.SetIndex(37);
        return;
      }
      if (lower == StringTable5.Lookup(-844740158))
      {
        this.SetIndex(55);
        return;
      }
      if (lower == StringTable5.Lookup(-844740116))
      {
        this.SetIndex(119);
        return;
      }
      if (lower == StringTable5.Lookup(-844747028))
        this.SetIndex(95);
    }
  }

  public void SetLimit(int scale) => this.limit = scale;

  public int GetIndex() => this.index;

  public string GetName()
  {
    switch ((PropertyId) this.GetIndex())
    {
      case PropertyId.FO_INDEX_PAGE_CITATION_RANGE_SEPARATOR:
        return StringTable5.Lookup(-844740328);
      case PropertyId.PR_HYPHENATION_LADDER_COUNT:
        return StringTable5.Lookup(-844740116);
      case PropertyId.PR_FLOAT:
        return StringTable5.Lookup(-844747028);
      case PropertyId.FO_INSTREAM_FOREIGN_OBJECT:
        return StringTable5.Lookup(-844740289);
      case PropertyId.FO_PAGE_SEQUENCE_WRAPPER:
        return StringTable5.Lookup(-844740158);
      case PropertyId.FO_INLINE_CONTAINER:
        return StringTable5.Lookup(-844740331);
      case PropertyId.PR_KEEP_WITH_PREVIOUS:
        return StringTable5.Lookup(-844740309);
      default:
        // Any other index ends here, for example 5 set through SetIndex(int), and the index is
        // appended to the message.
        throw new InvalidOperationException(StringTable5.Lookup(-843595400) + (object) this.GetIndex());
    }
  }

  public int GetLimit() => this.limit;
}
