/*
 * Splits a shorthand value into tokens and sorts them into three lists. The lists are keyed by the
 * same three decoded names that GetDependencyKeys returns, so each dependent property receives its
 * share of the shorthand. The rule is not inherited and has no root keys.
 */
using System.Collections.Generic;

internal sealed class CategoryRule : DependencyResolver
{
    [System.Runtime.CompilerServices.SpecialName]
    public override string GetKeyName()
    {
      return StringDecoder2.GetString(1580693832);
    }

    [System.Runtime.CompilerServices.SpecialName]
    public override ValueKind2 GetValueType()
    {
      return ValueKind2.Shorthand;
    }

    [System.Runtime.CompilerServices.SpecialName]
    public override bool IsInherited()
    {
      return false;
    }

    public override List<string> GetDependencyKeys()
    {
      return new List<string>()
      {
        StringDecoder2.GetString(1580726108),
        StringDecoder2.GetString(1580725427),
        StringDecoder2.GetString(1580725414)
      };
    }

    [System.Runtime.CompilerServices.SpecialName]
    public override List<string> GetRootKeys()
    {
      return new List<string>();
    }

    /// <summary>
    /// One token can land in several lists: codes 12 and 51 go to all three. Tokens whose code is
    /// not listed in the switch are dropped from every list.
    /// </summary>
    protected override Dictionary<string, IList<IMeasurement>> BuildParameterMap(StyleEngine engine, IMeasurement value)
    {
      List<IMeasurement> pureSvgs = new List<IMeasurement>();
      List<IMeasurement> optionsSvgs;
      List<IMeasurement> Cds = new List<IMeasurement>();
      optionsSvgs = new List<IMeasurement>();
      foreach (IMeasurement item in TokenSplitter.Split(value))
      {
        switch (item.GetInt16())
        {
          case 12:
          case 51:
            pureSvgs.Add(item);
            Cds.Add(item);
            optionsSvgs.Add(item);
            break;
          // Identifiers are lowercased first. The second keyword group is checked before the
          // first, so a word found in both goes only to the options list, and a word found in
          // neither goes to the pure list.
          case 35:
            string keyword = item.GetLabel().ToLowerInvariant();
            if (ValueCatalog.Lookups.Keywords.SecondGroup.Find(keyword) != null)
            {
              optionsSvgs.Add(item);
              break;
            }
            if (ValueCatalog.Lookups.Keywords.FirstGroup.Find(keyword) != null)
            {
              Cds.Add(item);
              break;
            }
            pureSvgs.Add(item);
            break;
          case 27:
          case 50:
            pureSvgs.Add(item);
            break;
          case 13:
          case 14:
          case 15:
          case 16:
          case 17:
          case 18:
          case 19:
          case 20:
          case 21:
          case 22:
          case 23:
          case 66:
            optionsSvgs.Add(item);
            break;
        }
      }
      // Every key is always present, even when its list stayed empty.
      return new Dictionary<string, IList<IMeasurement>>
      {
            { StringDecoder2.GetString(1580725414), pureSvgs },
            { StringDecoder2.GetString(1580725427), Cds },
            { StringDecoder2.GetString(1580726108), optionsSvgs }
      };
    }
}
