/*
 * Defines four fixed EdgeKind instances and maps each to a set of five layout values and to inline
 * or block behaviour. WriteTo reads the instance's code through ckbg(), casts it to PropertyId,
 * picks the left, top, right, bottom and margin values, and pushes them and the instance itself
 * into the style setter. Parse and FromCode find the instance by name or by code in the values
 * array. ReadResolve uses Parse, so a rebuilt object resolves to the shared static instance.
 */
using System;

internal sealed partial class EdgeKind : jqs
{
    private static string[] names = new string[4]
    {
      StringTable5.Lookup(-844882566),
      StringTable5.Lookup(-844989658),
      StringTable5.Lookup(-843838343),
      StringTable5.Lookup(-844989647)
    };
    private static PropertyId[] ids = new PropertyId[4]
    {
      PropertyId.FO_TABLE_ROW,
      PropertyId.PR_HYPHENATION_REMAIN_CHARACTER_COUNT,
      PropertyId.PR_RETRIEVE_BOUNDARY,
      PropertyId.PR_LEFT
    };
    public static EdgeKind Horizontal = new EdgeKind(0);
    public static EdgeKind Vertical = new EdgeKind(1);
    public static EdgeKind Both = new EdgeKind(2);
    public static EdgeKind None = new EdgeKind(3);
    /// <summary>
    /// Static initializers run in textual order, so this array is built after the four instances
    /// above and holds no nulls; moving it above them would fill it with nulls.
    /// </summary>
    private static EdgeKind[] values = new EdgeKind[4]
    {
      EdgeKind.Horizontal,
      EdgeKind.Vertical,
      EdgeKind.Both,
      EdgeKind.None
    };

    public void WriteTo(IElementStyleSetter setter)
    {
      ContentKind4 left;
      ContentKind4 top;
      ContentKind4 right;
      ContentKind4 bottom;
      ContentKind4 margin;
      // Only three codes get their own layout; FO_TABLE_ROW and any other code fall to the default
      // branch.
      switch ((PropertyId) this.ckbg())
      {
        case PropertyId.PR_HYPHENATION_REMAIN_CHARACTER_COUNT:
          left = ContentKind4.RelativeAlign;
          top = ContentKind4.RelativePosition;
          right = ContentKind4.RelativeAlign;
          bottom = ContentKind4.RelativePosition;
          margin = ContentKind4.gfli;
          break;
        case PropertyId.PR_RETRIEVE_BOUNDARY:
          left = ContentKind4.RelativePosition;
          top = ContentKind4.RefIndex;
          right = ContentKind4.RelativePosition;
          bottom = ContentKind4.RefIndex;
          margin = ContentKind4.RelativeAlign;
          break;
        case PropertyId.PR_LEFT:
          left = ContentKind4.RelativePosition;
          top = ContentKind4.RelativeAlign;
          right = ContentKind4.RelativePosition;
          bottom = ContentKind4.RelativeAlign;
          margin = ContentKind4.RefIndex;
          break;
        default:
          left = ContentKind4.RefIndex;
          top = ContentKind4.RelativePosition;
          right = ContentKind4.RefIndex;
          bottom = ContentKind4.RelativePosition;
          margin = ContentKind4.gfli;
          break;
      }
      setter.SetLeft(left);
      setter.SetTop(top);
      setter.SetRight(right);
      setter.__ned78bc3afbab95d11bbd669b(bottom);
      setter.SetMargin(margin);
      // The instance itself is passed as the border after the five values have been set.
      setter.SetBorder(this);
    }

    public bool IsInline()
    {
      // Only the PR_LEFT and PR_RETRIEVE_BOUNDARY codes are block; every other code, including
      // unknown ones, counts as inline.
      switch ((PropertyId) this.ckbg())
      {
        case PropertyId.PR_LEFT:
        case PropertyId.PR_RETRIEVE_BOUNDARY:
          return false;
        default:
          return true;
      }
    }

    public bool IsBlock() => !this.IsInline();

    public static EdgeKind Parse(string name)
    {
      for (int index = 0; index < EdgeKind.values.Length; ++index)
      {
        // Matching ignores case because both sides are lowered; a null name throws
        // NullReferenceException from ToLower before any match.
        if (EdgeKind.values[index].ckbf().ToLower() == name.ToLower())
          return EdgeKind.values[index];
      }
      // No match throws ArgumentException with the name appended to the message.
      throw new ArgumentException(StringTable5.Lookup(-843821994) + name);
    }

    public static EdgeKind FromCode(int code)
    {
      for (int index = 0; index < EdgeKind.values.Length; ++index)
      {
        // Returns the first instance whose ckbg() equals the code, or throws ArgumentException
        // with the code in the message.
        if (EdgeKind.values[index].ckbg() == code)
          return EdgeKind.values[index];
      }
      throw new ArgumentException(StringTable5.Lookup(-843821994) + code.ToString());
    }

    private object ReadResolve() => (object) EdgeKind.Parse(this.ckbf());

    public override string ToString() => this.ckbf();
}
