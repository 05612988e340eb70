/*
 * Filter node that groups child filter nodes and passes drawing, bounds, region and input queries
 * to them in insertion order, merging the results. Children live in a list, and the indexer and
 * enumerator expose them. Dispose4 disposes every child and empties the list when disposing is
 * true.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Runtime.CompilerServices;
using System.Threading;

#nullable disable
internal abstract class ItemCollection16 : 
  FilterNode,
  IEnumerable<FilterNode>,
  IEnumerable
{
  private readonly List<FilterNode> children = new List<FilterNode>();

  protected ItemCollection16(Node4 node)
    : base(node)
  {
  }

  /// <summary>
  /// Duplicates are allowed. Remove takes out only the first match and does nothing when the child
  /// is absent.
  /// </summary>
  public void Add(FilterNode child) => this.children.Add(child);

  public void Remove(FilterNode child) => this.children.Remove(child);

  [IndexerName("ThisItem")]
  public FilterNode this[int index]
  {
    get => this.children[index];
  }

  public int ChildCount() => this.children.Count;

  public override void Draw(IResourceSession session, CancellationToken cancellationToken)
  {
    foreach (FilterNode child in (IEnumerable<FilterNode>) this)
      child.Draw(session, cancellationToken);
  }

  public override RectangleF GetContentBounds()
  {
    RectangleF bounds = RectangleF.Empty;
    foreach (FilterNode child in (IEnumerable<FilterNode>) this)
      bounds = bounds != RectangleF.Empty ? RectangleF.Union(bounds, child.GetContentBounds()) : child.GetContentBounds();
    return bounds;
  }

  public override RectangleF ComputeFilterRegion(
    IGraphicsFactory factory,
    SvgMatrix transform,
    Func<RectangleF, FilterNode, RectangleF> regionSelector,
    Func<SvgMatrix, FilterNode, SvgMatrix> transformSelector)
  {
    RectangleF? region = new RectangleF?();
    foreach (FilterNode child in (IEnumerable<FilterNode>) this)
    {
      // Each child gets the incoming transform multiplied by the matrix that transformSelector
      // picks for this node's own transform.
      RectangleF childRegion = child.ComputeFilterRegion(factory, transform.Multiply(transformSelector(GetTransform(), (FilterNode) this)), regionSelector, transformSelector);
      // A child region with zero width and height is skipped so it cannot stretch the union to its
      // position. For example, a 0x0 region at (50,50) is ignored.
      if (childRegion.Width == 0f && childRegion.Height == 0f)
        continue;
      region = new RectangleF?(region.HasValue ? RectangleF.Union(region.Value, childRegion) : childRegion);
    }
    // With no children, or only zero-size ones, the merged region is Empty. A regionSelector, when
    // present, decides the final rectangle.
    if (regionSelector == null)
      return region.HasValue ? region.GetValueOrDefault() : RectangleF.Empty;
    return regionSelector(region.HasValue ? region.GetValueOrDefault() : RectangleF.Empty, (FilterNode) this);
  }

  [SpecialName]
  public override RectangleF GetBounds()
  {
    RectangleF? bounds = new RectangleF?();
    foreach (FilterNode child in (IEnumerable<FilterNode>) this)
    {
      // Uses the same skip rule as ComputeFilterRegion, so zero-size child bounds never join the
      // union.
      RectangleF childBounds = child.GetBounds();
      if (childBounds.Width == 0f && childBounds.Height == 0f)
        continue;
      bounds = new RectangleF?(bounds.HasValue ? RectangleF.Union(bounds.Value, childBounds) : childBounds);
    }
    return bounds.HasValue ? bounds.GetValueOrDefault() : RectangleF.Empty;
  }

  public override List<GlyphInfo2> GetInputs()
  {
    // Concatenates child inputs in child order and skips null lists. Duplicates are kept, and the
    // result is never null.
    List<GlyphInfo2> inputs = new List<GlyphInfo2>();
    foreach (FilterNode child in (IEnumerable<FilterNode>) this)
    {
      List<GlyphInfo2> childInputs = child.GetInputs();
      if (childInputs != null)
        inputs.AddRange((IEnumerable<GlyphInfo2>) childInputs);
    }
    return inputs;
  }

  public IEnumerator<FilterNode> GetEnumerator() => (IEnumerator<FilterNode>) this.children.GetEnumerator();

  IEnumerator IEnumerable.GetEnumerator() => (IEnumerator) this.GetEnumerator();

  protected override void Dispose4(bool disposing)
  {
    if (disposing)
    {
      // Children are disposed before the base cleanup. Clearing the list keeps later enumeration
      // from reaching disposed nodes.
      foreach (FilterNode child in this.children)
        child.Dispose();
      this.children.Clear();
    }
    base.Dispose4(disposing);
  }
}
