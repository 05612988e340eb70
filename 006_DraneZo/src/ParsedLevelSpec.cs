/*
 * Holds a level plus an optional ratio and offset parsed from a comma-less token string, and
 * either applies them to a render target or writes them back out as text. Negative sentinel values
 * mark the optional parts that were never set.
 */
using System;
using System.Text;

internal sealed class ParsedLevelSpec : ValueBase3
{
  private int level;
  /// <summary>
  /// -1 means no ratio was parsed; ToString only writes the ratio when it is above -1.
  /// </summary>
  internal float ratio = -1f;
  /// <summary>
  /// Any value at or below -32768 counts as unset, so this default of -32769 is treated as "no
  /// offset" by WriteTo and ToString.
  /// </summary>
  internal float offset = -32769f;

  public ParsedLevelSpec()
  {
  }

  public override string GetTypeName()
  {
    return StringTable5.Lookup(-844202076);
  }

  public int GetLevel()
  {
    return level;
  }

  public void SetLevel(int value)
  {
    level = value;
  }

  public float GetRatio()
  {
    return ratio;
  }

  public void SetRatio(float value)
  {
    ratio = value;
  }

  public float GetOffset()
  {
    return offset;
  }

  public void SetOffset(float value)
  {
    offset = value;
  }

  public override int ParseValue(string param)
  {
    if (param.Length > 2)
    {
      // The first two characters are skipped before tokenizing. The first token must be an
      // integer, and int.Parse throws otherwise. The second and third tokens are optional.
      Tokenizer st = new Tokenizer(param.Substring(2), StringTable5.Lookup(-844202225));

      level = int.Parse(st.NextToken());

      if (st.HasMoreTokens())
      {
        ratio = float.Parse(st.NextToken(), (IFormatProvider)ValueBase3.NumberFormat);
      }
      if (st.HasMoreTokens())
      {
        offset = float.Parse(st.NextToken(), (IFormatProvider)ValueBase3.NumberFormat);
      }
      // Input of two characters or fewer leaves isParsed false, so ToString writes only the type
      // name and ';'.
      isParsed = true;
    }

    return 0;
  }

  public override void WriteTo(RenderContext2 handler)
  {
    float offset1 = offset;
    // An unset offset is sent as 0. For example, the default -32769 becomes 0, while -5 passes
    // through unchanged.
    if (offset <= -32768f)
    {
      offset1 = 0;
    }

    handler.GetTarget().ApplyLevel(level, ratio, offset1);
  }

  public override string ToString()
  {
    StringBuilder sb = new StringBuilder(StringTable5.Lookup(-844202076));

    if (isParsed)
    {
      sb.Append(level);
      if (ratio > -1)
      {
        sb.Append(',');
        sb.Append(FormatNumber(ratio, null));
      }
      if (offset > -32768f)
      {
        sb.Append(',');
        sb.Append(FormatNumber(offset, null));
      }
    }

    sb.Append(';');

    return sb.ToString();
  }
}
