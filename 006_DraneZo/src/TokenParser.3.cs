/*
 * Handles one character while a tag name is being read in a state-machine parser. Name characters
 * accumulate in the context buffer, and a code 58 character ends the name and picks the next state
 * from the tag's kind. Any other character hands over to attribute-name parsing. All state lives
 * in ParserContext, and the reader supplies the current character, look-ahead, skip and reconsume.
 */
using System.Text;

internal sealed class TokenParser : ParserStateBase
{
  public override void ParseToken(ParserContext a, CharReader b)
  {
    // Name characters and three extra listed codes are added to the buffer.
    if (CharClassifier2.IsNameChar(b.Current()) || CharClassifier2.IsOneOf(b.Current(), 43, 45, 46))
    {
      a.AppendChar(b, true);
    }
    else
    {
      if (b.Current() == 58)
      {
        // With a pending attribute, the character is ignored when any of three checks holds. The
        // first is that the tag's name and the buffer differ in whether they have a prefix. The
        // second is that the buffer equals the table string on a tag that already has attributes
        // or a position. The third is that a Namespace tag has no definition or a text content
        // model.
        if (a.PendingAttribute() != null)
        {
          if (a.CurrentTag().Name.HasPrefix() && !QualifiedName.Parse(a.Buffer()).HasPrefix() || !a.CurrentTag().Name.HasPrefix() && QualifiedName.Parse(a.Buffer()).HasPrefix() || (a.CurrentTag().HasAttributes() || a.CurrentTag().Position.HasValue) && a.Buffer().Equals(StringTable2.GetString2(2122315985 /*0x7EDC9F71*/)) || a.CurrentTag().Name.Equals(NodeKinds.Known.Namespace) && (a.CurrentTag().Definition == null || a.CurrentTag().Definition.GetContentModel() == ContentModel.Text))
            return;
        }
        else
        {
          // A one-letter buffer is dropped and the character is reconsumed, with the prefixed flag
          // set and parsing back in BeforeNameState.
          if (a.Buffer().Length == 1 && CharClassifier2.IsLetter(a.Buffer()[0]))
          {
            a.ClearBuffer();
            b.Reconsume();
            a.SetPrefixed(true);
            a.SwitchTo(ParserStateBase.BeforeNameState);
            return;
          }
          a.SetPrefixed(false);
        }
        a.CurrentTag().Name = QualifiedName.Parse(a.Buffer());
        a.ClearBuffer();
        // With a pending attribute, the tag name is replaced but no state switch happens.
        if (a.PendingAttribute() != null)
          return;
        if (a.CurrentTag().Name.Equals(NodeKinds.Known.Namespace))
        {
          if (!b.LookAhead(StringTable2.GetString2(2121961119 /*0x7E8ABE1F*/)))
            a.ReportError(StringTable2.GetString2(2121830593 /*0x7E8A95C1*/));
          // A Namespace tag always returns to BeforeNameState, after an error if the look-ahead
          // text is absent.
          a.SwitchTo(ParserStateBase.BeforeNameState);
        }
        else if (a.CurrentTag().IsVoid() && a.ParentTag() != null && a.ParentTag().Name.Equals(a.CurrentTag().Name))
          a.SwitchTo(ParserStateBase.MatchingEndState);
        else if (a.CurrentTag().IsVoid())
        {
          a.SwitchTo(ParserStateBase.VoidState);
        }
        else
        {
          // A following '/' makes the tag self-closing, and Skip consumes it so the next state
          // does not see it.
          if (b.LookAhead('/'))
          {
            a.SwitchTo(ParserStateBase.SelfClosingState);
            b.Skip();
            return;
          }
          a.CurrentTag().HasContent = true;
          // A non-void tag opens content with a fresh text segment.
          a.CurrentTag().Segments.Add(new StringBuilder());
          a.SwitchTo(ParserStateBase.ContentState);
        }
      }
      else
      {
        // Any other character ends the name. With a pending attribute this is an error; otherwise
        // the buffer is cleared and the character is reconsumed as the start of an attribute name.
        if (a.PendingAttribute() != null)
        {
          a.ReportError(StringTable2.GetString2(2121830593 /*0x7E8A95C1*/));
          a.ResetAttribute();
          return;
        }
        a.ClearBuffer();
        a.SwitchTo(ParserStateBase.AttributeNameState);
        b.Reconsume();
      }
    }
  }
}
