/*
 * Abstract base for document nodes that holds a parent link, an enabled flag (true by default), a
 * label (empty by default) and a Lifetime created for the node when it is constructed. Subclasses
 * supply the two Visit overloads and FindParent. ReleaseScope ends the Lifetime through bwea,
 * drops it and marks the node disposed.
 */
using System;
using System.ComponentModel;
using System.Drawing;

[TypeConverter(typeof(ExpandableObjectConverter))]
internal abstract class DocumentNode4
{
  private DocumentNode4 parent;
  private Lifetime lifetime;
  private bool enabled = true;
  private string label = string.Empty;

  protected bool disposed;

  protected DocumentNode4()
  {
    this.lifetime = new Lifetime(this);
    this.enabled = true;
  }

  [RequiresMarker(true)]
  public abstract void Visit(IBoundsVisitor streamOut);

  [RequiresMarker(true)]
  public abstract void Visit(ElementNode streamIn);

  public abstract DocumentNode4 FindParent(Type parent);

  public bool IsEnabled()
  {
    bool myResult = this.enabled;

    return myResult;
  }

  public void SetEnabled(bool p_supOriginalShouldWritten) => this.enabled = p_supOriginalShouldWritten;

  public string GetLabel()
  {
    string myResult = this.label;

    return myResult;
  }

  public void SetLabel(string p_identSuffix) => this.label = p_identSuffix;

  public DocumentNode4 GetParent()
  {
    DocumentNode4 myResult = this.parent;

    return myResult;
  }

  public void SetParent(DocumentNode4 p_parentItem) => this.parent = p_parentItem;

  public virtual Lifetime GetScope()
  {
    Lifetime myResult = this.lifetime;

    return myResult;
  }

  /// <summary>
  /// Repeat calls skip bwea because of the null check and only set disposed again. After the first
  /// call, GetScope returns null.
  /// </summary>
  internal virtual void ReleaseScope()
  {
    if (this.lifetime != null)
    {
      this.lifetime.bwea();
      this.lifetime = null;
    }

    this.disposed = true;
  }

  /// <summary>
  /// Does nothing by default, so both points stay unchanged unless a subclass overrides this.
  /// </summary>
  public virtual void Transform(ref PointF p_point1, ref PointF p_point2, AffineMatrix p_affineMatrix)
  {
  }
}
