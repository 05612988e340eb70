/*
 * Splits a length among numbered slots that have fixed sizes, minimum/preferred/maximum ranges or
 * percentage weights. The constructor maps the owner's items onto 1-based slot positions and
 * records each slot's value node in a parallel list. Lookups past the last slot are clamped to it
 * and reported once to the owner. Loops over active slots therefore see that last slot repeated.
 * The sizing methods fall into two groups. One reads sizes through a context (sums, unit size,
 * pending checks). The other writes new value nodes into slots (ApplyCaps, Distribute,
 * ReduceToFit, AssignRemainder).
 */
using System;
using System.Collections.Generic;

#nullable disable

internal sealed class AmountAllocator
{
  private AssignNode owner;
  private ILayoutSource layoutSource;
  /// <summary>
  /// Highest 1-based index requested past the end of slots; it only grows, so each overflow index
  /// is reported to the owner just once.
  /// </summary>
  private int requestedCount;
  /// <summary>
  /// 1-based positions stored at list index position-1; gaps left by the items are null.
  /// </summary>
  private List<ContainerNode3> slots = new List<ContainerNode3>();
  /// <summary>
  /// Holds one more entry than slots: entry 0 is a null sentinel, so values[i] belongs to slot i.
  /// </summary>
  private List<BlockValue> values = new List<BlockValue>();

  /// <summary>
  /// BuildValues reads the slots list, so BuildSlots must run first.
  /// </summary>
  public AmountAllocator(AssignNode node)
  {
    owner = node;
    layoutSource = ElementHandler.FindInChain(node);
    BuildSlots();
    BuildValues();
  }

  /// <summary>
  /// Each item covers GetMinArity() consecutive positions starting at its object id. For example,
  /// id 3 with arity 2 fills positions 3 and 4, padding positions 1 and 2 with null if nothing set
  /// them. A later item covering the same position replaces the earlier one, and an arity of zero
  /// or less covers nothing.
  /// </summary>
  private void BuildSlots()
  {
    List<ContainerNode3> items = owner.GetItems();
    if (items == null)
      return;
    IQueue<ContainerNode3> cursor = new ListCursor3<ContainerNode3>(items);
    while (cursor.MoveNext())
    {
      ContainerNode3 item = cursor.Next();
      if (item == null)
        continue;
      int index = item.GetObjectId();
      for (int span = 0; span < item.GetMinArity(); span++)
      {
        // Grows the list with nulls until position index has a cell.
        while (index > slots.Count)
          slots.Add(null);
        slots[index - 1] = item;
        index++;
      }
    }
  }

  /// <summary>
  /// Takes a 1-based index. Past the end it returns the last slot. With 3 slots, GetSlot(5) sets
  /// requestedCount to 5, reports once and returns slot 3; a second GetSlot(5) only returns slot 3.
  /// </summary>
  public ContainerNode3 GetSlot(int index)
  {
    int count = slots.Count;
    if (index > count)
    {
      if (index > requestedCount)
      {
        requestedCount = index;
        ContainerNode3 first = GetSlot(1);
        // A lone template slot may stand in for any number of positions without an overflow
        // report.
        if (count != 1 || !first.IsTemplate())
          owner.ReportOverflow();
      }
      return slots[count - 1];
    }
    return slots[index - 1];
  }

  public override string ToString()
  {
    return slots.ToString();
  }

  /// <summary>
  /// Returns the larger of the slot count and the highest overflow index. Any index up to this
  /// value is either a real slot or no larger than requestedCount, so looping to it through GetSlot
  /// never reports a new overflow.
  /// </summary>
  public int GetActiveCount()
  {
    if (requestedCount > slots.Count)
      return requestedCount;
    return slots.Count;
  }

  /// <summary>
  /// Walks backward and inserts at the front so the value order matches the slot order.
  /// </summary>
  private void BuildValues()
  {
    for (int index = slots.Count - 1; index >= 0; index--)
    {
      values.Insert(0, slots[index] == null ? null : slots[index].GetValueNode());
    }
    // Shifts everything by one so 1-based slot indices can index values directly.
    values.Insert(0, null);
  }

  internal double GetUnitSize(ChartBarPanel panel)
  {
    return GetUnitSize(panel, panel.GetAvailableSize());
  }

  /// <summary>
  /// Fixed sizes of all values are subtracted from available and the rest is divided by the summed
  /// weights. Only ArithmeticNode and ScaledMetric values add weight. Example: available 300, fixed
  /// 100, weights 2 and 3 give 200 / 5 = 40. The result is 0 when there is no weight or no space
  /// left.
  /// </summary>
  public float GetUnitSize(Argument2 context, int available)
  {
    float totalWeight = 0f;
    int fixedTotal = 0;
    float unit = 0f;
    foreach (BlockValue value in values)
    {
      if (value == null)
        continue;
      fixedTotal += ((ITimingValues) value).GetSlot(context);
      if (value is ArithmeticNode arithmetic)
        totalWeight += (float) arithmetic.ComputeValue();
      else if (value is ScaledMetric metric)
        totalWeight += (float) metric.Scale();
    }
    if (totalWeight > 0f && fixedTotal < available)
      unit = (available - fixedTotal) / totalWeight;
    return unit;
  }

  public int GetPrecedingTotal(int index, Argument2 context)
  {
    return SumBefore(index, context);
  }

  /// <summary>
  /// Adds the sizes of slots 1 to index-1; position 0 is the null sentinel. Positions past the end
  /// clamp to the last value, so an overflow index counts the last slot once per extra position, as
  /// GetSlot does.
  /// </summary>
  private int SumBefore(int index, Argument2 context)
  {
    int total = 0;
    for (int position = index - 1; position >= 0; position--)
    {
      int slot = position < values.Count ? position : values.Count - 1;
      if (values[slot] != null)
        total += ((ITimingValues) values[slot]).GetSlot(context);
    }
    return total;
  }

  public int SumAll(Argument2 context)
  {
    int total = 0;
    for (int index = 1, count = GetActiveCount(); index <= count; index++)
    {
      int slot = index;
      if (index >= values.Count)
        slot = values.Count - 1;
      if (values[slot] != null)
        total += ((ITimingValues) values[slot]).GetSlot(context);
    }
    return total;
  }

  /// <summary>
  /// For every ready slot, raises the size to the scope's X component when the current size is
  /// smaller.
  /// </summary>
  public void ApplyCaps(Argument2 context)
  {
    int count = GetActiveCount();
    for (int index = 1; index <= count; index++)
    {
      ContainerNode3 slot = GetSlot(index);
      if (slot.GetValueNode().IsReady())
      {
        int size = ((ITimingValues) slot.GetValueNode()).GetSlot(context);
        IntVector3 scope = slot.GetScope();
        if (scope != null && scope.GetX() > size)
          slot.SetValueNode(Defaults.CreateValue((double) scope.GetX()));
      }
    }
  }

  /// <summary>
  /// Counts only slots whose value is ready and non-zero; each repeat of a clamped last slot adds
  /// again.
  /// </summary>
  public int SumRequired(Argument2 context)
  {
    int count = GetActiveCount();
    int total = 0;
    for (int index = 1; index <= count; index++)
    {
      ContainerNode3 slot = GetSlot(index);
      if (slot.GetValueNode().IsReady() && ((ITimingValues) slot.GetValueNode()).GetSlot(context) != 0)
        total += ((ITimingValues) slot.GetValueNode()).GetSlot(context);
    }
    return total;
  }

  public bool HasPendingSlot(Argument2 context)
  {
    for (int count = GetActiveCount(), index = 1; index <= count; index++)
    {
      ContainerNode3 slot = GetSlot(index);
      if (!slot.GetValueNode().IsReady() || ((ITimingValues) slot.GetValueNode()).GetSlot(context) == 0)
        return true;
    }
    return false;
  }

  /// <summary>
  /// Like HasPendingSlot, but an unresolved slot holding a WeightedValue does not count.
  /// </summary>
  public bool HasPendingNonFixed(Argument2 context)
  {
    for (int count = GetActiveCount(), index = 1; index <= count; index++)
    {
      ContainerNode3 slot = GetSlot(index);
      if (!slot.GetValueNode().IsReady() || ((ITimingValues) slot.GetValueNode()).GetSlot(context) == 0)
      {
        if (!(slot.GetValueNode() is WeightedValue))
          return true;
      }
    }
    return false;
  }

  /// <summary>
  /// Scales each slot by available/required and keeps the new size only if it exceeds the scope's
  /// X. A kept slot's old and new sizes are then removed from required and available, so the ratio
  /// for later slots comes from what is left. Example: available 200, required 100, a slot of 40
  /// with X 50 becomes 80, leaving required 60 and available 120.
  /// </summary>
  public void Distribute(Argument2 context, int available)
  {
    int count = GetActiveCount();
    int required = SumRequired(context);
    for (int index = 1; index <= count; index++)
    {
      ContainerNode3 slot = GetSlot(index);
      double ratio = (double) available / (double) required;
      int current = ((ITimingValues) slot.GetValueNode()).GetSlot(context);
      int scaled = (int) (current * ratio);
      if (scaled > slot.GetScope().GetX())
      {
        required -= current;
        available -= scaled;
        slot.SetValueNode(Defaults.CreateValue((double) scaled, StringDecoder2.GetString(1579522080)));
      }
    }
  }

  /// <summary>
  /// Reports the total that weighted slots would get, without changing any slot.
  /// </summary>
  public int Allocate(Argument2 context, int available)
  {
    return ComputeWeighted(context, available, false);
  }

  /// <summary>
  /// Sorts active slots into weighted, fixed (ready, non-zero) and flexible, and sums the flexible
  /// ranges. If available covers the weighted budget + fixed + flexible maximums, flexible slots
  /// take maximums. If it only covers preferreds, they take preferreds; otherwise minimums.
  /// Weighted slots then share what remains by relative weight, capped by their own percentage of
  /// available. Example: available 1000, fixed 200, one flexible range 100/150/300, weights 30 and
  /// 20: flexible gets 300, the remaining 500 splits 300/200.
  /// </summary>
  private int ComputeWeighted(Argument2 context, int available, bool apply)
  {
    List<ContainerNode3> weighted = new List<ContainerNode3>();
    List<ContainerNode3> flexible = new List<ContainerNode3>();
    double totalWeight = 0d;
    double fixedTotal = 0d;
    int minTotal = 0;
    int preferredTotal = 0;
    int maxTotal = 0;
    double weightedBudget = 0d;
    int count = GetActiveCount();
    if (count == 0)
      return 0;
    for (int index = 0; index < count; index++)
    {
      ContainerNode3 slot = GetSlot(index + 1);
      if (slot == null)
        continue;
      WeightedValue weight = slot.GetValueNode() as WeightedValue;
      if (weight == null)
      {
        if (slot.GetValueNode().IsReady() && ((ITimingValues) slot.GetValueNode()).GetSlot(context) != 0)
        {
          fixedTotal += ((ITimingValues) slot.GetValueNode()).GetSlot(context);
        }
        else
        {
          flexible.Add(slot);
          IntVector3 scope = slot.GetScope();
          if (scope != null)
          {
            minTotal += scope.GetX();
            preferredTotal += scope.GetY();
            maxTotal += scope.GetZ();
          }
        }
      }
      else
      {
        weighted.Add(slot);
        totalWeight += weight.WeightPercent();
        weightedBudget += available * weight.WeightPercent() / 100d;
      }
    }
    // Without usable weights nothing is assigned and no slot changes, even when apply is set.
    if (weighted.Count == 0 || totalWeight < 0.1)
      return 0;
    double preferredBound = weightedBudget + fixedTotal + preferredTotal;
    double maxBound = weightedBudget + fixedTotal + maxTotal;
    double remaining;
    // Tiers are checked from largest to smallest; the last branch also covers space below the
    // minimum tier.
    if (available >= maxBound)
    {
      remaining = available - fixedTotal - maxTotal;
      if (apply)
      {
        foreach (ContainerNode3 slot in flexible)
          slot.SetValueNode(Defaults.CreateValue((double) slot.GetScope().GetZ(), StringDecoder2.GetString(1579522080)));
      }
    }
    else if (available >= preferredBound && available < maxBound)
    {
      remaining = available - fixedTotal - preferredTotal;
      if (apply)
      {
        foreach (ContainerNode3 slot in flexible)
          slot.SetValueNode(Defaults.CreateValue((double) slot.GetScope().GetY(), StringDecoder2.GetString(1579522080)));
      }
    }
    else
    {
      remaining = available - fixedTotal - minTotal;
      if (apply)
      {
        foreach (ContainerNode3 slot in flexible)
          slot.SetValueNode(Defaults.CreateValue((double) slot.GetScope().GetX(), StringDecoder2.GetString(1579522080)));
      }
    }
    double assigned = 0d;
    foreach (ContainerNode3 slot in weighted)
    {
      WeightedValue weight = slot.GetValueNode() as WeightedValue;
      if (weight == null)
        continue;
      double share = weight.WeightPercent() * 100d / totalWeight;
      double fromRemaining = remaining * share / 100d;
      double fromAvailable = available * weight.WeightPercent() / 100d;
      double size;
      // A weighted slot holding about the whole share counts all of remaining as assigned. It is
      // sized by its own percentage of available when that is smaller than remaining.
      if (share > 99d && share < 101d)
      {
        size = fromAvailable < remaining ? fromAvailable : fromRemaining;
        assigned += fromRemaining;
      }
      else
      {
        size = Math.Min(fromRemaining, fromAvailable);
        assigned += size;
      }
      if (apply)
        slot.SetValueNode(Defaults.CreateValue(size, StringDecoder2.GetString(1579522080)));
    }
    return (int) assigned;
  }

  private int GetSlotSize(Argument2 context, int index)
  {
    ContainerNode3 slot = GetSlot(index);
    return GetSlotSize(context, slot);
  }

  /// <summary>
  /// A ready, non-zero size is used as is. Otherwise the estimate is the scope's X plus four times
  /// the spacing, or 0 without a scope.
  /// </summary>
  private int GetSlotSize(Argument2 context, ContainerNode3 slot)
  {
    int size = 0;
    if (slot.GetValueNode().IsReady() && ((ITimingValues) slot.GetValueNode()).GetSlot(context) != 0)
    {
      size = ((ITimingValues) slot.GetValueNode()).GetSlot(context);
    }
    else
    {
      IntVector3 scope = slot.GetScope();
      if (scope != null)
        size = scope.GetX() + slot.Spacing * 4;
    }
    return size;
  }

  private int SumFrom(Argument2 context, int start)
  {
    int count = GetActiveCount();
    int total = 0;
    for (int index = start; index <= count; index++)
      total += GetSlotSize(context, index);
    return total;
  }

  /// <summary>
  /// Collapsed slots are not counted. With one or no visible slot, sizes are left untouched.
  /// </summary>
  public void ReduceToFit(Argument2 context, int available)
  {
    int count = GetActiveCount();
    for (int index = 1; index <= GetActiveCount(); index++)
    {
      if (GetSlot(index).IsCollapsed)
        count--;
    }
    if (count <= 1)
      return;
    ComputeWeighted(context, available, true);
  }

  /// <summary>
  /// Works left to right, taking each slot's size out of available. A weighted slot gets its
  /// percentage of the space left after reserving the estimated sizes of later slots and its own
  /// spacing. Example: available 500, a 50% first slot and later estimates totalling 180 with no
  /// spacing give 160.
  /// </summary>
  public void AssignRemainder(Argument2 context, int available, int reserved)
  {
    int count = GetActiveCount();
    if (count <= 1)
      return;
    for (int index = 1; index <= count; index++)
    {
      ContainerNode3 slot = GetSlot(index);
      int limit = available;
      WeightedValue weight = slot.GetValueNode() as WeightedValue;
      if (weight != null)
      {
        // The reserve is skipped for the last two slots, so their percentage applies to all
        // remaining space.
        if (index < count - 1)
          limit -= SumFrom(context, index + 1) + slot.Spacing * 4;
        int size = (int) (weight.WeightPercent() / 100d * limit);
        // A percentage above 100 is cut to the limit, unless the scope's X is even larger, in
        // which case X wins.
        if (size > limit)
        {
          IntVector3 scope = slot.GetScope();
          if (scope != null && scope.GetX() > limit)
            size = scope.GetX();
          else
            size = limit;
        }
        slot.SetValueNode(Defaults.CreateValue((double) size));
        available -= size;
      }
      else if (slot.GetValueNode().IsReady() && ((ITimingValues) slot.GetValueNode()).GetSlot(context) != 0)
      {
        available -= ((ITimingValues) slot.GetValueNode()).GetSlot(context);
      }
      else
      {
        IntVector3 scope = slot.GetScope();
        if (scope != null)
          available -= scope.GetX();
      }
    }
  }
}
