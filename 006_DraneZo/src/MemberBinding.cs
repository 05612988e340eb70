/*
 * Holds a System.Type, a Logger and a VisualStyle. Only the private constructor sets them, through
 * private setters, so they never change after construction; internal getters read them back.
 */
using System;
#nullable disable
internal sealed class MemberBinding
{
  private VisualStyle info;
  private System.Type memberType;
  private Logger parent;

  private MemberBinding(System.Type type, Logger logger, VisualStyle style)
  {
    this.SetMemberType(type);
    this.SetParent(logger);
    this.SetInfo(style);
  }

  internal VisualStyle GetInfo() => this.info;

  private void SetInfo(VisualStyle value) => this.info = value;

  internal System.Type GetMemberType() => this.memberType;

  private void SetMemberType(System.Type value) => this.memberType = value;

  internal Logger GetParent() => this.parent;

  private void SetParent(Logger value) => this.parent = value;

  public override string ToString()
  {
    // Fills a format string from StringTable5 with the member type and the style; the Logger takes
    // no part in the text.
    return string.Format(StringTable5.Lookup(-844998499), (object) this.GetMemberType(), (object) this.GetInfo());
  }
}
