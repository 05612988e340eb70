/*
 * Evaluates two array formulas that reorder a source array or cell reference by key values, and
 * holds the shared routines that compute the new order as a position array. EvaluateArrayFormula
 * takes its keys as 1-based indexes into the source itself, with optional order values and a
 * byColumn switch. EvaluateRangePair takes separate key arrays, each paired with an order value.
 * Both check their arguments, build key cursors or cell areas, and pass them to
 * CollapseRangeIndexes or MergeRangeSegments. Those return a position array, or null when every
 * position stays where it is. Error exits call moa(true) on the cursors obtained so far.
 */
#pragma warning disable 1591

using System;
using System.Collections;
using Aspose.Cells;

/// <summary>
/// Has only static members; the private constructor keeps it from being instantiated.
/// </summary>
internal sealed class ArrayFormulaFunctions
{
  private ArrayFormulaFunctions()
  {
  }

  /// <summary>
  /// Argument 1 is the data, argument 2 the 1-based key indexes, argument 3 one order value or an
  /// array of 1 and -1 values, and argument 4 the byColumn switch. It builds one key per distinct
  /// index and returns the data reordered by the positions from CollapseRangeIndexes. When ajot()
  /// holds on the resolved first argument, the keys are cell areas and the data cursor is only
  /// built at 349; otherwise the keys are slices of the source cursor.
  /// </summary>
  public static FormulaValue2 EvaluateArrayFormula(FormulaValue2[] args, EvalContext3 context)
  {
    Cursor2 source;
    Cursor2 indexes;
    // On the area path source stays null, so each error exit checks source before calling
    // moa(true) on it.
    FormulaValue2 reference = ValueConverter2.ResolveAreaChain(args[0], context);
    if (reference.nqn())
      return reference;
    if (reference.ajot())
      source = null;
    else
    {
      source = args[0].nql(context, ArrayFormulaHelpers.bqoc(ValueKind6.Array) | 1);
      // If bqoc flags the source cursor, moa(true) is called on it and its cell at (0, 0) becomes
      // the result.
      if (ArrayFormulaHelpers.bqoc(source))
      {
        ((ArgumentBase) source).moa(true);
        return source.loz(0, 0);
      }
    }
    CellRange[] areas = null;
    Cursor2[] vectors = null;
    FlagSet2 descending = null;
    int flags = 0;
    bool byColumn = false;
    if (args.Length > 1)
    {
      // When nqk() holds for argument 2, indexes becomes a one-element array holding
      // NumberValue.aiuh, so it later takes the single-index path at 181.
      if (args[1].nqk())
        indexes = new ArrayReference(NumberValue.aiuh, ValueKind6.Array, ValueKind4.Double, false);
      else
      {
        indexes = args[1].nql(context, ArrayFormulaHelpers.bqoc(ValueKind6.Array) | 1);
        if (ArrayFormulaHelpers.bqoc(indexes))
        {
          if (source != null)
            ((ArgumentBase) source).moa(true);
          ((ArgumentBase) indexes).moa(true);
          return indexes.loz(0, 0);
        }
        // Unless mof() or mog() holds for the indexes, the call fails with ErrorValue.agsc.
        if (!indexes.mof() && !indexes.mog())
        {
          if (source != null)
            ((ArgumentBase) source).moa(true);
          ((ArgumentBase) indexes).moa(true);
          return ErrorValue.agsc;
        }
      }
      if (args.Length > 2)
      {
        Cursor2 orders = args[2].nql(context, ArrayFormulaHelpers.bqoc(ValueKind6.Array));
        if (ArrayFormulaHelpers.bqoc(orders))
        {
          if (source != null)
            ((ArgumentBase) source).moa(true);
          ((ArgumentBase) indexes).moa(true);
          ((ArgumentBase) orders).moa(true);
          return orders.loz(0, 0);
        }
        // A single order value (moe) covers every key: -1 sets bit 4 of flags, 1 leaves flags as
        // they are, and any other number, or a value that cannot be converted to an integer, gives
        // ErrorValue.agsc.
        if (orders.moe())
        {
          FormulaValue2 order = orders.loz(0, 0).nql(context);
          if (order.nqn())
          {
            if (source != null)
              ((ArgumentBase) source).moa(true);
            ((ArgumentBase) indexes).moa(true);
            ((ArgumentBase) orders).moa(true);
            return order;
          }
          NumberValue orderNumber = order.nqj(context, ConversionMode.Integer);
          if (orderNumber == null)
          {
            if (source != null)
              ((ArgumentBase) source).moa(true);
            ((ArgumentBase) indexes).moa(true);
            ((ArgumentBase) orders).moa(true);
            return ErrorValue.agsc;
          }
          int orderValue = orderNumber.aiuk();
          if (orderValue == -1)
            flags |= 4;
          else if (orderValue != 1)
          {
            if (source != null)
              ((ArgumentBase) source).moa(true);
            ((ArgumentBase) indexes).moa(true);
            ((ArgumentBase) orders).moa(true);
            return ErrorValue.agsc;
          }
        }
        else
        {
          // An order array must match indexes in both mob() and moc(), which gives one order value
          // per index.
          if (orders.mob() != indexes.mob() || orders.moc() != indexes.moc())
          {
            if (source != null)
              ((ArgumentBase) source).moa(true);
            ((ArgumentBase) indexes).moa(true);
            ((ArgumentBase) orders).moa(true);
            return ErrorValue.agsc;
          }
          GraphicStyleFlags options = new GraphicStyleFlags();
          options.SetStyle(ConversionMode.Integer);
          options.SetBorder(true, ErrorValue.agsc);
          options.SetBackground(ErrorValue.agsc);
          // All order values are read in one call into a double array sized by mod(), after lpd()
          // on the cursor; an error from that read fails the whole call.
          double[] orderValues = new double[orders.mod()];
          orders.lpd();
          if (orders.loz(orderValues, context, options).nqn())
          {
            if (source != null)
              ((ArgumentBase) source).moa(true);
            ((ArgumentBase) indexes).moa(true);
            ((ArgumentBase) orders).moa(true);
            return ErrorValue.agsc;
          }
          // Directions are kept in bit 4 while every value so far agrees, and in the descending
          // set once they differ. [-1, -1] only sets bit 4 and leaves descending null. [1, -1]
          // creates descending at index 1 with entry 1 set. [-1, 1, -1] sets bit 4 at index 0; at
          // index 1 it creates descending with ajsu(0, 1, true); at index 2 it sets entry 2. From
          // then on ApplyDescendingFlag reads each key's direction from descending.
          for (int index = 0; index < orderValues.Length; ++index)
          {
            int orderValue = (int) orderValues[index];
            if (orderValue == -1)
            {
              if (index == 0)
                flags |= 4;
              else if (descending != null)
                descending[index] = true;
              else if ((flags & 4) == 0)
              {
                descending = FlagSet2.ajss(indexes.mod());
                descending[index] = true;
              }
            }
            else
            {
              if (orderValue != 1)
              {
                if (source != null)
                  ((ArgumentBase) source).moa(true);
                ((ArgumentBase) indexes).moa(true);
                ((ArgumentBase) orders).moa(true);
                return ErrorValue.agsc;
              }
              if ((flags & 4) != 0 && descending == null)
              {
                descending = FlagSet2.ajss(indexes.mod());
                descending.ajsu(0, index, true);
              }
            }
          }
        }
        ((ArgumentBase) orders).moa(true);
        if (args.Length > 3)
        {
          FormulaValue2 byColumnArg = args[3].nql(context);
          if (byColumnArg.nqn())
          {
            if (source != null)
              ((ArgumentBase) source).moa(true);
            ((ArgumentBase) indexes).moa(true);
            return byColumnArg;
          }
          // uzr converts the fourth argument. A null result gives ErrorValue.agsc; otherwise the
          // result is read through BoolValue.IsTrue() to set byColumn.
          byColumnArg = byColumnArg.uzr(context);
          if (byColumnArg == null)
          {
            if (source != null)
              ((ArgumentBase) source).moa(true);
            ((ArgumentBase) indexes).moa(true);
            return ErrorValue.agsc;
          }
          byColumn = (byColumnArg as BoolValue).IsTrue();
        }
      }
      // Single index, so there is one key. The upper limit is the area's wts() or wtr(), or the
      // source's mob() or moc(); byColumn picks the first of each pair. For example, with moc() =
      // 3 and byColumn false, indexes 1 to 3 pass and 0 or 4 fail.
      if (indexes.moe())
      {
        NumberValue index = indexes.loz(0, 0).nqj(context, ConversionMode.Integer);
        ((ArgumentBase) indexes).moa(true);
        if (index == null || index.aiuk() < 1 || index.aiuk() > (reference.ajot() ? (byColumn ? (reference as ReferenceExpression).GetArea().wts() : (reference as ReferenceExpression).GetArea().wtr()) : (byColumn ? source.mob() : source.moc())))
        {
          if (source != null)
            ((ArgumentBase) source).moa(true);
          return ErrorValue.agsc;
        }
        if (reference.ajot())
        {
          CellRange area = (reference as ReferenceExpression).GetArea();
          // The key area sits at the area's origin plus index - 1: wsv(wtb() + i - 1) with
          // byColumn, wsu(wtc() + i - 1) without. For example, wtc() = 4 and index 2 give wsu(5).
          // If wtq() or wtp() holds, the reference is returned unchanged instead.
          if (byColumn)
          {
            if (area.wtq())
              return reference;
            areas = new CellRange[1]
            {
              area.wsv(area.wtb() + index.aiuk() - 1)
            };
          }
          else
          {
            if (area.wtp())
              return reference;
            areas = new CellRange[1]
            {
              area.wsu(area.wtc() + index.aiuk() - 1)
            };
          }
        }
        else
        {
          // An array source for which mog() (with byColumn) or mof() (without) holds is returned
          // wrapped as it is; otherwise the key is the slice mob(i - 1) or moc(i - 1).
          if (byColumn)
          {
            if (source.mog())
              return ArrayWrapper.Create(source);
          }
          else if (source.mof())
            return ArrayWrapper.Create(source);
          Cursor2 vector = byColumn ? source.mob(index.aiuk() - 1) : source.moc(index.aiuk() - 1);
          vectors = new Cursor2[1]{ vector };
        }
      }
      else
      {
        // With several indexes the limit is the same as in the single case, and a list with more
        // indexes than the limit fails even if each index is in range.
        int count = reference.ajot() ? (byColumn ? (reference as ReferenceExpression).GetArea().wts() : (reference as ReferenceExpression).GetArea().wtr()) : (byColumn ? source.mob() : source.moc());
        if (indexes.mod() > count)
        {
          if (source != null)
            ((ArgumentBase) source).moa(true);
          ((ArgumentBase) indexes).moa(true);
          return ErrorValue.agsc;
        }
        double[] indexValues = new double[indexes.mod()];
        GraphicStyleFlags options = new GraphicStyleFlags();
        options.SetStyle(ConversionMode.Integer);
        options.SetBorder(true, ErrorValue.agsc);
        options.SetBackground(ErrorValue.agsc);
        // The indexes are read in one call, like the order values. The cast truncates each one to
        // int, and each must lie in 1..count.
        indexes.lpd();
        if (indexes.loz(indexValues, context, options).nqn())
        {
          if (source != null)
            ((ArgumentBase) source).moa(true);
          ((ArgumentBase) indexes).moa(true);
          return ErrorValue.agsc;
        }
        ((ArgumentBase) indexes).moa(true);
        for (int index = 0; index < indexValues.Length; ++index)
        {
          int value = (int) indexValues[index];
          if (value < 1 || value > count)
          {
            if (source != null)
              ((ArgumentBase) source).moa(true);
            return ErrorValue.agsc;
          }
        }
        // These are the same wtq/wtp and mog/mof early returns as on the single-index path.
        if (byColumn)
        {
          if (reference.ajot())
          {
            if ((reference as ReferenceExpression).GetArea().wtq())
              return reference;
          }
          else if (source.mog())
            return ArrayWrapper.Create(source);
        }
        else if (reference.ajot())
        {
          if ((reference as ReferenceExpression).GetArea().wtp())
            return reference;
        }
        else if (source.mof())
          return ArrayWrapper.Create(source);
        CellRange area = null;
        if (reference.ajot())
        {
          area = (reference as ReferenceExpression).GetArea();
          areas = new CellRange[indexValues.Length];
        }
        else
          vectors = new Cursor2[indexValues.Length];
        // A repeated index is skipped and its first occurrence kept. For example, [2, 1, 2] builds
        // keys for 2 and then 1, and used ends at 2.
        int used = 0;
        for (int index = 0; index < indexValues.Length; ++index)
        {
          int value = (int) indexValues[index];
          bool isNew = true;
          for (int previous = 0; previous < index; ++previous)
          {
            if ((int) indexValues[previous] == value)
            {
              isNew = false;
              break;
            }
          }
          if (isNew)
          {
            if (reference.ajot())
            {
              if (byColumn)
                areas[used++] = area.wsv(area.wtb() + value - 1);
              else
                areas[used++] = area.wsu(area.wtc() + value - 1);
            }
            else
              vectors[used++] = byColumn ? source.mob(value - 1) : source.moc(value - 1);
          }
        }
        // After duplicates are dropped, the key array is cut down to used entries, so
        // CollapseRangeIndexes finds no null entries at the end.
        if (used < indexValues.Length)
        {
          if (reference.ajot())
          {
            CellRange[] trimmedAreas = new CellRange[used];
            Array.Copy(areas, 0, trimmedAreas, 0, used);
            areas = trimmedAreas;
          }
          else
          {
            Cursor2[] trimmedVectors = new Cursor2[used];
            Array.Copy(vectors, 0, trimmedVectors, 0, used);
            vectors = trimmedVectors;
          }
        }
      }
    }
    else if (reference.ajot())
    {
      CellRange area = (reference as ReferenceExpression).GetArea();
      if (area.wtp())
        return reference;
      areas = new CellRange[1]{ area.wsu(area.wtc()) };
    }
    else
    {
      if (source.mof())
        return ArrayWrapper.Create(source);
      vectors = new Cursor2[1]{ source.moc(0) };
    }
    // A null result means no position moves, so the original reference, or the source in a new
    // ArrayWrapper, is returned.
    int[] sortedPositions = CollapseRangeIndexes(areas, vectors, context, descending, flags);
    if (sortedPositions == null)
    {
      if (source == null)
        return reference;
      return new ArrayWrapper(source);
    }
    // On the area path the data cursor is built only now. lpg applies the positions when byColumn
    // is set, loz when it is not.
    if (reference.ajot())
      source = reference.nql(context, ArrayFormulaHelpers.bqoc(ValueKind6.Array));
    source = !byColumn ? source.loz(sortedPositions, true, ValueKind6.Array, ValueKind4.Function) : source.lpg(sortedPositions, true, ValueKind6.Array, ValueKind4.Function);
    return ArrayWrapper.Create(source);
  }

  /// <summary>
  /// Argument 1 is the data; after it come key arrays, each followed by its order value (arguments
  /// 2 and 3, then 4 and 5, and so on). The first key array fixes the direction. If mof() holds for
  /// it, its moc() must equal the source's and sortColumns is set; otherwise mog() must hold and
  /// mob() must match. Returns the source reordered by MergeRangeSegments, or unchanged when that
  /// returns null.
  /// </summary>
  public static FormulaValue2 EvaluateRangePair(FormulaValue2[] args, EvalContext3 context)
  {
    Cursor2 byArray;
    Cursor2 source = args[0].nql(context, ArrayFormulaHelpers.bqoc(ValueKind6.Array) | 1);
    if (ArrayFormulaHelpers.bqoc(source))
    {
      ((ArgumentBase) source).moa(true);
      return source.loz(0, 0);
    }
    byArray = args[1].nql(context, ArrayFormulaHelpers.bqoc(ValueKind6.Array));
    if (ArrayFormulaHelpers.bqoc(byArray))
    {
      ((ArgumentBase) source).moa(true);
      ((ArgumentBase) byArray).moa(true);
      return byArray.loz(0, 0);
    }
    // A single-cell key (moe) leaves the order as it is, but the source must still satisfy mof()
    // or mog(), or the call fails.
    if (byArray.moe())
    {
      ((ArgumentBase) byArray).moa(true);
      if (!source.mof() && !source.mog())
      {
        ((ArgumentBase) source).moa(true);
        return ErrorValue.agsc;
      }
      return ArrayWrapper.Create(source);
    }
    bool sortColumns;
    if (byArray.mof())
    {
      if (byArray.moc() != source.moc())
      {
        ((ArgumentBase) source).moa(true);
        ((ArgumentBase) byArray).moa(true);
        return ErrorValue.agsc;
      }
      sortColumns = true;
    }
    else
    {
      if (!byArray.mog() || byArray.mob() != source.mob())
      {
        ((ArgumentBase) source).moa(true);
        ((ArgumentBase) byArray).moa(true);
        return ErrorValue.agsc;
      }
      sortColumns = false;
    }
    FlagSet2 descending = null;
    int flags = 0;
    // The first order value is optional. Only 1 or -1 is accepted; -1 sets bit 4, which then
    // applies to every key unless the loop below creates descending.
    if (args.Length > 2)
    {
      FormulaValue2 orderArg = args[2].nql(context);
      if (orderArg.nqn())
      {
        ((ArgumentBase) source).moa(true);
        ((ArgumentBase) byArray).moa(true);
        return orderArg;
      }
      NumberValue order = orderArg.nqj(context, ConversionMode.Integer);
      if (order == null)
      {
        ((ArgumentBase) source).moa(true);
        ((ArgumentBase) byArray).moa(true);
        return ErrorValue.agsc;
      }
      int orderValue = order.aiuk();
      if (orderValue == -1)
        flags |= 4;
      else if (orderValue != 1)
      {
        ((ArgumentBase) source).moa(true);
        ((ArgumentBase) byArray).moa(true);
        return ErrorValue.agsc;
      }
    }
    Cursor2[] byArrays;
    // With more than four arguments, (args.Length - 1) >> 1 key arrays are read. For five
    // arguments that is 2: keys at args[1] and args[3], orders at args[2] and args[4].
    if (args.Length > 4)
    {
      byArrays = new Cursor2[(args.Length - 1) >> 1];
      byArrays[0] = byArray;
      for (int index = 1; index < byArrays.Length; ++index)
      {
        byArray = args[1 + (index << 1)].nql(context, ArrayFormulaHelpers.bqoc(ValueKind6.Array));
        if (ArrayFormulaHelpers.bqoc(byArray))
        {
          ((ArgumentBase) source).moa(true);
          ((ArgumentBase) byArray).moa(true);
          // moa(true) is called on the failing key and, in reverse order, on every key array
          // already stored.
          for (int previous = index - 1; previous > -1; --previous)
            ((ArgumentBase) byArrays[previous]).moa(true);
          return byArray.loz(0, 0);
        }
        // Each later key must have the shape chosen by the first key: mof() with a matching moc(),
        // or mog() with a matching mob().
        if (sortColumns)
        {
          if (!byArray.mof() || byArray.moc() != source.moc())
          {
            ((ArgumentBase) source).moa(true);
            ((ArgumentBase) byArray).moa(true);
            for (int previous = index - 1; previous > -1; --previous)
              ((ArgumentBase) byArrays[previous]).moa(true);
            return ErrorValue.agsc;
          }
        }
        else if (!byArray.mog() || byArray.mob() != source.mob())
        {
          ((ArgumentBase) source).moa(true);
          ((ArgumentBase) byArray).moa(true);
          for (int previous = index - 1; previous > -1; --previous)
            ((ArgumentBase) byArrays[previous]).moa(true);
          return ErrorValue.agsc;
        }
        FormulaValue2 orderArg = args[2 + (index << 1)].nql(context);
        if (orderArg.nqn())
        {
          ((ArgumentBase) source).moa(true);
          ((ArgumentBase) byArray).moa(true);
          for (int previous = index - 1; previous > -1; --previous)
            ((ArgumentBase) byArrays[previous]).moa(true);
          return orderArg;
        }
        NumberValue order = orderArg.nqj(context, ConversionMode.Integer);
        if (order == null)
        {
          ((ArgumentBase) source).moa(true);
          ((ArgumentBase) byArray).moa(true);
          for (int previous = index - 1; previous > -1; --previous)
            ((ArgumentBase) byArrays[previous]).moa(true);
          return ErrorValue.agsc;
        }
        int orderValue = order.aiuk();
        // This follows the scheme of EvaluateArrayFormula, with the first key's direction already
        // held in bit 4. A -1 after a leading 1 creates descending with this entry set. A 1 after
        // a leading -1 creates it with the earlier entries marked by ajsu(0, index, true).
        if (orderValue == -1)
        {
          if (descending != null)
            descending[index] = true;
          else if ((flags & 4) == 0)
          {
            descending = FlagSet2.ajss(byArrays.Length);
            descending[index] = true;
          }
        }
        else
        {
          if (orderValue != 1)
          {
            ((ArgumentBase) source).moa(true);
            ((ArgumentBase) byArray).moa(true);
            for (int previous = index - 1; previous > -1; --previous)
              ((ArgumentBase) byArrays[previous]).moa(true);
            return ErrorValue.agsc;
          }
          if ((flags & 4) != 0 && descending == null)
          {
            descending = FlagSet2.ajss(byArrays.Length);
            descending.ajsu(0, index, true);
          }
        }
        byArrays[index] = byArray;
      }
    }
    else
      byArrays = new Cursor2[1]{ byArray };
    // maps is null here, so ItemMatcher gets no map. Every key array has moa(true) called once the
    // positions are known.
    int[] positions = MergeRangeSegments(byArrays, context, descending, flags, null);
    foreach (Cursor2 item in byArrays)
      ((ArgumentBase) item).moa(true);
    if (positions != null)
      source = sortColumns ? source.lpg(positions, true, ValueKind6.Array, ValueKind4.Function) : source.loz(positions, true, ValueKind6.Array, ValueKind4.Function);
    return ArrayWrapper.Create(source);
  }

  /// <summary>
  /// Computes a position array from keys given as cell areas, cursors, or both; a non-null vectors
  /// entry wins over areas at the same index. Keys are applied in turn. The first key orders all
  /// positions; each later key only reorders inside the (start, length) segments in which the
  /// previous key left ties. Returns null when every position ends up equal to its index.
  /// </summary>
  public static int[] CollapseRangeIndexes(CellRange[] areas, Cursor2[] vectors, EvalContext3 context, FlagSet2 descending, int flags)
  {
    // The count comes from the first key only, either the first area's wtu().cblt() or the first
    // vector's mod().
    int count = areas != null && areas[0] != null ? areas[0].wtu().cblt() : vectors[0].mod();
    // Small inputs skip the segment scheme: fewer than 16 positions, or fewer than 128 when there
    // are no areas. Areas are turned into cursors for any null vectors entries, and
    // MergeRangeSegments does the work. For example, 50 positions with areas take the segment
    // path, while 50 without areas go to MergeRangeSegments.
    if (count < 16 || count < 128 && areas == null)
    {
      if (areas != null)
      {
        if (vectors == null)
          vectors = new Cursor2[areas.Length];
        for (int index = 0; index < areas.Length; ++index)
        {
          if (vectors[index] == null)
            vectors[index] = new ReferenceExpression(ValueKind6.Area, areas[index]).GetReference(context, ArrayFormulaHelpers.bqoc(ValueKind6.Array));
        }
      }
      return MergeRangeSegments(vectors, context, descending, flags, null);
    }
    // mode always includes 2. It adds 1 when bit 2 of flags is clear and 8 when bit 1 is set, so
    // flags 0 give 3, flags 1 give 11 and flags 3 give 10.
    int mode = 2;
    if ((flags & 2) == 0)
      mode |= 1;
    if ((flags & 1) != 0)
      mode |= 8;
    // positions starts as the identity order, and segments starts as one segment covering all of
    // it.
    int[] positions = new int[count];
    for (int index = 0; index < count; ++index)
      positions[index] = index;
    int[] segments = new int[2]{ 0, count };
    int keyCount = areas != null ? areas.Length : vectors.Length;
    context.alwv.abaj();
    for (int key = 0; key < keyCount; ++key)
    {
      context.alwv.abai(100);
      IndexList nextSegments = new IndexList(16);
      CellRange area = null;
      bool isVector = false;
      Cursor2 values;
      // With no vectors every key is an area. Otherwise a null vectors entry falls back to the
      // area at the same index. isVector is set when wtp() or wtq() holds for the area.
      if (vectors == null)
      {
        values = null;
        area = areas[key];
        if (area.wtp() || area.wtq())
          isVector = true;
      }
      else
      {
        values = vectors[key];
        if (values == null)
        {
          area = areas[key];
          if (area.wtp() || area.wtq())
            isVector = true;
        }
      }
      // Each key gets its own flags, with bit 4 taken from descending when that set exists.
      int keyFlags = ApplyDescendingFlag(flags, descending, key);
      for (int segment = 0; segment < segments.Length; segment += 2)
      {
        int start = segments[segment];
        int length = segments[segment + 1];
        // last is the position held at the segment's final slot, not the slot index.
        int last = positions[start + length - 1];
        Cursor2 part;
        if (isVector || values == null)
        {
          CellRange partArea;
          // For a vector area and a partial segment, the area is cut to run from its origin plus
          // positions[start] to its origin plus last, along wtb() when wtq() holds and along wtc()
          // otherwise.
          if (isVector && (start != 0 || length != positions.Length))
            partArea = area.wtq() ? area.wsw(area.wtb() + positions[start], area.wtc(), area.wtb() + last, area.wth()) : area.wsw(area.wtb(), area.wtc() + positions[start], area.wtg(), area.wtc() + last);
          else
            partArea = area;
          if (length > 64)
          {
            // When one segment covers everything, ComputeValuesFor writes the order straight into
            // positions, and its run pairs become the next segments. A null result leaves
            // nextSegments empty, so the key loop stops at 748.
            if (start == 0 && length == positions.Length)
            {
              int[] areaRuns = CellEntry2.ComputeValuesFor(context, partArea, positions, mode, keyFlags);
              if (areaRuns == null)
                break;
              nextSegments = new IndexList(areaRuns, areaRuns.Length);
              break;
            }
            // This holds when the first and last positions of the segment are length - 1 apart,
            // for example 5 and 7 with length 3.
            if (positions[start] + length - 1 == last)
            {
              if (isVector)
              {
                // ComputeValuesFor fills a local order of offsets 0..length-1, which is mapped
                // back through positions. For example, offsets [2, 0, 1] with positions[start..] =
                // 7, 8, 9 become 9, 7, 8. positions is only overwritten when some offset moved,
                // and run starts are shifted by start.
                int[] vectorOrder = new int[length];
                int[] vectorRuns = CellEntry2.ComputeValuesFor(context, partArea, vectorOrder, mode, keyFlags);
                bool vectorUnchanged = true;
                for (int index = length - 1; index > -1; --index)
                {
                  if (vectorUnchanged && vectorOrder[index] != index)
                    vectorUnchanged = false;
                  vectorOrder[index] = positions[start + vectorOrder[index]];
                }
                if (!vectorUnchanged)
                  Array.Copy(vectorOrder, 0, positions, start, length);
                // This segment is finished, so continue skips the shared handling from 645 on.
                if (vectorRuns == null)
                  continue;
                for (int index = 0; index < vectorRuns.Length; index += 2)
                {
                  nextSegments.lxu(vectorRuns[index] + start);
                  nextSegments.lxu(vectorRuns[index + 1]);
                }
                continue;
              }
              part = FilterRule.bzfg(context, partArea, false).loz(positions[start], length, true, ValueKind6.Array, ValueKind4.Reference);
            }
            else
              part = new IndexSubsetEnumerator(ValueKind6.Array, ValueKind4.Reference, FilterRule.bzfg(context, partArea, false), positions, start, length, isVector ? -positions[start] : 0, false, area.wtq());
          }
          else
          {
            // Short segments use a cursor over the whole area, narrowed with loz when the segment
            // is contiguous. A contiguous vector segment keeps the cursor as it is, because
            // partArea is already cut to that range.
            part = FilterRule.bzfg(context, partArea, false);
            if (start != 0 || length != positions.Length)
            {
              if (positions[start] + length - 1 != last)
                part = new IndexSubsetEnumerator(ValueKind6.Array, ValueKind4.Reference, part, positions, start, length, isVector ? -positions[start] : 0, false, part.mog());
              else if (!isVector)
                part = part.loz(positions[start], length, part.mog());
            }
          }
        }
        else if (start == 0 && length == positions.Length)
          part = values;
        else if (positions[start] + length - 1 == last)
          part = values.loz(positions[start], length, true);
        else
          part = new IndexSubsetEnumerator(ValueKind6.Array, ValueKind4.Reference, values, positions, start, length, 0, false, true);
        // Large segments are built with RangeBuilder, and ComputeValues orders them. The result is
        // handled like the vector case at 602: written straight into positions for the full range,
        // or mapped back from local offsets for a partial one.
        if (length > 64)
        {
          if (start == 0 && length == positions.Length)
          {
            int[] fullRuns = RangeBuilder.Build(part, context, 0, 0, CellArea.CreateCellArea(0, 0, part.mob() - 1, part.moc() - 1), (flags & 2) == 0, (flags & 1) != 0).ComputeValues(context, 0, 0, part.mob(), part.moc(), positions, keyFlags);
            if (fullRuns == null)
              break;
            nextSegments = new IndexList(fullRuns, fullRuns.Length);
            break;
          }
          int[] partOrder = new int[length];
          int[] partRuns = RangeBuilder.Build(part, context, 0, 0, CellArea.CreateCellArea(0, 0, part.mob() - 1, part.moc() - 1), (flags & 2) == 0, (flags & 1) != 0).ComputeValues(context, 0, 0, part.mob(), part.moc(), partOrder, keyFlags);
          ((ArgumentBase) part).moa(true);
          bool unchanged = true;
          for (int index = length - 1; index > -1; --index)
          {
            if (unchanged && partOrder[index] != index)
              unchanged = false;
            partOrder[index] = positions[start + partOrder[index]];
          }
          if (!unchanged)
            Array.Copy(partOrder, 0, positions, start, length);
          if (partRuns != null)
          {
            for (int index = 0; index < partRuns.Length; index += 2)
            {
              nextSegments.lxu(partRuns[index] + start);
              nextSegments.lxu(partRuns[index + 1]);
            }
          }
        }
        else if (part.moq() < 0)
        {
          nextSegments.lxu(start);
          nextSegments.lxu(length);
        }
        else
        {
          // Each item carries its original position. Cells the enumerator skips are passed to arre
          // in bulk as the pcs() value, which is read once. For example, with length 5 and lpa()
          // giving 0 then 3, the calls are arre(cell0, 0, 1), arre(empty, 1, 2), arre(cell3, 3, 1)
          // and finally arre(empty, 4, 1). Any arre call returning true sets hasTies.
          CellItem2[] items = new CellItem2[length];
          for (int index = 0; index < items.Length; ++index)
            items[index] = new CellItem2(positions[index + start]);
          ItemMatcher matcher = new ItemMatcher(items, context, keyFlags, null);
          bool hasTies = false;
          FormulaValue2 empty = null;
          part.lpd();
          int next = 0;
          while (part.lpe())
          {
            context.alwv.abai(100);
            int current = part.lpa();
            if (next < current)
            {
              if (empty == null)
                empty = part.pcs().nql(context);
              if (matcher.arre(empty, next, current - next, 0))
                hasTies = true;
              next = current + 1;
            }
            else
              ++next;
            if (matcher.arre(part.pcp().nql(context), current, 1, 0))
              hasTies = true;
          }
          if (next < items.Length)
          {
            if (empty == null)
              empty = part.pcs().nql(context);
            if (matcher.arre(empty, next, items.Length - next, 0))
              hasTies = true;
          }
          ((ArgumentBase) part).moa(true);
          // Without ties, each items[i].bjsq is written to positions[start + i] and the segment
          // produces no further segments.
          if (!hasTies)
          {
            for (int index = 0; index < items.Length; ++index)
              positions[start + index] = items[index].bjsq;
          }
          else
          {
            // With ties, items are split into runs of equal bjsv(), and each run longer than one
            // becomes a new segment. For example, groups [a, a, b, c, c, c] with start 10 give
            // segments (10, 2) and (13, 3).
            int groupStart = 0;
            positions[start] = items[0].bjsq;
            int group = items[0].bjsv();
            for (int index = 1; index < items.Length; ++index)
            {
              positions[start + index] = items[index].bjsq;
              if (items[index].bjsv() != group)
              {
                group = items[index].bjsv();
                if (index - groupStart > 1)
                {
                  nextSegments.lxu(start + groupStart);
                  nextSegments.lxu(index - groupStart);
                }
                groupStart = index;
              }
            }
            if (items.Length - groupStart > 1)
            {
              nextSegments.lxu(start + groupStart);
              nextSegments.lxu(items.Length - groupStart);
            }
          }
        }
      }
      // When no segment still has ties, later keys cannot change anything, so the loop ends early.
      if (nextSegments.lxt() < 1)
        break;
      segments = nextSegments.lxu(false);
    }
    // Scanning from the end, the first position that differs from its index means the order
    // changed.
    for (int index = positions.Length - 1; index > -1; --index)
    {
      if (positions[index] != index)
        return positions;
    }
    return null;
  }

  /// <summary>
  /// Orders positions by a list of key cursors. Only the window [first, end) is worked on, starting
  /// from the first key's mop()..moq(). The window widens to the full length when a key's pcs()
  /// value fails nqk(), or spreads to cover later keys' mop()..moq(). Positions outside the window
  /// keep their place. Tie groups are tracked through bjsv() on each CellItem2, and each later key
  /// only refines the items that share a group.
  /// </summary>
  public static int[] MergeRangeSegments(Cursor2[] keys, EvalContext3 context, FlagSet2 descending, int flags, Hashtable[] maps)
  {
    Cursor2 current = keys[0];
    int first = current.mop();
    // If the only key has a negative mop(), nothing can move.
    if (first < 0 && keys.Length < 2)
      return null;
    int end = current.moq() + 1;
    FormulaValue2 empty = null;
    int keyIndex = 0;
    // The window is narrower than the full length here, so the first key's pcs() value, and if
    // needed each later key's, decides whether it must grow.
    if (first > 0 || end < current.mod())
    {
      empty = current.pcs().nql(context);
      if (!empty.nqk())
      {
        first = 0;
        end = current.mod();
      }
      else if (keys.Length > 1)
      {
        // When the first key had a negative mop(), the first later key with a non-negative mop()
        // becomes keyIndex and sets the window; otherwise each later key can only widen it. The
        // scan stops once the window covers everything.
        for (int index = 1; index < keys.Length; ++index)
        {
          current = keys[index];
          if (!current.pcs().nql(context).nqk())
          {
            first = 0;
            end = current.mod();
            break;
          }
          if (first < 0)
          {
            first = current.mop();
            if (first < 0)
              continue;
            keyIndex = index;
            end = current.moq() + 1;
          }
          else
          {
            if (first > 0)
            {
              int keyFirst = current.mop();
              if (keyFirst > -1 && keyFirst < first)
                first = keyFirst;
            }
            if (end < current.mod())
            {
              int keyEnd = current.moq() + 1;
              if (keyEnd > end)
                end = keyEnd;
            }
          }
          if (first == 0 && end == current.mod())
            break;
        }
        current = keys[keyIndex];
      }
    }
    // No key has a non-negative mop(), so null is returned.
    if (first < 0)
      return null;
    CellItem2[] items = new CellItem2[end - first];
    for (int index = 0; index < items.Length; ++index)
      items[index] = new CellItem2(index + first);
    ItemMatcher matcher = new ItemMatcher(items, context, ApplyDescendingFlag(flags, descending, keyIndex), maps == null ? null : maps[keyIndex]);
    bool hasTies = false;
    current.lpd();
    int next = first;
    // This uses the same bulk scheme as at 691, with item offsets taken relative to first. For
    // example, first = 2 and lpa() giving 2 then 5 lead to arre(cell, 0, 1), arre(empty, 1, 2),
    // arre(cell, 3, 1), and a final arre(empty, 4, 1) when there are 5 items.
    while (current.lpe())
    {
      int position = current.lpa();
      if (next < position)
      {
        if (empty == null)
          empty = current.pcs().nql(context);
        if (matcher.arre(empty, next - first, position - next, 0))
          hasTies = true;
        next = position + 1;
      }
      else
        ++next;
      if (matcher.arre(current.pcp().nql(context), position - first, 1, 0))
        hasTies = true;
    }
    if (next - first < items.Length)
    {
      if (empty == null)
        empty = current.pcs().nql(context);
      if (matcher.arre(empty, next - first, items.Length - next + first, 0))
        hasTies = true;
    }
    // Only with ties do later keys get consulted, starting after keyIndex.
    if (hasTies)
    {
      ++keyIndex;
      for (; keyIndex < keys.Length; ++keyIndex)
      {
        current = keys[keyIndex];
        int keyFirst = current.mop();
        if (keyFirst >= 0)
        {
          bool resized = false;
          if (first > 0 || end < current.mod())
          {
            int keyEnd = current.moq() + 1;
            // New leading positions keyFirst..first-1 go in just before the trailing run of items
            // for which bjst() holds, or at the end if there is none, and share one group. For
            // example, items 3, 4, 5 with no bjst() and keyFirst 1 become 3, 4, 5, 1, 2. Positions
            // from end to keyEnd-1 are added at the end with the same group.
            if (keyFirst < first)
            {
              CellItem2[] expanded = new CellItem2[Math.Max(keyEnd, end) - keyFirst];
              int split = items.Length - 1;
              if (items[split].bjst())
              {
                --split;
                for (; split > -1; --split)
                {
                  if (!items[split].bjst())
                    break;
                }
              }
              ++split;
              if (split > 0)
                Array.Copy(items, 0, expanded, 0, split);
              CellItem2 inserted;
              if (split < items.Length)
                inserted = new CellItem2(keyFirst, items[split].bjsv());
              else
              {
                inserted = new CellItem2(keyFirst);
                inserted.bjsu(items[items.Length - 1].bjsv());
              }
              expanded[split] = inserted;
              if (keyFirst + 1 < first)
              {
                int group = inserted.bjsv();
                for (int index = keyFirst + 1; index < first; ++index)
                  expanded[split + index - keyFirst] = new CellItem2(index, group);
              }
              if (split < items.Length)
                Array.Copy(items, split, expanded, split + first - keyFirst, items.Length - split);
              if (keyEnd > end)
              {
                int shift = first - keyFirst;
                int group = inserted.bjsv();
                for (int index = end; index < keyEnd; ++index)
                  expanded[items.Length + shift + index - end] = new CellItem2(index, group);
                end = keyEnd;
              }
              items = expanded;
              first = keyFirst;
              resized = true;
            }
            else if (keyEnd > end)
            {
              // Positions end..keyEnd-1 are appended after all items and take the last item's
              // group.
              CellItem2[] expanded = new CellItem2[keyEnd - first];
              Array.Copy(items, 0, expanded, 0, items.Length);
              CellItem2 appended;
              if (items[items.Length - 1].bjst())
                appended = new CellItem2(end, items[items.Length - 1].bjsv());
              else
              {
                appended = new CellItem2(end);
                appended.bjsu(items[items.Length - 1].bjsv());
              }
              expanded[items.Length] = appended;
              if (end + 1 < keyEnd)
              {
                int group = appended.bjsv();
                for (int index = end + 1; index < keyEnd; ++index)
                  expanded[items.Length + index - end] = new CellItem2(index, group);
              }
              items = expanded;
              end = keyEnd;
              resized = true;
            }
          }
          // The matcher is rebuilt after a resize, whenever maps are given, or when this key's
          // descending entry differs from matcher.yag(); otherwise it is reused.
          if (resized)
            matcher = new ItemMatcher(items, context, ApplyDescendingFlag(flags, descending, keyIndex), maps == null ? null : maps[keyIndex]);
          else if (maps != null)
            matcher = new ItemMatcher(items, context, ApplyDescendingFlag(flags, descending, keyIndex), maps[keyIndex]);
          else if (descending != null && descending[keyIndex] != matcher.yag())
            matcher = new ItemMatcher(items, context, ApplyDescendingFlag(flags, descending, keyIndex), null);
          // Each run of equal bjsv() with two or more items is passed to arre with groupStart as
          // the last argument, its first item only once a second item is found. Single-item runs
          // never reach arre and only get the bjsv/bjst adjustments.
          hasTies = false;
          int groupStart = 0;
          int currentGroup = items[0].bjsv();
          bool single = true;
          for (int index = 1; index < items.Length; ++index)
          {
            if (items[index].bjsv() != currentGroup)
            {
              if (single)
              {
                if (groupStart > 0)
                {
                  int previousGroup = items[groupStart].bjsv();
                  if (previousGroup == items[groupStart - 1].bjsv())
                    items[groupStart].bjsu(previousGroup);
                }
                if (items[groupStart].bjst() && !current.loz(items[groupStart].bjsq).nql(context).nqk())
                  items[groupStart].bjsu();
              }
              else
                single = true;
              groupStart = index;
              currentGroup = items[index].bjsv();
            }
            else
            {
              if (single)
              {
                matcher.arre(current.loz(items[groupStart].bjsq).nql(context), groupStart, 1, groupStart);
                single = false;
              }
              if (matcher.arre(current.loz(items[index].bjsq).nql(context), index, 1, groupStart))
                hasTies = true;
            }
          }
          if (single)
          {
            if (groupStart > 0)
            {
              int previousGroup = items[groupStart].bjsv();
              if (previousGroup == items[groupStart - 1].bjsv())
                items[groupStart].bjsu(previousGroup);
            }
            if (items[groupStart].bjst() && !current.loz(items[groupStart].bjsq).nql(context).nqk())
              items[groupStart].bjsu();
          }
          // Once a key leaves no ties, later keys are not read.
          if (!hasTies)
            break;
        }
      }
    }
    int total = current.mod();
    // When first > 0, positions 0..first-1 go in before the first item for which bjst() holds, or
    // after all items. For example, first = 2, total = 6 and items [3, 2, 5, 4] with no bjst()
    // give [3, 2, 5, 4, 0, 1]. Any positions past the window keep their index.
    if (first > 0)
    {
      int[] result = new int[total];
      bool leadingInserted = false;
      for (int index = 0; index < items.Length; ++index)
      {
        if (leadingInserted)
          result[index + first] = items[index].bjsq;
        else if (!items[index].bjst())
        {
          result[index] = items[index].bjsq;
        }
        else
        {
          leadingInserted = true;
          for (int lead = 0; lead < first; ++lead)
            result[index + lead] = lead;
          result[index + first] = items[index].bjsq;
        }
      }
      if (!leadingInserted)
      {
        for (int lead = 0; lead < first; ++lead)
          result[items.Length + lead] = lead;
      }
      if (first + items.Length < total)
      {
        for (int index = first + items.Length; index < total; ++index)
          result[index] = index;
      }
      return result;
    }
    // With first = 0, the first item out of place triggers building the result. Earlier slots and
    // slots from items.Length on keep their index. If no item is out of place, null is returned.
    for (int index = 0; index < items.Length; ++index)
    {
      if (items[index].bjsq != index + first)
      {
        int[] result = new int[total];
        if (total > items.Length)
        {
          for (int position = 0; position < total; ++position)
            result[position] = position < index || position >= items.Length ? position : items[position].bjsq;
        }
        else
        {
          for (int position = 0; position < result.Length; ++position)
            result[position] = position < index ? position : items[position].bjsq;
        }
        return result;
      }
    }
    return null;
  }

  /// <summary>
  /// With a descending set, bit 4 is cleared (&amp; -5 is &amp; ~4) or set from that key's entry.
  /// Without one, flags pass through unchanged, so bit 4 then applies to every key.
  /// </summary>
  private static int ApplyDescendingFlag(int flags, FlagSet2 descending, int index)
  {
    if (descending != null)
    {
      if (!descending[index])
        return flags & -5;
      flags |= 4;
    }
    return flags;
  }
}
