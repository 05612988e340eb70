/*
 * Converts between jcm.jcn values and StringTable5 strings using the same four entries as
 * ModeNameConverter. Png, Jpeg and Gif therefore share their names with Flip, FlipHorizontal and
 * FlipVertical.
 */
using System;

internal static class ScopeNameConverter
{
  public static string ToName(jcm.jcn format)
  {
    switch (format)
    {
      case jcm.jcn.Png:
        return StringTable5.Lookup(-844740210);
      case jcm.jcn.Jpeg:
        return StringTable5.Lookup(-844916684);
      case jcm.jcn.Gif:
        return StringTable5.Lookup(-845099833);
      case jcm.jcn.Default:
        return (string) null;
    }
    // Default maps to null, and any value not listed throws ArgumentException.
    throw new ArgumentException(StringTable5.Lookup(-845015779));
  }

  public static bool TryParse(string value, out jcm.jcn format)
  {
    if (value == StringTable5.Lookup(-844740210))
    {
      format = jcm.jcn.Png;
      return true;
    }
    if (value == StringTable5.Lookup(-844916684))
    {
      format = jcm.jcn.Jpeg;
      return true;
    }
    if (value == StringTable5.Lookup(-845099833))
    {
      format = jcm.jcn.Gif;
      return true;
    }
    if (value == StringTable5.Lookup(-844714411))
    {
      format = jcm.jcn.Default;
      return true;
    }
    // Matching is exact only; unrecognised input, including null, returns false and outputs Png.
    format = jcm.jcn.Png;
    return false;
  }

  public static bool TryParseIgnoreCase(string value, out jcm.jcn format)
  {
    // The input is lowercased before comparing, so null input throws. The Gif test reads a
    // different table entry from the one the other two methods use.
    string lower = value.ToLower();
    if (!(lower == StringTable5.Lookup(-844740210)))
    {
      if (!(lower == StringTable5.Lookup(-844916684)))
      {
        if (!(lower == StringTable5.Lookup(-845099831)))
        {
          if (lower == StringTable5.Lookup(-844714411))
          {
            format = jcm.jcn.Default;
            return true;
          }
        }
        else
        {
          format = jcm.jcn.Gif;
          return true;
        }
      }
      else
      {
        format = jcm.jcn.Jpeg;
        return true;
      }
    }
    else
    {
      format = jcm.jcn.Png;
      return true;
    }
    format = jcm.jcn.Png;
    return false;
  }
}
