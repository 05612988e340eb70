/*
 * Base for entries with a numeric id and a name built from their kind plus a running number.
 */
using System;

internal abstract class TableEntry
{
  protected Context5 context;
  protected string name;
  private readonly int elementId;

  [ElementTag(true)]
  public abstract void Render(BinaryRecordWriter writer);

  protected TableEntry(Context5 context, int elementId)
  {
    this.context = context;
    // An id of zero is replaced by one drawn from the context.
    this.elementId = elementId == 0 ? context.glmv() : elementId;
    // GetKind is virtual, so the subclass's kind decides this even here; the base kind is the
    // default, which gives no name.
    if (this.HasKind())
      this.name = this.BuildName();
  }

  internal Context5 GetParentContext() => this.context;

  internal int GetElementId() => this.elementId;

  internal string GetIdText() => string.Format(StringTable5.Lookup(-845086237), (object) this.elementId);

  internal bool HasKind() => this.GetKind() != default (ElementKind);

  internal string GetName()
  {
    if (string.IsNullOrEmpty(this.name) && this.HasKind())
      this.name = this.BuildName();
    return this.name;
  }

  internal virtual ElementKind GetKind() => default (ElementKind);

  protected virtual string BuildName()
  {
    if (!this.HasKind())
      throw new InvalidOperationException(StringTable5.Lookup(-844393960));
    // A preset name wins; otherwise the kind text is paired with the context's count for that kind
    // plus one, so a count of 2 yields 3.
    return this.name != null ? this.name : string.Format(StringTable5.Lookup(-844747238), (object) ValueFormatter2.bozr(this.GetKind()), (object) (this.context.glmx().bozc(this.GetKind()) + 1));
  }

  protected emu GetOperatorBase()
  {
    // Returns null when the context's check is false.
    return this.context.glmw().ayok() ? this.context.glnd().euts(this.GetElementId(), 0) : (emu) null;
  }
}
