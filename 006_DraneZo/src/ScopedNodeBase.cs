/*
 * Keeps the vls query given at construction and returns it through the overridable
 * GetDerivedQuery; qcw receives owner and parent.
 */
#nullable disable
internal abstract class ScopedNodeBase : qcw, IDerivedQueryProvider, INode2
{
  private vls derivedQuery;

  public ScopedNodeBase(PdfObject owner, INode2 parent, vls query) : base(owner, parent)
  {
    this.derivedQuery = query;
  }

  [System.Runtime.CompilerServices.SpecialName]
  public virtual vls GetDerivedQuery() => this.derivedQuery;
}
