/*
 * Converts between the four SecondarySource values and strings from StringTable5. ToName and the
 * two parse methods share the same table entries.
 */
using System;

internal static class ModeNameConverter
{
  /// <summary>
  /// None maps to null, and any value not listed throws ArgumentException.
  /// </summary>
  public static string ToName(SecondarySource value)
  {
    switch (value)
    {
      case SecondarySource.Flip:
        return StringTable5.Lookup(-844740210);
      case SecondarySource.FlipHorizontal:
        return StringTable5.Lookup(-844916684);
      case SecondarySource.FlipVertical:
        return StringTable5.Lookup(-845099833);
      case SecondarySource.None:
        return (string) null;
    }
    throw new ArgumentException(StringTable5.Lookup(-845015779));
  }

  /// <summary>
  /// Compares exactly against each name. None is recognised only by its own table entry, so passing
  /// ToName's null back in returns false.
  /// </summary>
  public static bool TryParse(string value, out SecondarySource flip)
  {
    if (value == StringTable5.Lookup(-844740210))
    {
      flip = SecondarySource.Flip;
      return true;
    }
    if (value == StringTable5.Lookup(-844916684))
    {
      flip = SecondarySource.FlipHorizontal;
      return true;
    }
    if (value == StringTable5.Lookup(-845099833))
    {
      flip = SecondarySource.FlipVertical;
      return true;
    }
    if (value == StringTable5.Lookup(-844714411))
    {
      flip = SecondarySource.None;
      return true;
    }
    // On failure the output is Flip, so callers must check the return value.
    flip = SecondarySource.Flip;
    return false;
  }

  public static bool TryParseIgnoreCase(string value, out SecondarySource flip)
  {
    // The input is lowercased before comparing, so the table strings must already be lower case to
    // match, and a null value throws here. The FlipVertical test reads a different table entry
    // from the one ToName and TryParse use.
    string lower = value.ToLower();
    if (!(lower == StringTable5.Lookup(-844740210)))
    {
      if (!(lower == StringTable5.Lookup(-844916684)))
      {
        if (!(lower == StringTable5.Lookup(-845099831)))
        {
          if (lower == StringTable5.Lookup(-844714411))
          {
            flip = SecondarySource.None;
            return true;
          }
        }
        else
        {
          flip = SecondarySource.FlipVertical;
          return true;
        }
      }
      else
      {
        flip = SecondarySource.FlipHorizontal;
        return true;
      }
    }
    else
    {
      flip = SecondarySource.Flip;
      return true;
    }
    flip = SecondarySource.Flip;
    return false;
  }
}
