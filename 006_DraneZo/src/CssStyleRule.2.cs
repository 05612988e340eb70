/*
 * A CSS rule that holds a selector group, a style declaration owned by the rule and a list of
 * pending notes. The CSSText and SelectorText properties can only be read: setting either one
 * throws NotSupportedException. The rule reports ICSSPageRule as its interface type.
 */
using System;
using System.Diagnostics;

internal sealed class CssStyleRule : CssRuleBase, ICSSPageRule, ICssRule2
{
  [DebuggerBrowsable(DebuggerBrowsableState.Never)]
  private SelectorGroup selectorList;
  [DebuggerBrowsable(DebuggerBrowsableState.Never)]
  private CssStyleDeclaration style;
  private NoteList pending;

  public CssStyleRule(RuleContext ownerRule, ICssRule2 pr)
    : base(ownerRule, pr, 6)
  {
    // The style is created with this rule as its owner, so Style is never null after construction.
    this.style = new StyleOwner(this);
    this.pending = new NoteList();
  }

  internal NoteList GetPending() => this.pending;

  public override string CSSText
  {
    get => CssSerializer.fqjf((ICssRule2) this);
    set => throw new NotSupportedException();
  }

  public string SelectorText
  {
    get
    {
      // With no selector list, or one whose dkkv is zero, only the base string is returned.
      // Otherwise that same base string is combined with the list's dkkx through a format string.
      return this.selectorList == null || this.selectorList.dkkv() == 0 ? StringTable2.GetString2(2122001049) : string.Format(StringTable2.GetString2(2122305975), (object) StringTable2.GetString2(2122001049), (object) this.SelectorList.dkkx());
    }
    set => throw new NotSupportedException();
  }

  public ICssStyleDeclaration Style => this.style;

  public SelectorGroup SelectorList
  {
    get => this.selectorList;
    set => this.selectorList = value;
  }

  public override Type GetInterfaceType() => typeof (ICSSPageRule);
}
