/*
 * Turns a document's element tree into layout nodes grouped for painting order. Build makes the
 * document's first child the root node and each later child a node placed by z-index. Create walks
 * an element's descendants through two mutually recursive local functions. Each descendant either
 * stays in its parent's child list, is recorded in the node's block, text or inline-block lists,
 * or is split off into a node of its own. Split-off nodes collect in a target list shared down the
 * walk. The private constructor buckets them by negative, zero or positive z-index, and
 * NodeWrapper lets a node stand in an ordinary child list.
 */
using Microsoft.Extensions.Logging;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Collections;

internal sealed partial class TreeLayout
{
  /// <summary>
  /// Adds a separate root node to LayoutNode. Build fills it from the document's first child and
  /// puts the remaining children in the inherited z-index lists.
  /// </summary>
  internal sealed class LayoutRoot : TreeLayout.LayoutNode
  {
    private TreeLayout.LayoutNode rootNode;
    private float offsetX;
    private float offsetY;
    private float offsetZ;

    public TreeLayout.LayoutNode GetRootNode()
    {
      return this.rootNode;
    }

    public void SetRootNode(TreeLayout.LayoutNode node)
    {
      this.rootNode = node;
    }

    public float GetOffsetX()
    {
      return this.offsetX;
    }

    public void SetOffsetX(float value)
    {
      this.offsetX = value;
    }

    public float GetOffsetY()
    {
      return this.offsetY;
    }

    public void SetOffsetY(float value)
    {
      this.offsetY = value;
    }

    public float GetOffsetZ()
    {
      return this.offsetZ;
    }

    public void SetOffsetZ(float value)
    {
      this.offsetZ = value;
    }
  }

  internal sealed partial class NodeWrapper : LayoutElement, IDisposable
  {
    /// <summary>
    /// Node built for a table or replaced element. The wrapper takes that element's slot in its
    /// parent's child list, so it keeps its place while carrying its own node.
    /// </summary>
    private TreeLayout.LayoutNode wrappedNode;
    private LayoutElement element;

    public TreeLayout.LayoutNode GetWrappedNode()
    {
      return this.wrappedNode;
    }

    private void SetWrappedNode(TreeLayout.LayoutNode node)
    {
      this.wrappedNode = node;
    }

    public LayoutElement Element()
    {
      return this.element;
    }

    public void SetElement(LayoutElement value)
    {
      this.element = value;
    }

    public NodeWrapper(TreeLayout.LayoutNode node)
    {
      this.SetWrappedNode(node);
    }

    /// <summary>
    /// These overloads fill missing arguments with 0 and false and forward to the four-argument
    /// Arrange, so Arrange(5) equals Arrange(5, 0, false, false).
    /// </summary>
    public void Arrange()
    {
      this.Arrange(0.0f, 0.0f, false, false);
    }

    public void Arrange(float x)
    {
      this.Arrange(x, 0.0f, false, false);
    }

    public void Arrange(float x, float y)
    {
      this.Arrange(x, y, false, false);
    }

    public void Arrange(
      float x,
      float y,
      bool flag)
    {
      this.Arrange(x, y, flag, false);
    }

    public void ArrangeAt(float x, float y)
    {
      this.ArrangeAt(x, y, false);
    }
  }

  /// <summary>
  /// An element with its painting groups. blockElements and extraElements hold descendants kept in
  /// the element tree, inlineBlockNodes holds inline-block descendants, and the three node lists
  /// hold split-off nodes by the sign of their zIndex.
  /// </summary>
  internal class LayoutNode
  {
    public List<LayoutElement> blockElements;
    public List<TreeLayout.LayoutNode> inlineBlockNodes;
    public List<TreeLayout.LayoutNode> negativeNodes;
    public List<TreeLayout.LayoutNode> zeroNodes;
    public List<TreeLayout.LayoutNode> positiveNodes;
    public List<LayoutElement> extraElements;
    /// <summary>
    /// Zero when the style's z-index is auto, otherwise its numeric value. It decides which list of
    /// a parent the node joins.
    /// </summary>
    public long zIndex;
    private LayoutElement element;

    public LayoutNode()
    {
      this.blockElements = new List<LayoutElement>();
      this.inlineBlockNodes = new List<TreeLayout.LayoutNode>();
      this.negativeNodes = new List<TreeLayout.LayoutNode>();
      this.zeroNodes = new List<TreeLayout.LayoutNode>();
      this.positiveNodes = new List<TreeLayout.LayoutNode>();
      this.extraElements = new List<LayoutElement>();
    }

    /// <summary>
    /// Takes the lists built by Create as they are, without copying them. Each stacked child is
    /// placed by zIndex: negative and positive ones by sorted insertion, zero ones in arrival
    /// order.
    /// </summary>
    private LayoutNode(
      LayoutElement element,
      IEnumerable<TreeLayout.LayoutNode> children,
      List<LayoutElement> blocks,
      List<TreeLayout.LayoutNode> inlineBlocks,
      List<LayoutElement> extras)
    {
      this.SetElement(element);
      this.blockElements = blocks;
      this.inlineBlockNodes = inlineBlocks;
      this.negativeNodes = new List<TreeLayout.LayoutNode>();
      this.zeroNodes = new List<TreeLayout.LayoutNode>();
      this.positiveNodes = new List<TreeLayout.LayoutNode>();
      this.extraElements = extras;
      foreach (TreeLayout.LayoutNode child in children)
      {
        if (child.zIndex < 0L)
          TreeLayout.LayoutNode.InsertSorted(this.negativeNodes, child);
        else if (child.zIndex == 0L)
          this.zeroNodes.Add(child);
        else
          TreeLayout.LayoutNode.InsertSorted(this.positiveNodes, child);
      }
      ZIndex value = element.GetStyle().GetZIndex();
      this.zIndex = value.IsAuto() ? 0L : (long) (int) value;
    }

    public LayoutElement GetElement()
    {
      return this.element;
    }

    /// <summary>
    /// Also recomputes zIndex from the new element's style, so the value must be non-null, and
    /// replacing it can change the bucket an AddNode call picks later.
    /// </summary>
    public void SetElement(LayoutElement value)
    {
      this.element = value;
      ZIndex zValue = this.GetElement().GetStyle().GetZIndex();
      this.zIndex = zValue.IsAuto() ? 0L : (long) (int) zValue;
    }

    public bool IsEmpty()
    {
      return this.blockElements.Count + this.inlineBlockNodes.Count + this.negativeNodes.Count + this.zeroNodes.Count + this.positiveNodes.Count + this.extraElements.Count == 0;
    }

    /// <summary>
    /// With append true the node goes to the end of its bucket, regardless of order. With false the
    /// negative and positive buckets stay sorted. Zero-index nodes are appended either way.
    /// </summary>
    public void AddNode(TreeLayout.LayoutNode node, bool append)
    {
      if (node.zIndex < 0L)
      {
        if (append)
          this.negativeNodes.Insert(this.negativeNodes.Count, node);
        else
          TreeLayout.LayoutNode.InsertSorted(this.negativeNodes, node);
      }
      else if (node.zIndex == 0L)
      {
        if (append)
          this.zeroNodes.Insert(this.zeroNodes.Count, node);
        else
          this.zeroNodes.Add(node);
      }
      else if (append)
        this.positiveNodes.Insert(this.positiveNodes.Count, node);
      else
        TreeLayout.LayoutNode.InsertSorted(this.positiveNodes, node);
    }

    /// <summary>
    /// The comparer never returns 0, so an equal zIndex is never reported as a match. A negative
    /// result is complemented into the insertion point.
    /// </summary>
    private static void InsertSorted(List<TreeLayout.LayoutNode> list, TreeLayout.LayoutNode node)
    {
      int index = ListSearch.BinarySearch<TreeLayout.LayoutNode>((IList<TreeLayout.LayoutNode>) list, node, (Func<TreeLayout.LayoutNode, TreeLayout.LayoutNode, int>) ((left, right) => left.zIndex <= right.zIndex ? -1 : 1));
      if (index < 0)
        index = ~index;
      list.Insert(index, node);
    }

    public static TreeLayout.LayoutRoot Build(DocumentRoot root, int depth)
    {
      TreeLayout.LayoutRoot layoutRoot = new TreeLayout.LayoutRoot();
      // Skip(1) leaves the first child for the root node. Each other child becomes a node inserted
      // by sorted z-index.
      foreach (LayoutElement child in ((IEnumerable<LayoutElement>) root.GetChildren()).Skip<LayoutElement>(1))
      {
        layoutRoot.AddNode(TreeLayout.LayoutNode.Create(child, depth), false);
      }
      // Requires the document to have at least one child.
      layoutRoot.SetRootNode(TreeLayout.LayoutNode.Create(root.GetChildren()[0], depth));
      // The root's own element is a shallow copy of the document, and SetElement takes the root's
      // zIndex from that copy's style.
      layoutRoot.SetElement(((ContainerElement) root).Copy(new ElementCopy.ShallowOptions()));
      return layoutRoot;
    }

    public static TreeLayout.LayoutNode Create(LayoutElement element, int depth)
    {
      return TreeLayout.LayoutNode.Create(element, depth, (List<TreeLayout.LayoutNode>) null, false);
    }

    public static TreeLayout.LayoutNode Create(LayoutElement element, int depth, List<TreeLayout.LayoutNode> target)
    {
      return TreeLayout.LayoutNode.Create(element, depth, target, false);
    }

    public static TreeLayout.LayoutNode Create(
      LayoutElement element,
      int depth,
      List<TreeLayout.LayoutNode> target,
      bool isNested)
    {
      // stacked becomes the new node's z-sorted children. When the caller passes a target,
      // split-off descendants go there instead, and stacked only receives nested relative and
      // nested floated ones.
      List<TreeLayout.LayoutNode> stacked = new List<TreeLayout.LayoutNode>();
      if (target == null)
        target = stacked;
      List<LayoutElement> blocks = new List<LayoutElement>();
      List<TreeLayout.LayoutNode> inlineBlocks = new List<TreeLayout.LayoutNode>();
      List<LayoutElement> extras = new List<LayoutElement>();

      // Returns the element to keep in its parent's child list, or null when it was moved
      // elsewhere. A reference is first replaced by its target.
      LayoutElement WrapElement(LayoutElement current)
      {
        ElementReference reference = current as ElementReference;
        if (reference != null)
          current = (LayoutElement) reference.GetTarget();
        // For one tag pair, a visible first child sets the border gap from its top to its bottom,
        // so top 10 and height 5 give (10, 15). If other children follow, that first child is then
        // moved to the end.
        if (current.GetChildren().Count > 0 && current.GetChildren()[0].GetTagName() == StringLookup.Get(-1127276085) && current.GetTagName() == StringLookup.Get(-1127276504))
        {
          LayoutElement first = current.GetChildren()[0];
          if (!first.IsHidden())
          {
            current.SetBorderGap(Tuple.Create<float, float>((float) first.GetTop(), (float) (first.GetTop() + first.GetHeight())));
            if (current.GetChildren().Count > 1)
            {
              current.GetChildren().RemoveAt(0);
              current.GetChildren().Add(first);
            }
          }
        }
        ElementStyle style = current.GetStyle();
        // An explicit z-index on a positioned element, opacity below 1, a transform or fixed
        // position makes the element its own node in target. That node is built with no target, so
        // its descendants stack inside it.
        if (style.GetPosition() != PositionKind.Static && !style.GetZIndex().IsAuto() || style.GetOpacity() < 1f || style.HasTransform() || style.GetPosition() == PositionKind.Fixed)
        {
          target.Add(TreeLayout.LayoutNode.Create(current, depth));
        }
        else
        {
          bool flag = style.GetFloat() != FloatMode.None || style.GetClear() != ClearMode.None;
          if (style.GetPosition() != PositionKind.Static)
          {
            // This branch handles positioned elements with auto z-index. A relative one inside a
            // nested walk joins stacked, a floated one starts its own group, and any other shares
            // target with its descendants.
            if (isNested && style.GetPosition() == PositionKind.Relative)
              stacked.Insert(stacked.Count, TreeLayout.LayoutNode.Create(current, depth, stacked, true));
            else if (flag)
              target.Add(TreeLayout.LayoutNode.Create(current, depth));
            else
              target.Insert(target.Count, TreeLayout.LayoutNode.Create(current, depth, target));
          }
          else if (flag)
          {
            // Floated static elements are built as nested, so their relative descendants stay with
            // them.
            if (isNested)
              stacked.Add(TreeLayout.LayoutNode.Create(current, depth, target, true));
            else
              target.Add(TreeLayout.LayoutNode.Create(current, depth, target, true));
          }
          else if (current.IsInlineBlock())
          {
            // Inline-blocks become nodes of this node and leave the parent's children through the
            // null return below.
            inlineBlocks.Add(TreeLayout.LayoutNode.Create(current, depth, target, isNested));
          }
          else
          {
            if (current is TableElement || current is ReplacedElement)
              return (LayoutElement) new TreeLayout.NodeWrapper(TreeLayout.LayoutNode.Create(current, depth, target, isNested));
            int? blockIndex;
            int? extraIndex;
            // Indexes are taken before the children are walked, so the element lands ahead of its
            // descendants. With blocks empty, block A holding block B records 0, B is added at 0,
            // then A is inserted at 0, giving [A, B].
            if (current.IsBlock())
            {
              blockIndex = new int?(blocks.Count);
              extraIndex = new int?(extras.Count);
            }
            else if (current is TextElement)
            {
              blockIndex = new int?();
              extraIndex = new int?(extras.Count);
            }
            else
            {
              blockIndex = new int?();
              extraIndex = new int?();
            }
            current = WrapChildren(current);
            if (blockIndex.HasValue)
              blocks.Insert(blockIndex.Value, current);
            if (extraIndex.HasValue)
              extras.Insert(extraIndex.Value, current);
            return current;
          }
        }
        return (LayoutElement) null;
      }

      LayoutElement WrapChildren(LayoutElement current)
      {
        if (current is ContainerElement || current.IsContainer())
        {
          List<LayoutElement> elementList = new List<LayoutElement>();
          foreach (LayoutElement child in current.GetChildren())
          {
            LayoutElement wrapped = WrapElement(child);
            if (wrapped != null)
              elementList.Add(wrapped);
          }
          current.SetChildren(elementList);
        }
        return current;
      }

      element = WrapChildren(element);
      return new TreeLayout.LayoutNode(element, (IEnumerable<TreeLayout.LayoutNode>) stacked, blocks, inlineBlocks, extras);
    }
  }
}
