/*
 * Tree node that reads a StringPair3 frame from the parse context and registers with the node
 * returned by __n9b823cb2a60f4f427c8a53f5, first as a listener and later through
 * __n31d3acce90d8eedf066bfc85. It exposes the frame through IFrameSource and sorts with order 25.
 */
using System;

#nullable disable

internal sealed class AnnotationHandler : TreeNodeBase, IFrameSource
{
  private StringPair3 frame;

  public override void ReadIdentity(ParseContext context) => this.frame = StringPair3.Create(context);

  internal override void RegisterIdentity() => this.__n9b823cb2a60f4f427c8a53f5().AddBhcListener(this);

  internal override void Register()
  {
    // A handler with no children calls ajww with a decoded message, then still goes on to
    // register.
    if (this.firstChild == null)
      this.ajww(StringDecoder2.GetString(1579540767));
    this.__n9b823cb2a60f4f427c8a53f5().__n31d3acce90d8eedf066bfc85(this);
  }

  internal override void ValidateEntry(IViewportInfo viewport, string name, string value)
  {
    // ajwv runs only when the name equals the decoded key and MatchesPrimaryKind rejects the
    // value; every other entry returns without effect.
    if (!(StringDecoder2.GetString(1580666737).Equals(name) && !this.MatchesPrimaryKind(name, value)))
      return;
    this.ajwv(viewport, name, value);
  }

  public override string __n3fabb84777053298af0acb1f() => StringDecoder2.GetString(1580655656);

  public override int GetOrder() => 25;

  public StringPair3 GetFrame() => this.frame;
}
