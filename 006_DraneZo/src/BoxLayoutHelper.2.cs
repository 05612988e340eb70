/*
 * Arranges boxes along one axis and lays out a chain of segments. LayoutSlot and its two
 * subclasses copy a box's size, two margins and an origin for one axis. ApplySpacing, FitSlot and
 * ArrangeSiblings resolve the parts for which azbk() holds against an available length, and Apply
 * writes the results back to the box. BuildConnectors uses these solvers to place nodes in the
 * eight cells around an element's central area, then lays each node out through PlaceLabel.
 * EnumerateGroups walks context.dhfc and either reuses an earlier result or calls LayoutSegment,
 * which lays out one group through LayoutGroup and then writes or appends the entry for the next
 * segment.
 */
using System;
using System.Collections.Generic;
using System.Linq;

internal sealed class BoxLayoutHelper {
  /// <summary>
  /// Resolves one box's leading margin, trailing margin and size on one axis so that, together with
  /// the origin, they fill available. A ConstrainedSlot is used when vertical is false and an
  /// UnboundedSlot when it is true. Nothing reaches the box until slot.Apply() at the end, so every
  /// step below works only on the slot's copies.
  /// </summary>
  public static void ApplySpacing(LayoutContext context, LayoutBox box, Length available, bool vertical, bool autoLeading) {
    LayoutSlot slot;
    if (!vertical) {
      slot = new ConstrainedSlot(context, box);
    } else {
      slot = new UnboundedSlot(context, box);
    }
    // The origin is the fixed offset in front of the leading margin. Every solving step below
    // subtracts it before sharing out the remaining space.
    Length origin = slot.Origin();
    Length[] parts = new Length[] { slot.LeadingMargin(), slot.TrailingMargin(), slot.Size() };
    IEnumerable<Length> fixedParts = EnumerableHelpers.ggbu<Length>(parts, part => !part.azbk());
    // The parts that ggbu keeps for !azbk() are summed with the origin. If they already exceed
    // available, every part for which azbk() holds is set to 0, so that the overflow is not made
    // larger. Example: origin 10, fixed size 120 and available 100 gives 130 > 100, so azbk()
    // margins become 0.
    if (origin + (Length)fixedParts.Sum(part => (float)part) > available) {
      if (slot.LeadingMargin().azbk())
        slot.SetLeadingMargin((Length)0);
      if (slot.TrailingMargin().azbk())
        slot.SetTrailingMargin((Length)0);
      if (slot.Size().azbk())
        slot.SetSize((Length)0);
    }
    // When none of the three parts satisfies azbk(), one margin is forced to Length.azay.
    // autoLeading picks which one, so the later steps can solve that margin.
    if (!slot.LeadingMargin().azbk() && !slot.TrailingMargin().azbk() && !slot.Size().azbk()) {
      if (autoLeading)
        slot.SetLeadingMargin(Length.azay);
      else
        slot.SetTrailingMargin(Length.azay);
    }
    Length[] current = new Length[] { slot.LeadingMargin(), slot.TrailingMargin(), slot.Size() };
    // When the ggbq/ggbu check over the azbk() parts passes, the first of size, leading margin or
    // trailing margin that satisfies azbk() takes what is left after the other two and the origin.
    // Example: available 100, origin 10, leading 5, size 60 and trailing azbk() gives trailing =
    // 100 - 10 - 5 - 60 = 25.
    if (EnumerableHelpers.ggbq<Length>(EnumerableHelpers.ggbu<Length>(current, part => part.azbk())) == 1) {
      if (slot.Size().azbk())
        slot.SetSize(available - slot.Origin() - slot.LeadingMargin() - slot.TrailingMargin());
      else if (slot.LeadingMargin().azbk())
        slot.SetLeadingMargin(available - slot.Origin() - slot.TrailingMargin() - slot.Size());
      else if (slot.TrailingMargin().azbk())
        slot.SetTrailingMargin(available - slot.Origin() - slot.LeadingMargin() - slot.Size());
    }
    // If size is still open, every open margin falls to 0 and the size absorbs the rest. Example:
    // available 100, origin 10, both margins open, size open gives size 90 with margins 0.
    if (slot.Size().azbk()) {
      if (slot.LeadingMargin().azbk())
        slot.SetLeadingMargin((Length)0);
      if (slot.TrailingMargin().azbk())
        slot.SetTrailingMargin((Length)0);
      slot.SetSize(available - slot.Origin() - slot.LeadingMargin() - slot.TrailingMargin());
    }
    // This is reached with a fixed size and both margins open, so the leftover is split evenly,
    // which centres the box. Example: available 100, origin 10, size 60 gives 15 on each side.
    if (slot.LeadingMargin().azbk() && slot.TrailingMargin().azbk()) {
      Length half = (available - slot.Origin() - slot.Size()) / (Length)2f;
      slot.SetTrailingMargin(half);
      slot.SetLeadingMargin(half);
    }
    slot.Apply();
  }

  /// <summary>
  /// Sizes three sibling boxes that share one axis. Index 0, 1 and 2 are read unconditionally, so
  /// nodes must yield at least three items, and only those three take part in the sizing math. Open
  /// margins are zeroed first, so the extents below count only real margins and the origin. Every
  /// slot is applied at the end.
  /// </summary>
  public static void ArrangeSiblings(LayoutContext context, IEnumerable<ElementNode> nodes, bool vertical, Length available) {
    List<LayoutSlot> slots = EnumerableHelpers.ggbk<LayoutSlot>(EnumerableHelpers.ggbz<ElementNode, LayoutSlot>(nodes, node => vertical ? (LayoutSlot)new UnboundedSlot(context, node) : new ConstrainedSlot(context, node)));
    LayoutSlot first = slots[0];
    LayoutSlot middle = slots[1];
    LayoutSlot last = slots[2];
    foreach (LayoutSlot slot in slots) {
      if (slot.LeadingMargin().azbk())
        slot.SetLeadingMargin((Length)0);
      if (slot.TrailingMargin().azbk())
        slot.SetTrailingMargin((Length)0);
    }
    // When the middle node's __ne651c11b4033d56e3c52ff40 check passes, the middle keeps a centred
    // position. Each side is therefore budgeted as twice the larger of the two side extents, so
    // one side can mirror the other.
    if (((ElementNode)middle.GetNode()).__ne651c11b4033d56e3c52ff40()) {
      if (middle.Size().azbk()) {
        float maxSides = 2f * Math.Max(first.GetMaxExtent(), last.GetMaxExtent());
        // If the middle's max extent plus the symmetric side budget fits, the middle takes its
        // MaxSize outright. With an UnboundedSlot and an open size, MaxSize is 1000000, so this
        // test practically always fails.
        if (available >= (Length)(middle.GetMaxExtent() + maxSides)) {
          middle.SetSize((Length)middle.MaxSize());
        } else {
          // Otherwise the middle starts at MinSize and receives the leftover space in proportion
          // to its own slack against the combined side slack. Example: available 300, middle min
          // 50 max 150 with zero end, side extents min 40 max 100. That gives minSides 80,
          // maxSides 200 and remaining 300 - 50 - 80 = 170, so the middle grows by 170 * 100 / 220
          // ≈ 77.3, to about 127.3.
          float minSides = 2f * Math.Max(first.GetMinExtent(), last.GetMinExtent());
          middle.SetSize((Length)middle.MinSize());
          Length remaining = available - middle.GetOuterEnd() - (Length)minSides;
          if (remaining > (Length)0) {
            float sideSlack = maxSides - minSides;
            float middleSlack = middle.MaxSize() - middle.MinSize();
            float totalSlack = sideSlack + middleSlack;
            middle.SetSize(middle.Size() + remaining * (Length)middleSlack / (Length)totalSlack);
          }
        }
      }
      // Each open side is clamped to half of what the middle leaves, less its own origin and
      // margins. Both sides therefore get the same budget and the middle stays centred. Example:
      // available 300 and middle outer end 127.3 give 86.35 minus that side's GetEnd.
      if (first.Size().azbk())
        first.ClampSize((float)(available - middle.GetOuterEnd()) / 2f - (float)first.GetEnd());
      if (last.Size().azbk())
        last.ClampSize((float)(available - middle.GetOuterEnd()) / 2f - (float)last.GetEnd());
    } else {
      // Without a centred middle, only the first and last boxes are sized. If both are open and
      // their max extents fit, both take MaxSize; otherwise both start at MinSize and split any
      // leftover in proportion to their slack. Example: leftover 30 with slacks 10 and 20 gives
      // +10 and +20.
      if (first.Size().azbk() && last.Size().azbk()) {
        if (available >= (Length)(first.GetMaxExtent() + last.GetMaxExtent())) {
          first.SetSize((Length)first.MaxSize());
          last.SetSize((Length)last.MaxSize());
        } else {
          first.SetSize((Length)first.MinSize());
          last.SetSize((Length)last.MinSize());
          Length remaining = available - first.GetOuterEnd() - last.GetOuterEnd();
          if (remaining > (Length)0) {
            float firstSlack = first.MaxSize() - first.MinSize();
            float lastSlack = last.MaxSize() - last.MinSize();
            float totalSlack = firstSlack + lastSlack;
            first.SetSize(first.Size() + remaining * (Length)firstSlack / (Length)totalSlack);
            last.SetSize(last.Size() + remaining * (Length)lastSlack / (Length)totalSlack);
          }
        }
      } else if (first.Size().azbk()) {
        first.ClampSize((float)(available - last.GetOuterEnd() - first.GetEnd()));
      } else if (last.Size().azbk()) {
        last.ClampSize((float)(available - first.GetOuterEnd() - last.GetEnd()));
      }
    }
    foreach (LayoutSlot slot in slots)
      slot.Apply();
  }

  /// <summary>
  /// Normalises two class-like lists on the style. Entries whose etox() matches one string are kept
  /// and mark found. Entries matching the second string are removed, and the index steps back so
  /// the element shifted into that slot is not skipped. A new stt for the first string, with count
  /// 1, is added to acqx only when value is null and no matching entry was found in either list.
  /// Otherwise the lists only lose entries.
  /// </summary>
  public static void UpdateStyleClasses(ColumnStyle style, object value) {
    bool found = false;
    for (int index = 0; index < style.acqx().Count; ++index) {
      string str = style.acqx()[index].etox();
      if (str == ea.zqe(-2022962598))
        found = true;
      else if (str == ea.zqe(-2022911546)) {
        style.acqx().RemoveAt(index);
        --index;
      }
    }
    for (int index = 0; index < style.acqy().Count; ++index) {
      string str = style.acqy()[index].etox();
      if (str == ea.zqe(-2022962598))
        found = true;
      else if (str == ea.zqe(-2022911546)) {
        style.acqy().RemoveAt(index);
        --index;
      }
    }
    if (value != null || found)
      return;
    style.acqx().Add(new stt(ea.zqe(-2022962598), 1));
  }

  /// <summary>
  /// Builds labelled nodes for the cells around an element's central area and returns them after
  /// PlaceLabel has laid each one out. Edge cells hold up to three siblings each and corner cells
  /// hold one. Every node is built by createNode from a name and its cell size, and nodes whose
  /// __ne651c11b4033d56e3c52ff40 check fails are left out of the result.
  /// </summary>
  public static IEnumerable<LayoutBox> BuildConnectors(LayoutContext context, osq document, BoxElement element, sdu counters) {
    // name.Substring(1) drops the first character, so name must be non-empty. UpdateStyleClasses
    // receives the non-null name here, so it can remove entries but never add one.
    Func<string, Tuple<Length, Length>, ElementNode> createNode = (name, bounds) => {
      nsc source = new aus(document, name.Substring(1));
      pri page = new pri(xiz.fwkl(ea.zqe(-2023524560), string.Empty, (string)null, document), document, null);
      page.fscd().bajd(source);
      ColumnStyle style = new ColumnStyle((wtc)page, (ColumnStyle)null);
      UpdateStyleClasses(style, name);
      ElementNode node = BoxFactory.dlbg(name, style);
      var display = style.acqw();
      // The flag passed to __n9812f8dffd3e2847e6ba6e63 is true only when the style's acqw() value
      // is neither of the two LayoutDefaults.jid values. The test compares object references, not
      // values.
      node.__n9812f8dffd3e2847e6ba6e63((object)display != (object)LayoutDefaults.jid.ccsu && (object)display != (object)LayoutDefaults.jid.ccst);
      // Only nodes passing __ne651c11b4033d56e3c52ff40 get their children generated. The counters
      // come from counters.epzt() and a fresh empty list is pushed onto state.epzs, and the node
      // is then replaced by the result of gfrj.
      if (node.__ne651c11b4033d56e3c52ff40()) {
        sdu state = counters.epzt();
        List<int> indices = state.epzq;
        Dictionary<string, List<int>> markers = state.epzr;
        state.epzs.Add(new List<string>());
        dje_zA5E2L8YWAH9LGLSXFBT7HH8M36QPJ2XRCY7Z5VM4_ejd.gfrm(state, node.__nf9713b4de39f2a109e7d0321());
        node.__na53baa31382cb800fbcb28a5(dje_zA5E2L8YWAH9LGLSXFBT7HH8M36QPJ2XRCY7Z5VM4_ejd.gfrw(node.__nf9713b4de39f2a109e7d0321(), (LayoutBox)node, indices, markers, context.dhez, context.dhfn(), (object)context, (object)element, context.dhfw()));
        node = (ElementNode)(object)dje_zA5E2L8YWAH9LGLSXFBT7HH8M36QPJ2XRCY7Z5VM4_ejd.gfrj(node, context.dhfw());
        dje_zA5E2L8YWAH9LGLSXFBT7HH8M36QPJ2XRCY7Z5VM4_ejd.gfsa(node, false);
      }
      BoxBinder.carn((LayoutBox)node, bounds, (BindMode)0);
      // Nodes failing the check are collapsed: both dimensions are set to zero and
      // __n82f1d3a9fd686917121b2a1a is called for each of the four kti values 0 to 3.
      if (!node.__ne651c11b4033d56e3c52ff40()) {
        Length zero = (Length)0;
        node.__n122dd136722118ebce6b0914(zero);
        node.__na87e7c1ca440b8254156bb9f(zero);
        foreach (kti side in new kti[] { (kti)0, (kti)1, (kti)2, (kti)3 })
          node.__n82f1d3a9fd686917121b2a1a(side);
      }
      return node;
    };
    Length topHeight = element.__nfd9a9dbd2e298a184e3b5ece();
    Length bottomHeight = element.__n5a2c85bf90177679f992c40d();
    Length leftWidth = element.__nc25483d95c13ae2a0bc5cbb8();
    Length rightWidth = element.__n289dddb5672f32d23b7625fb();
    Length centerWidth = element.__n4a0a7da1e5eff7a22bc0397a();
    Length centerHeight = element.__n7edbcf38cac275fd201830d9();
    // rightX and bottomY are where the third column and third row start, so the right and bottom
    // cells sit after the left/top cells plus the centre. Example: leftWidth 50 and centerWidth
    // 400 give rightX 450.
    Length rightX = leftWidth + centerWidth;
    Length bottomY = topHeight + centerHeight;
    List<ElementNode> connectors = new List<ElementNode>();
    // Fills one edge cell with three siblings. vertical picks the suffix set and which tuple item
    // is the main-axis extent: Item1 when false and Item2 when true. The other item becomes the
    // cross extent. If the ggbp check finds no node passing __ne651c11b4033d56e3c52ff40, the edge
    // adds nothing.
    Action<string, bool, Tuple<Length, Length>, Length, Length> addVerticalConnectors = (prefix, vertical, bounds, x, y) => {
      string[] suffixes;
      Length extent;
      Length crossExtent;
      if (vertical) {
        suffixes = new string[] { ea.zqe(-2022943727), ea.zqe(-2022917380), ea.zqe(-2022963179) };
        crossExtent = bounds.Item1;
        extent = bounds.Item2;
      } else {
        suffixes = new string[] { ea.zqe(-2022953209), ea.zqe(-2022964081), ea.zqe(-2022963176) };
        extent = bounds.Item1;
        crossExtent = bounds.Item2;
      }
      List<ElementNode> nodes = EnumerableHelpers.ggbk<ElementNode>(EnumerableHelpers.ggbz<string, ElementNode>(suffixes, suffix => createNode(string.Format(ea.zqe(-2023524664), prefix, suffix), bounds)));
      if (!EnumerableHelpers.ggbp<ElementNode>(nodes, candidate => candidate.__ne651c11b4033d56e3c52ff40()))
        return;
      ArrangeSiblings(context, nodes, vertical, extent);
      // Each node is paired with weight 0, 0.5 or 1. After it is placed at the cell's corner, it
      // is shifted along the main axis by weight times the free space, so it sits at the start,
      // the centre or the end of the cell. Example: extent 200 and node size 40 give offsets 0, 80
      // and 160.
      foreach (Tuple<ElementNode, float> entry in EnumerableHelpers.ggbx<ElementNode, float, Tuple<ElementNode, float>>(nodes, new float[] { 0f, 0.5f, 1f }, (item, weight) => Tuple.Create<ElementNode, float>(item, weight))) {
        ElementNode node = entry.Item1;
        float offset = entry.Item2;
        if (node.__ne651c11b4033d56e3c52ff40()) {
          node.__nd80cd60a7f80bb895fd50d2e(x);
          node.__n5aeb463e9090b3608600154e(y);
          if (vertical)
            node.__n5aeb463e9090b3608600154e(node.__n768ccb2014cbfa9abffcb366() + (Length)offset * (extent - node.__necb84a17b054a967c1880de9()));
          else
            node.__nd80cd60a7f80bb895fd50d2e(node.__n3e73c8a9a3e8ccbdf9eb181a() + (Length)offset * (extent - node.__nf63db55de577ec091a65fada()));
          // The cross axis is then solved with ApplySpacing over crossExtent. autoLeading is true
          // only for the prefixes used by the first and third edge calls below.
          ApplySpacing(context, node, crossExtent, !vertical, prefix == ea.zqe(-2022943727) || prefix == ea.zqe(-2022953209));
          connectors.Add(node);
        }
      }
    };
    // Top and bottom cells span centerWidth starting at x = leftWidth, and left and right cells
    // span centerHeight starting at y = topHeight. This leaves the central area itself empty.
    addVerticalConnectors(ea.zqe(-2022943727), false, Tuple.Create<Length, Length>(centerWidth, topHeight), leftWidth, (Length)0);
    addVerticalConnectors(ea.zqe(-2022963179), false, Tuple.Create<Length, Length>(centerWidth, bottomHeight), leftWidth, bottomY);
    addVerticalConnectors(ea.zqe(-2022953209), true, Tuple.Create<Length, Length>(leftWidth, centerHeight), (Length)0, topHeight);
    addVerticalConnectors(ea.zqe(-2022963176), true, Tuple.Create<Length, Length>(rightWidth, centerHeight), rightX, topHeight);
    // Fills one corner cell with a single node and solves it on both axes. Whether the leading
    // margin is the one forced open depends on whether the name contains the top-edge or left-edge
    // prefix.
    Action<string, Length, Length, Length, Length> addHorizontalConnector = (name, width, height, x, y) => {
      ElementNode node = createNode(name, Tuple.Create<Length, Length>(width, height));
      if (!node.__ne651c11b4033d56e3c52ff40())
        return;
      node.__nd80cd60a7f80bb895fd50d2e(x);
      node.__n5aeb463e9090b3608600154e(y);
      ApplySpacing(context, node, height, true, name.Contains(ea.zqe(-2022943727)));
      ApplySpacing(context, node, width, false, name.Contains(ea.zqe(-2022953209)));
      connectors.Add(node);
    };
    // The corners sit at the four combinations of x in {0, rightX} and y in {0, bottomY}, and each
    // is sized by its neighbouring column width and row height.
    addHorizontalConnector(ea.zqe(-2023524647), leftWidth, topHeight, (Length)0, (Length)0);
    addHorizontalConnector(ea.zqe(-2023524618), rightWidth, topHeight, rightX, (Length)0);
    addHorizontalConnector(ea.zqe(-2023524722), leftWidth, bottomHeight, (Length)0, bottomY);
    addHorizontalConnector(ea.zqe(-2023524704), rightWidth, bottomHeight, rightX, bottomY);
    return EnumerableHelpers.ggbz<ElementNode, LayoutBox>(connectors, connector => PlaceLabel(context, element, connector));
  }

  /// <summary>
  /// Lays out a box's content through LayoutEngine.estj with the limit Length.azaz. When the
  /// resulting alignment passes azbp(1) or azbp(7), all children are moved down as one block. The
  /// returned box is the laid-out result, not the box passed in.
  /// </summary>
  public static LayoutBox PlaceLabel(LayoutContext context, BoxElement element, LayoutBox box) {
    LayoutResult result = LayoutEngine.estj(context, (ContainerBox)(object)box, Length.azaz, null, element.__nf9713b4de39f2a109e7d0321().acrb(), true, new List<Annotation>(), new List<Annotation>(), new List<Annotation>(), null);
    LayoutBox laidOut = result.cehj();
    result.cehl();
    Length alignment = laidOut.__nf9713b4de39f2a109e7d0321().acid();
    if (alignment.azbp(1) || alignment.azbp(7)) {
      if (laidOut.__n8d5faa2d082b3fabcf299b62().Count != 0) {
        LayoutBox firstChild = laidOut.__n8d5faa2d082b3fabcf299b62()[0];
        LayoutBox lastChild = laidOut.__n8d5faa2d082b3fabcf299b62()[laidOut.__n8d5faa2d082b3fabcf299b62().Count - 1];
        Length top = firstChild.__n768ccb2014cbfa9abffcb366();
        // used runs from the first child's __n768ccb2014cbfa9abffcb366 value to the last child's
        // __n768ccb2014cbfa9abffcb366 plus __necb84a17b054a967c1880de9. The free space is the
        // box's __na1ab36104cf11d8c1b741dfb minus that span. Under azbp(1) it is halved, which
        // centres the block; under azbp(7) the full amount pushes it to the end. Example: 100 with
        // used 60 gives offsets 20 and 40.
        Length used = lastChild.__n768ccb2014cbfa9abffcb366() + lastChild.__necb84a17b054a967c1880de9() - top;
        Length offset = laidOut.__na1ab36104cf11d8c1b741dfb() - used;
        if (alignment.azbp(1))
          offset /= (Length)2f;
        foreach (LayoutBox child in laidOut.__n8d5faa2d082b3fabcf299b62())
          child.__ne9ca4c335b51e651d641b52a(0f, (float)offset, false, false);
      }
    }
    return laidOut;
  }

  /// <summary>
  /// A reduced form of ApplySpacing: there is no overflow check and no margin is forced open. An
  /// open size absorbs the rest after open margins are zeroed; otherwise two open margins split the
  /// leftover evenly, and one open margin takes it alone. Example: extent 120, origin 20, size 60
  /// and both margins open give 20 each.
  /// </summary>
  private static void FitSlot(LayoutSlot slot, float extent) {
    Length available = (Length)extent - slot.Origin();
    if (slot.Size().azbk()) {
      if (slot.LeadingMargin().azbk())
        slot.SetLeadingMargin((Length)0);
      if (slot.TrailingMargin().azbk())
        slot.SetTrailingMargin((Length)0);
      slot.SetSize(available - slot.LeadingMargin() - slot.TrailingMargin());
    } else if (slot.LeadingMargin().azbk() && slot.TrailingMargin().azbk()) {
      Length half = (available - slot.Size()) / (Length)2f;
      slot.SetTrailingMargin(half);
      slot.SetLeadingMargin(half);
    } else if (slot.LeadingMargin().azbk()) {
      slot.SetLeadingMargin(available - slot.Size() - slot.TrailingMargin());
    } else if (slot.TrailingMargin().azbk()) {
      slot.SetTrailingMargin(available - slot.Size() - slot.LeadingMargin());
    }
    slot.Apply();
  }

  /// <summary>
  /// ArrangeHorizontalRun and ArrangeVerticalRun pass their step methods to eyq.bgae and eyq.bgaf,
  /// with the same context and extent and false as the last argument. Each step fits one box
  /// through FitSlot on the matching axis and returns that same box.
  /// </summary>
  public static void ArrangeHorizontalRun(LayoutBox box, LayoutContext context, float extent) {
    eyq.bgae<LayoutContext, float, bool, LayoutBox>(box, ArrangeBlockStep, context, extent, false);
  }

  public static LayoutBox ArrangeBlockStep(LayoutBox box, LayoutContext context, float extent, bool last) {
    FitSlot(new ConstrainedSlot(context, box), extent);
    return box;
  }

  public static void ArrangeVerticalRun(LayoutBox box, LayoutContext context, float extent) {
    eyq.bgaf<LayoutContext, float, bool, LayoutBox>(box, ArrangeVerticalStep, context, extent, false);
  }

  public static LayoutBox ArrangeVerticalStep(LayoutBox box, LayoutContext context, float extent, bool last) {
    FitSlot(new UnboundedSlot(context, box), extent);
    return box;
  }

  /// <summary>
  /// Builds the element that frames one segment and resolves its geometry. Width and height are
  /// filled by the applyPadding lambda, so they stay 0 until it runs. The lambda writes side
  /// lengths into whichever ColumnStyle the captured style variable holds when it is called, which
  /// is the one created just below, not the argument passed in.
  /// </summary>
  public static BoxElement CreateAnnotation(osq document, LayoutBox box, int number, ubu options, LayoutContext context, bool alternate, qzk settings, ColumnStyle style) {
    float width = 0f;
    float height = 0f;
    Action<eej> applyPadding = padding => {
      width = (float)padding.bbyc().bjcw().apdf(oce.diox);
      height = (float)padding.bbyc().bjcu().apdf(oce.diox);
      if (padding.bbye() != null) {
        if (!padding.bbye().borg().azsu())
          style.acky((Length)(float)padding.bbye().borg().azsr().apdf(oce.diox));
        if (!padding.bbye().borc().azsu())
          style.acla((Length)(float)padding.bbye().borc().azsr().apdf(oce.diox));
        if (!padding.bbye().bora().azsu())
          style.acku((Length)(float)padding.bbye().bora().azsr().apdf(oce.diox));
        if (!padding.bbye().bore().azsu())
          style.ackw((Length)(float)padding.bbye().bore().azsr().apdf(oce.diox));
      }
    };
    // Segment number 1 takes a dedicated style and the btld values when btld exists. Every other
    // case takes the style that alternate selects, with btlb when present, else btla or btkz by
    // alternate.
    if (number == 1 && options.fcdr().btld() != null) {
      style = new ColumnStyle(document, document.dlxg(ea.zqe(-2022955771)));
      applyPadding(options.fcdr().btld());
    } else {
      style = new ColumnStyle(document, document.dlxg(alternate ? ea.zqe(-2022963176) : ea.zqe(-2022953209)));
      if (options.fcdr().btlb() == null)
        applyPadding(alternate ? options.fcdr().btla() : options.fcdr().btkz());
      else
        applyPadding(options.fcdr().btlb());
    }
    // The element is bound to the computed width and height, placed at the origin, and then fitted
    // horizontally before vertically.
    BoxElement annotation = BoxFactory.dlbf(settings, style);
    BoxBinder.carn((LayoutBox)annotation, Tuple.Create<Length, Length>((Length)width, (Length)height), (BindMode)0);
    annotation.__nd80cd60a7f80bb895fd50d2e((Length)0);
    annotation.__n5aeb463e9090b3608600154e((Length)0);
    ArrangeHorizontalRun(annotation, context, width);
    ArrangeVerticalRun(annotation, context, height);
    return annotation;
  }

  /// <summary>
  /// Lays one segment's content into its framing element. When settings.ekei() holds, the incoming
  /// token is saved, a copy of the box with an empty child list is laid out instead, and the saved
  /// token is returned at the end in place of the layout's token. The returned status comes from
  /// the layout result.
  /// </summary>
  private static Tuple<BoxElement, BreakToken, LayoutStatus> LayoutGroup(osq document, LayoutContext context, LayoutBox box, qzk settings, bool alternate, BreakToken token, int number, sdu counters, ubu options) {
    ColumnStyle style = box.__nf9713b4de39f2a109e7d0321().acrj();
    BoxElement annotation = CreateAnnotation(document, box, number, options, context, alternate, settings, style);
    box.__nd80cd60a7f80bb895fd50d2e(annotation.__nd816be200ee7a802c08918dd());
    box.__n5aeb463e9090b3608600154e(annotation.__n78e24f42eaf3591a515b399a());
    // limit is the element's __na1ab36104cf11d8c1b741dfb plus __n78e24f42eaf3591a515b399a. The
    // same sum seeds FlowOptions, and limit is passed again to context.dhgm after layout.
    Length limit = annotation.__na1ab36104cf11d8c1b741dfb() + annotation.__n78e24f42eaf3591a515b399a();
    BreakToken savedToken = null;
    if (settings.ekei()) {
      savedToken = token;
      box = ((ContainerBox)(object)box).__n2f03e43ad37cca8701e4ce68(new lmp.ChildList(), true, true);
    }
    context.dhgl();
    List<Length> offsets = new List<Length>();
    List<Annotation> placed = new List<Annotation>();
    List<Annotation> floating = new List<Annotation>();
    FlowOptions flow = new FlowOptions((float)annotation.__ncfea4878f1139fc3d845b92a(), (float)(annotation.__na1ab36104cf11d8c1b741dfb() + annotation.__n78e24f42eaf3591a515b399a()));
    // placed is passed in two argument positions, so both outputs collect into one list.
    LayoutResult result = LayoutEngine.estf(context, box, (Length)(float)limit, token, annotation, flow, true, placed, placed, floating, offsets);
    token = result.cehl();
    // sourceBox keeps the box as it was before layout, because the floating-annotation callbacks
    // below resolve tokens against it rather than the laid-out result.
    LayoutBox sourceBox = box;
    box = result.cehj();
    // In this document mode, a laid-out box whose achc() satisfies azbk() is grown by the
    // shortfall against the element. Example: element 500 and box 420 add 80. The first child
    // marked cude is then stretched the same way against the box, unless its balance is 2 or 6,
    // acil() is non-zero or __na633e3dd481fab98ad95d583 is set.
    if (document.dlvs() == (rfp)1 && box.__nf9713b4de39f2a109e7d0321().acgv().fsau == mfd.mfv.cucx) {
      Length height = box.__nf9713b4de39f2a109e7d0321().achc();
      if (height.azbk() && box.__necb84a17b054a967c1880de9() < annotation.__na1ab36104cf11d8c1b741dfb())
        box.__n122dd136722118ebce6b0914(box.__na1ab36104cf11d8c1b741dfb() + (annotation.__na1ab36104cf11d8c1b741dfb() - box.__necb84a17b054a967c1880de9()));
      LayoutBox footer = EnumerableHelpers.ggby<LayoutBox>(box.__n8d5faa2d082b3fabcf299b62(), child => child.__nf9713b4de39f2a109e7d0321().acgv().fsau == mfd.mfv.cude);
      if (footer != null) {
        height = footer.__nf9713b4de39f2a109e7d0321().achc();
        if (height.azbk() && footer.__nf9713b4de39f2a109e7d0321().acih() != (ColumnBalance)2 && footer.__nf9713b4de39f2a109e7d0321().acih() != (ColumnBalance)6 && (byte)footer.__nf9713b4de39f2a109e7d0321().acil() == 0 && !footer.__na633e3dd481fab98ad95d583() && footer.__necb84a17b054a967c1880de9() < box.__na1ab36104cf11d8c1b741dfb())
          footer.__n122dd136722118ebce6b0914(footer.__na1ab36104cf11d8c1b741dfb() + (box.__na1ab36104cf11d8c1b741dfb() - footer.__necb84a17b054a967c1880de9()));
      }
    }
    LayoutStatus status = result.cehn();
    // context.dhgd(true) is held only while annotations are placed. The finally block resets it,
    // hands a copy of context.dhgg() to the element and clears that list, even if placement
    // throws.
    try {
      context.dhgd(true);
      for (int index = 0; index < placed.Count; ++index)
        AnnotationPlacer.efed(context, number, flow, placed[index], annotation, placed[index].__nf9713b4de39f2a109e7d0321().acih() == (ColumnBalance)6);
      foreach (Annotation item in floating) {
        AnnotationPlacer.efee(context.dhgj(number - 1), context, item, placedElement => AnnotationPlacer.efeg(sourceBox, item.ajwo(), context, flow, annotation, placedElement, token != null ? token.cndk(sourceBox, item.ajwo(), new int[0]) : null));
      }
    } finally {
      context.dhgd(false);
      annotation.__n58e37c377ba79a91ef1ffb84(EnumerableHelpers.ggbk<Annotation>(context.dhgg()));
      context.dhgg().Clear();
    }
    context.dhgm(box, limit);
    lmp.ChildList children = new lmp.ChildList();
    children.Add(box);
    annotation.__na53baa31382cb800fbcb28a5(children);
    IEnumerable<LayoutBox> laidOut = annotation.__n2e724175c8bdd7d305579797();
    // With a null value, UpdateStyleClasses adds its entry unless one is already present, and gfrm
    // then applies the style to counters.
    UpdateStyleClasses(style, null);
    dje_zA5E2L8YWAH9LGLSXFBT7HH8M36QPJ2XRCY7Z5VM4_ejd.gfrm(counters, style);
    Dictionary<string, List<int>> markers = counters.epzr;
    vod registry = context.dhfn();
    List<LayoutEntry> entries = context.dhfc;
    // current is this segment's own state, because LayoutSegment passes index + 1 as number.
    // knownNames and knownIds are built from the entries that ggcd yields for number - 1, so a
    // name or link is credited only where it was not already seen.
    ehm current = entries[number - 1].btij();
    List<string> knownNames = EnumerableHelpers.ggbk<string>(EnumerableHelpers.ggcc<LayoutEntry, string>(EnumerableHelpers.ggcd<LayoutEntry>(entries, number - 1), segmentEntry => segmentEntry.btij().bcqp));
    List<int> knownIds = EnumerableHelpers.ggbk<int>(EnumerableHelpers.ggcc<LayoutEntry, int>(EnumerableHelpers.ggcd<LayoutEntry>(entries, number - 1), segmentEntry => segmentEntry.btij().bcqq));
    foreach (LayoutBox item in laidOut) {
      string name = item.__nf9713b4de39f2a109e7d0321().acql();
      if (name != null && !knownNames.Contains(name)) {
        current.bcqp.Add(name);
        knownNames.Add(name);
        registry.flbh(name, markers, new int?(number - 1), entries);
      }
      ljo link = null;
      if (item.__nca3fe1dc06f471419aebc006() != null)
        registry.flay().TryGetValue(Tuple.Create<LayoutBox, sqj>(item.__nca3fe1dc06f471419aebc006(), (sqj)LayoutDefaults.jid.cdgv), out link);
      if (link != null) {
        bool changed = false;
        int key = link.cpbp();
        bool isNew = !knownIds.Contains(key);
        if (isNew) {
          current.bcqq.Add(key);
          knownIds.Add(key);
          link.cpbm(new int?(number - 1));
        }
        List<string> linkedNames = link.cpbf();
        if (linkedNames.Count > 0) {
          if (linkedNames.Contains(ea.zqe(-2022911546)))
            current.bcqu(true);
          // A newly seen link whose cpbn() is not already markers gets its own copy: a new
          // dictionary with the same comparer and new lists for each key. Later changes to markers
          // therefore do not reach it. changed is set if any of the link's names has positions in
          // markers.
          if (isNew && !object.ReferenceEquals(markers, link.cpbn())) {
            link.cpbo(new Dictionary<string, List<int>>(markers.Count, markers.Comparer));
            foreach (KeyValuePair<string, List<int>> pair in markers)
              link.cpbn().Add(pair.Key, new List<int>(pair.Value));
            foreach (string markerName in linkedNames) {
              List<int> positions = null;
              markers.TryGetValue(markerName, out positions);
              if (positions != null)
                changed = true;
            }
          }
        }
        // For each cpbh() entry carrying the tracked string, the segment index from
        // registry.flaw() is looked up. A null cvbm() fails the >= 0 comparison, so only known
        // names with a real index flag that segment's state through bcqu(true).
        foreach (KeyValuePair<string, List<string>> pair in link.cpbh()) {
          string linkName = pair.Key;
          if (pair.Value.Contains(ea.zqe(-2022911546))) {
            miz found = null;
            registry.flaw().TryGetValue(linkName, out found);
            int? foundIndex = found.cvbm();
            if (foundIndex >= 0 && knownNames.Contains(linkName))
              entries[foundIndex.Value].btij().bcqu(true);
          }
        }
        if (changed)
          current.bcqs(true);
        link.cpbd()(markers);
      }
    }
    if (settings.ekei())
      token = savedToken;
    return Tuple.Create<BoxElement, BreakToken, LayoutStatus>(annotation, token, status);
  }

  /// <summary>
  /// Lazily yields one framing element per segment, starting from the first entry. An entry is laid
  /// out again when previous is empty or its bcqr() or bcqt() flag is set, and its flags and
  /// name/id lists are reset first. Otherwise previous[index] is reused, so previous must hold at
  /// least as many items as are reached. A null next token ends the walk and trims context.dhfc
  /// through ggcd with index + 1. That trimming happens only if the caller enumerates to the end.
  /// </summary>
  public static IEnumerable<BoxElement> EnumerateGroups(osq document, LayoutContext context, LayoutBox box, List<BoxElement> previous, ubu options) {
    int index = 0;
    while (true) {
      ehm entry = context.dhfc[index].btij();
      BreakToken next;
      if (previous.Count == 0 || entry.bcqr() || entry.bcqt()) {
        entry.bcqs(false);
        entry.bcqu(false);
        entry.bcqp = new List<string>();
        entry.bcqq = new List<int>();
        Tuple<BoxElement, BreakToken> segment = LayoutSegment(document, index, context, box, options);
        next = segment.Item2;
        yield return segment.Item1;
      } else {
        next = context.dhfc[index + 1].btib();
        yield return previous[index];
      }
      ++index;
      if (next == null) {
        context.dhfc = EnumerableHelpers.ggbk<LayoutEntry>(EnumerableHelpers.ggcd<LayoutEntry>(context.dhfc, index + 1));
        yield break;
      }
    }
  }

  /// <summary>
  /// Lays out the segment at index and records the state for the segment after it. continued holds
  /// when the status kind is ccsx on an alternate segment or cctd on a non-alternate one. The label
  /// is then dropped for this layout and copied onto the next status instead.
  /// </summary>
  public static Tuple<BoxElement, BreakToken> LayoutSegment(osq document, int index, LayoutContext context, LayoutBox box, ubu options) {
    List<LayoutEntry> entries = context.dhfc;
    LayoutEntry entry = entries[index];
    BreakToken token = entry.btib();
    LayoutStatus status = entry.btid();
    bool alternate = entry.btif();
    sdu counters = entry.btih();
    ehm state = entry.btij();
    sdu nextCounters = counters.epzt();
    string label = status.fdkt();
    bool isFirst = index == 0;
    bool continued = (status.fdkr() == (sqj)LayoutDefaults.jid.ccsx && alternate) || (status.fdkr() == (sqj)LayoutDefaults.jid.cctd && !alternate);
    if (continued)
      label = null;
    qzk settings = new qzk(alternate ? ea.zqe(-2022963176) : ea.zqe(-2022953209), continued, isFirst, label);
    int nextIndex = index + 1;
    Tuple<BoxElement, BreakToken, LayoutStatus> result = LayoutGroup(document, context, box, settings, alternate, token, nextIndex, nextCounters, options);
    BoxElement element = result.Item1;
    BreakToken nextToken = result.Item2;
    LayoutStatus nextStatus = result.Item3;
    if (continued)
      nextStatus.fdku(status.fdkt());
    bool nextAlternate = !alternate;
    bool replaced;
    // replaced is true when an entry is appended, or when the next stored entry differs in token,
    // status or counters by reference, or in alternate. Only then does the next entry get a fresh
    // ehm; otherwise it carries the state object read from entries[index]. Overwriting an existing
    // entry also calls bcqs(true) on that state.
    if (nextIndex >= entries.Count) {
      replaced = true;
    } else {
      LayoutEntry following = entries[nextIndex];
      replaced = !object.ReferenceEquals(following.btib(), nextToken) || !object.ReferenceEquals(following.btid(), nextStatus) || following.btif() != nextAlternate || !object.ReferenceEquals(following.btih(), nextCounters);
    }
    if (replaced)
      state = new ehm(false, false);
    LayoutEntry updated = new LayoutEntry(nextToken, nextStatus, nextAlternate, nextCounters, state);
    if (nextIndex >= entries.Count) {
      entries.Add(updated);
    } else {
      state.bcqs(true);
      entries[nextIndex] = updated;
    }
    return Tuple.Create<BoxElement, BreakToken>(element, nextToken);
  }

  /// <summary>
  /// Slot over the box values passed to SetSize, SetLeadingMargin and SetTrailingMargin, with the
  /// sum of four further box values as origin. MinSize and MaxSize come from xte and are computed
  /// at most once per slot, then cached.
  /// </summary>
  private sealed class ConstrainedSlot : LayoutSlot {
    private float? minSize;
    private float? maxSize;

    public ConstrainedSlot(LayoutContext context, LayoutBox box) {
      SetHost(context);
      SetNode(box);
      SetSize(box.__ncfea4878f1139fc3d845b92a());
      SetLeadingMargin(box.__nc25483d95c13ae2a0bc5cbb8());
      SetTrailingMargin(box.__n289dddb5672f32d23b7625fb());
      SetOrigin(box.__n66cdc45d76a1df4234567e16() + box.__n415122d74ec5555970f6c085() + box.__n35fd298eea5fd35ec4a19c2d() + box.__n46c514199a3651bdeba02295());
      minSize = null;
      maxSize = null;
    }

    /// <summary>
    /// Writes the solved size and both margins back to the node; until this runs, the box is
    /// unchanged.
    /// </summary>
    public override void Apply() {
      LayoutBox target = GetNode();
      target.__na87e7c1ca440b8254156bb9f(Size());
      GetNode().__ne4e9e1e88372b759ec485b07(LeadingMargin());
      GetNode().__n60e45b17a57db529560ccac4(TrailingMargin());
    }

    public override float MinSize() {
      if (!minSize.HasValue)
        minSize = new float?(xte.fynp(GetHost(), GetNode(), false));
      return minSize.Value;
    }

    public override float MaxSize() {
      if (!maxSize.HasValue)
        maxSize = new float?(xte.fynq(GetHost(), GetNode(), false));
      return maxSize.Value;
    }
  }

  /// <summary>
  /// Slot over the box's other axis. Its bounds are fixed at 0 and 1000000 rather than measured, so
  /// clamping only keeps sizes inside that range.
  /// </summary>
  private sealed class UnboundedSlot : LayoutSlot {
    public UnboundedSlot(LayoutContext context, LayoutBox box) {
      SetHost(context);
      SetNode(box);
      SetSize(box.__na1ab36104cf11d8c1b741dfb());
      SetLeadingMargin(box.__nfd9a9dbd2e298a184e3b5ece());
      SetTrailingMargin(box.__n5a2c85bf90177679f992c40d());
      SetOrigin(box.__n3e8d9c11b565d153f5e9f67e() + box.__nccdc062716e9c1310419c3a5() + box.__nbc3b29ae59f915663a8f39ba() + box.__nc367eba2e0b0c34c8926a1fb());
    }

    public override void Apply() {
      LayoutBox target = GetNode();
      target.__n122dd136722118ebce6b0914(Size());
      GetNode().__n48b924b463ed3e6efade88c1(LeadingMargin());
      GetNode().__n634ecfd43b0a94d7ded283cb(TrailingMargin());
    }

    public override float MinSize() {
      return 0f;
    }

    public override float MaxSize() {
      return 1000000f;
    }
  }

  /// <summary>
  /// Holds one axis's working values for a box during solving. GetEnd is origin plus both margins
  /// without the size, and GetOuterEnd adds the size.
  /// </summary>
  private abstract class LayoutSlot {
    private LayoutContext host;
    private LayoutBox node;
    private Length leadingMargin;
    private Length trailingMargin;
    private Length size;
    private Length origin;

    public abstract void Apply();

    public abstract float MinSize();

    public abstract float MaxSize();

    public LayoutContext GetHost() {
      return host;
    }

    protected void SetHost(LayoutContext value) {
      host = value;
    }

    public LayoutBox GetNode() {
      return node;
    }

    protected void SetNode(LayoutBox value) {
      node = value;
    }

    public Length LeadingMargin() {
      return leadingMargin;
    }

    public void SetLeadingMargin(Length value) {
      leadingMargin = value;
    }

    public Length TrailingMargin() {
      return trailingMargin;
    }

    public void SetTrailingMargin(Length value) {
      trailingMargin = value;
    }

    public Length Size() {
      return size;
    }

    public void SetSize(Length value) {
      size = value;
    }

    public Length Origin() {
      return origin;
    }

    public void SetOrigin(Length value) {
      origin = value;
    }

    public Length GetEnd() {
      return Origin() + LeadingMargin() + TrailingMargin();
    }

    public Length GetOuterEnd() {
      return GetEnd() + Size();
    }

    /// <summary>
    /// An open size is replaced by MinSize or MaxSize, so fixed sizes count as they are and open
    /// ones at their bound. Example: end 10, open size, MinSize 40 gives 50.
    /// </summary>
    public float GetMinExtent() {
      Length end = GetEnd();
      Length extent = Size().azbk() ? (Length)MinSize() : Size();
      return (float)(end + extent);
    }

    public float GetMaxExtent() {
      Length end = GetEnd();
      Length extent = Size().azbk() ? (Length)MaxSize() : Size();
      return (float)(end + extent);
    }

    /// <summary>
    /// The value is raised to MinSize first and then capped at MaxSize. Example: min 20, max 80
    /// turns 100 into 80 and -5 into 20. If MinSize exceeds MaxSize, the result is MaxSize.
    /// </summary>
    public void ClampSize(float value) {
      SetSize((Length)Math.Min(Math.Max(MinSize(), value), MaxSize()));
    }
  }
}
