/*
 * Exposes a Photoshop property set as typed properties over the generic XmpPackage store, with
 * each property keyed by a StringTable name. Most properties are text read through GetArray and
 * written through base.Set. ColorMode and Urgency are stored as integers, DateCreated as a date,
 * and SupplementalCategories as an unordered XmpArray. The Set override keeps by-name text input
 * consistent with these typed properties: the Urgency and ColorMode names go to SetIntegerOrText,
 * the DateCreated name goes to SetDateOrText, and all other names go to base.Set.
 */
namespace GalnoRas.Metadata.Standards.Xmp.Schemes;

using System;
using System.Collections.Generic;
using GalnoRas.Metadata.Common;

public sealed partial class XmpPhotoshopPackage : XmpPackage
{
  /// <summary>
  /// Public Urgency bounds, 1 and 8, for callers to check against.
  /// </summary>
  public const int UrgencyMax = 8;
  public const int UrgencyMin = 1;
  public string AuthorsPosition
  {
    get
    {
      return GetArray(StringTable.GetTagName(-510150516));
    }
    set
    {
      base.Set(StringTable.GetTagName(-510150516), value);
    }
  }

  public string CaptionWriter
  {
    get
    {
      return GetArray(StringTable.GetTagName(-510150548));
    }
    set
    {
      base.Set(StringTable.GetTagName(-510150548), value);
    }
  }

  public string Category
  {
    get
    {
      return GetArray(StringTable.GetTagName(-510150578));
    }
    set
    {
      base.Set(StringTable.GetTagName(-510150578), value);
    }
  }

  public string City
  {
    get
    {
      return GetArray(StringTable.GetTagName(-510150619));
    }
    set
    {
      base.Set(StringTable.GetTagName(-510150619), value);
    }
  }

  public XmpPhotoshopColorMode? ColorMode
  {
    get
    {
      // The stored integer is cast to the enum without a range check, so a stored 3 comes back as
      // (XmpPhotoshopColorMode)3 even if no member has that value. A missing property gives null.
      int? tValue = GetInteger(StringTable.GetTagName(-510150600));
      if (!tValue.HasValue)
      {
        return null;
      }

      return (XmpPhotoshopColorMode)tValue.GetValueOrDefault();
    }
    set
    {
      // The enum is widened to int? so that it is stored under the same integer representation the
      // getter reads back, and null stays null.
      Nullable<XmpPhotoshopColorMode> val = value;
      int? num;
      if (!val.HasValue)
      {
        num = null;
      }
      else
      {
        int valueOrDefault = (int)val.GetValueOrDefault();
        num = valueOrDefault;
      }
      SetNullableBoolean(StringTable.GetTagName(-510150600), num);
    }
  }

  public string Country
  {
    get
    {
      return GetArray(StringTable.GetTagName(-510150634));
    }
    set
    {
      base.Set(StringTable.GetTagName(-510150634), value);
    }
  }

  public string Credit
  {
    get
    {
      return GetArray(StringTable.GetTagName(-510148626));
    }
    set
    {
      base.Set(StringTable.GetTagName(-510148626), value);
    }
  }

  public DateTime? DateCreated
  {
    get
    {
      return GetDate(StringTable.GetTagName(-510148665));
    }
    set
    {
      SetNullableBoolean(StringTable.GetTagName(-510148665), value);
    }
  }

  public string Headline
  {
    get
    {
      return GetArray(StringTable.GetTagName(-510148701));
    }
    set
    {
      base.Set(StringTable.GetTagName(-510148701), value);
    }
  }

  public string History
  {
    get
    {
      return GetArray(StringTable.GetTagName(-510148678));
    }
    set
    {
      base.Set(StringTable.GetTagName(-510148678), value);
    }
  }

  public string IccProfile
  {
    get
    {
      return GetArray(StringTable.GetTagName(-510148718));
    }
    set
    {
      base.Set(StringTable.GetTagName(-510148718), value);
    }
  }

  public string Instructions
  {
    get
    {
      return GetArray(StringTable.GetTagName(-510148753));
    }
    set
    {
      base.Set(StringTable.GetTagName(-510148753), value);
    }
  }

  public string Source
  {
    get
    {
      return GetArray(StringTable.GetTagName(-510148790));
    }
    set
    {
      base.Set(StringTable.GetTagName(-510148790), value);
    }
  }

  public string State
  {
    get
    {
      return GetArray(StringTable.GetTagName(-510148829));
    }
    set
    {
      base.Set(StringTable.GetTagName(-510148829), value);
    }
  }

  public string[] SupplementalCategories
  {
    set
    {
      // Set-only. The array is wrapped as an unordered XmpArray through XmpArray.From, so a null
      // array becomes an XmpArray with null items rather than a null argument.
      Set(StringTable.GetTagName(-510148811), XmpArray.From(value, XmpArrayType.Unordered));
    }
  }

  public string TransmissionReference
  {
    get
    {
      return GetArray(StringTable.GetTagName(-510148834));
    }
    set
    {
      base.Set(StringTable.GetTagName(-510148834), value);
    }
  }

  public int? Urgency
  {
    get
    {
      return GetInteger(StringTable.GetTagName(-510148928));
    }
    set
    {
      SetNullableBoolean(StringTable.GetTagName(-510148928), value);
    }
  }

  public override void Set(string name, string value)
  {
    // Both integer-valued names share one branch because each is stored as an int, and ColorMode
    // is only an enum view of that int.
    if (name == StringTable.GetTagName(-510148928) || name == StringTable.GetTagName(-510150600))
    {
      SetIntegerOrText(name, value);
    }
    else if (name == StringTable.GetTagName(-510148665))
    {
      SetDateOrText(name, value);
    }
    else
    {
      base.Set(name, value);
    }
  }
  
                      internal override IEnumerable<PropertyDescriptor> __n9e4696763c2bebe0ffe8493c()
                      {
                          return new PhotoshopEnumerator(-2);
                      }
}
