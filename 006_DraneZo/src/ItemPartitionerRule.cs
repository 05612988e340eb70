/*
 * Splits a value's tokens into three lists, routing each token by its short value code: some codes
 * go to every list, some to one, some nowhere. Name-like tokens (code 35) are checked against
 * lookup tables fetched from the binding context for column kinds 62, 65 and 66.
 */
using System.Collections.Generic;
using System.Runtime.CompilerServices;

internal sealed class ItemPartitionerRule : ICssShorthand
{
  [SpecialName]
  public override string Title()
  {
    return StringTable.amnu(-293239250);
  }

  [SpecialName]
  public override ColumnKind Kind()
  {
    return (ColumnKind) 50;
  }

  [SpecialName]
  public override bool AllowsEmpty()
  {
    return false;
  }

  /// <summary>
  /// The order here is the reverse of the keys filled by PartitionByType, where the list built from
  /// kind 62 is stored under the last name.
  /// </summary>
  public override List<string> ColumnNames()
  {
    return new List<string>()
    {
      StringTable.amnu(-293271863),
      StringTable.amnu(-293272052),
      StringTable.amnu(-293272265)
    };
  }

  [SpecialName]
  public override List<string> __nd8f6fc64b96c26a1b099fefa() => new List<string>();

  protected override Dictionary<string, IList<IAttributeValue>> PartitionByType(BindingContext context, IAttributeValue value)
  {
    // The three lookup tables come from the rules registered for kinds 62, 65 and 66, and only
    // code 35 tokens use them.
    LookupTable<CssValue> firstTable = ((OperatorBase) context.dzsg((ColumnKind) 62)).__n58ca3c3a56e736bbed4b438c();
    LookupTable<CssValue> secondTable = ((OperatorBase) context.dzsg((ColumnKind) 65)).__n58ca3c3a56e736bbed4b438c();
    LookupTable<CssValue> thirdTable = ((ElementBase) context.dzsg((ColumnKind) 66)).__n58ca3c3a56e736bbed4b438c();
    List<IAttributeValue> firstList = new List<IAttributeValue>();
    List<IAttributeValue> secondList = new List<IAttributeValue>();
    List<IAttributeValue> thirdList = new List<IAttributeValue>();
    // Tokens are handled in input order, so each list keeps the original relative order of the
    // tokens it receives.
    foreach (IAttributeValue item in (IEnumerable<IAttributeValue>) TokenHelper.cvim(value))
    {
      switch (item.GetShortValue())
      {
        // Codes 12 and 51 are added to all three lists, so one such token can satisfy every part.
        case 12:
        case 51:
          firstList.Add(item);
          secondList.Add(item);
          thirdList.Add(item);
          continue;
        // Codes 13 through 23 go only to the third list, the one keyed by the first column name.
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
          thirdList.Add(item);
          continue;
        // These codes, like any code not listed, are dropped and appear in no list.
        case 24:
        case 25:
        case 26:
        case 28:
        case 29:
        case 30:
        case 31:
        case 32:
        case 33:
        case 34:
          continue;
        // Codes 27 and 50 go only to the first list.
        case 27:
        case 50:
          firstList.Add(item);
          continue;
        case 35:
          // The token text is lower-cased before lookup, and it is added to every list whose table
          // knows it; for example, a name found in the kind 62 and kind 66 tables lands in both
          // the first and third lists.
          string lower = item.__ne5cebca284105f9338654d50().ToLowerInvariant();
          if (firstTable.gcwm(lower) != null)
            firstList.Add(item);
          if (secondTable.gcwm(lower) != null)
            secondList.Add(item);
          if (thirdTable.gcwm(lower) != null)
          {
            thirdList.Add(item);
            continue;
          }
          continue;
        default:
          continue;
      }
    }
    // Each key gets a list even if it is empty; the first list sits under the last column name and
    // the third under the first.
    return new Dictionary<string, IList<IAttributeValue>>()
    {
      {
        StringTable.amnu(-293272265),
        (IList<IAttributeValue>) firstList
      },
      {
        StringTable.amnu(-293272052),
        (IList<IAttributeValue>) secondList
      },
      {
        StringTable.amnu(-293271863),
        (IList<IAttributeValue>) thirdList
      }
    };
  }
}
