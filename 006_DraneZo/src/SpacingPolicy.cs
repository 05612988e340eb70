using System;

internal sealed class SpacingPolicy : DynamicMemberBase
{
  public static int Margin = 3;

  public SpacingPolicy() => SpacingPolicy.InitializeInstance(this);

  protected static void InitializeInstance(SpacingPolicy c)
  {
  }

  /// <summary>
  /// Rejects the word when the style check finds it blocked within Margin of the node's extent;
  /// otherwise it needs horizontal overlap above 3% of its height, and single-character labels need
  /// twice that.
  /// </summary>
  public static bool CanPlaceAt(IntervalNode node, WordBox item, GridLayout3 context)
  {
    if (context.Style.__na94e0889ccb3ef2dad08ac77(item.dmor, item.XMin, node.dmot + SpacingPolicy.Margin, item.dmos - SpacingPolicy.Margin))
      return false;
    double num1 = item.Height() * 0.03;
    double num2 = node.OverlapWidth(item);
    if (LabelPlacer2.IsSingleCharacterLabel(item) && num2 < num1 * 2.0)
      return false;
    return num2 > num1;
  }

  public static bool IsWithinRange(WordBox node, RouteGroup items)
  {
    return PixelMath.AreApproximatelyEqual(items.LeadDistance, items.dmot - node.dmos, default(OptionalValue<double>));
  }

  /// <summary>
  /// When the heights differ, a word with no pending range joins only if the vertical positions
  /// interleave; otherwise the group's lead distance decides first.
  /// </summary>
  public static bool ShouldMerge(RouteGroup items, WordBox item, GridLayout3 context)
  {
    if ((items.Height() > item.Height() || items.Height() < item.Height()) && !SpacingPolicy.HasPendingRange(item))
      return SpacingPolicy.Overlaps(items, item);
    if (SpacingPolicy.IsWithinRange(item, items))
      return false;
    return SpacingPolicy.CanPlaceAt(items, item, context);
  }

  /// <summary>
  /// True only when the gaps on both sides are wider than the word is tall.
  /// </summary>
  public static bool HasPendingRange(WordBox node) => node.LeftGap > node.Height() && node.RightGap > node.Height();

  public static bool IsAfter(RouteGroup node, WordBox item)
  {
    return node.dmos <= item.dmos && node.dmos > item.dmot + item.Height() / 2.0;
  }

  public static bool IsBefore(RouteGroup node, WordBox item)
  {
    return item.dmos <= node.dmos && item.dmos > node.dmot + item.Height() / 2.0;
  }

  public static bool Overlaps(RouteGroup node, WordBox item)
  {
    return SpacingPolicy.IsAfter(node, item) || SpacingPolicy.IsBefore(node, item);
  }

  public static bool IsFirstFlagged(RouteGroup node)
  {
    return node.esux.Count == 1 && (((WordBox) node.esux[0]).IsSynthetic || ((WordBox) node.esux[0]).glte);
  }

  public static bool IsSingleFlagged(RouteGroup node)
  {
    return node.esux.Count == 1 && ((WordBox) node.esux[0]).ClampSize;
  }

  /// <summary>
  /// A group holding a single synthetic, glte or ClampSize item moves its top to the first
  /// non-blank word added to it.
  /// </summary>
  public static void AddItem(WordBox item, RouteGroup bullet, GridLayout3 context)
  {
    if (SpacingPolicy.IsFirstFlagged(bullet) || SpacingPolicy.IsSingleFlagged(bullet))
    {
      if (!item.IsBlank())
        bullet.dmot = item.dmot;
    }
    // The index is the position of the last group in aorl, which is the group being extended.
    item.SetIndex(context.aorl.Count - 1);
    if (item.IsSynthetic)
      bullet.HasSpan = true;
    bullet.esux.Add(item);
    bullet.ExtendWith(item);
  }

  /// <summary>
  /// Walks the words in owner order, either joining each word to the previous group or starting a
  /// new linked group.
  /// </summary>
  public static void Process(GridLayout3 context, OptionalValue<bool> isRootReversed)
  {
    // A missing isRootReversed is treated as true.
    OptionalValue<bool> key = !isRootReversed.HasValue ? new OptionalValue<bool>(true, true) : isRootReversed;
    PageLayout5 owner = context.GetOwner();
    string name = StringDecoder2.GetString(1579382780);
    Profiler2.StartProfile(name);
    RouteGroup previous = null;
    double val2_1 = -1.0;
    bool flag2 = false;
    DynamicArray<object> selectorArray = owner.__ne3b95723ffda913c39866b80();
    for (int index = 0; index < selectorArray.Count; ++index)
    {
      WordBox node = (WordBox) selectorArray[index];
      if (val2_1 == -1.0)
        val2_1 = node.dmor;
      // Blank words are skipped unless ClampSize is set; they do not update the running minimum or
      // the synthetic flag.
      if (node.IsBlank() && !node.ClampSize)
        continue;
      bool flag1 = true;
      if (node.dmor < val2_1 && node.GetChildren().Count == 0)
        node.SetIsSelected(true);
      if (previous != null && SpacingPolicy.ShouldMerge(previous, node, context))
      {
        SpacingPolicy.AddItem(node, previous, context);
        flag1 = false;
      }
      if (flag1)
      {
        // Right after a synthetic word, the new group is not linked back to the last merged pair.
        if (!flag2 && key.dhul && ChainMerger.CanMergeLast(context) && !LabelPlacer2.IsSingleCharacterLabel(node))
          previous = ChainMerger.GetLastPair(context);
        RouteGroup child = RouteGroup.FromSegment(node, context);
        if (previous != null)
        {
          child.PreviousGroup = previous;
          previous.NextGroup = child;
        }
        context.aorl.Add(child);
        previous = child;
      }
      val2_1 = Math.Min(val2_1, node.dmor);
      flag2 = node.IsSynthetic;
    }
    Profiler2.StopProfile();
  }

  /// <summary>
  /// Caps each stop's weight at the number of consecutive group heads that follow it plus one; a
  /// weight of 4 followed by 2 heads becomes 3.
  /// </summary>
  public static void AssignLevels(RouteGroup items, int documentIndex)
  {
    DynamicArray<object> selectorArray = items.GetStops();
    int index1 = 0;
    while (index1 < selectorArray.Count)
    {
      int index2 = index1++;
      ChartNode root = (ChartNode) selectorArray[index2];
      int lineCounter = 1;
      if (root.IsGroupHead || root.HasSingleOpenNode() || root.GetWeight() <= 1)
        continue;
      int rootParagraphIndex = 1;
      int val2 = root.GetWeight();
      while (rootParagraphIndex < val2)
      {
        int num3 = rootParagraphIndex++;
        if (index2 + num3 >= items.GetStops().Count || !((ChartNode) items.GetStops()[index2 + num3]).IsGroupHead)
          break;
        ++lineCounter;
      }
      root.SetWeight(lineCounter);
    }
  }

  /// <summary>
  /// Walks backward from the last stop, skipping group heads, and gives the first other stop with
  /// weight above 1 the weight lastLine minus its index; index 0 is never reached.
  /// </summary>
  public static void AssignTrailingLevel(RouteGroup frame, int lastLine)
  {
    int elementCount = frame.GetStops().Count;
    int num1 = 0;
    int num2 = elementCount - 1;
    while (num1 < num2)
    {
      int offset = num1++;
      int index1 = elementCount - offset - 1;
      ChartNode element = (ChartNode) frame.GetStops()[index1];
      if (!element.IsGroupHead)
      {
        if (element.__nb462dddab3ffa2085225ec8f() || element.GetWeight() <= 1)
          break;
        element.SetWeight(lastLine - index1);
        return;
      }
      if (element.IsDecorated())
        break;
    }
  }
}
