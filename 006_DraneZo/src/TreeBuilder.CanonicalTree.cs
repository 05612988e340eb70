/*
 * Builds a binary decoding tree of ConditionFactory nodes from a list of code lengths, then
 * flattens that tree into binding nodes. BuildCanonicalTree assigns canonical prefix codes and
 * stores each symbol in a table keyed by code and length. BuildSubtree walks bit prefixes against
 * that table to grow AND nodes with constant leaves. Normalize then uses ComputeHeight and
 * FillLeaves to replace full runs of AND levels with one binding over 2^height leaves. GetField
 * and InvokeMethod expose the five public methods by hash.
 */
using System;

internal sealed partial class TreeBuilder : MemberAccessor
{
  public TreeBuilder() => TreeBuilder.InitializeBase(this);

  protected static void InitializeBase(TreeBuilder builder)
  {
  }

  /// <summary>
  /// Constants and unhandled kinds give 0 and kind 2 throws. An AND node gives 1 plus the smaller
  /// child height, which is the depth of the shallowest non-AND node. Every node above that depth
  /// is an AND, and Normalize relies on that.
  /// </summary>
  public int ComputeHeight(ConditionFactory node)
  {
    switch (node.aghf)
    {
      case 0:
        _ = (node as ConstantExpression).ckdy;
        break;
      case 1:
        ConditionFactory left = ((AndExpression) node).gbdw;
        ConditionFactory right = ((AndExpression) node).gbdx;
        int leftHeight;
        int rightHeight;
        int height = (leftHeight = this.ComputeHeight(left)) < (rightHeight = this.ComputeHeight(right)) ? leftHeight : rightHeight;
        return 1 + height;
      case 2:
        _ = (node as CompositeKey2).Position;
        _ = (node as CompositeKey2).Extras;
        throw (Exception) ExceptionWrapper.Wrap(StringTable5.Lookup(-843911111));
    }
    return 0;
  }

  /// <summary>
  /// Height 0 returns the node unchanged, and height 1 is rebuilt as an AND of normalized children.
  /// For height h of 2 or more, 2^h slots are prefilled with constant -1, and FillLeaves overwrites
  /// every one of them. For example, h = 3 gives 8 leaves.
  /// </summary>
  public ConditionFactory Normalize(ConditionFactory node)
  {
    int height = this.ComputeHeight(node);
    if (height == 0)
      return node;
    if (height == 1)
    {
      if (node.aghf != 1)
        throw (Exception) ExceptionWrapper.Wrap(StringTable5.Lookup(-843911111));
      ConditionFactory left = ((AndExpression) node).gbdw;
      ConditionFactory right = ((AndExpression) node).gbdx;
      return ConditionFactory.CreateAnd(this.Normalize(left), this.Normalize(right));
    }
    int size = 1 << height;
    ElementList3<object> leaves = new ElementList3<object>();
    int index = 0;
    int count = size;
    while (index < count)
    {
      int next = index + 1;
      leaves.Add(ConditionFactory.CreateConstant(-1));
      index = next;
    }
    this.FillLeaves(leaves, 0, 0, height, node);
    return ConditionFactory.CreateBinding(height, leaves);
  }

  /// <summary>
  /// A left step keeps index and a right step sets bit `bit`, so the first branch lands in the
  /// lowest bit. With depth 2, right-then-left gives index 1 and left-then-right gives 2. Whatever
  /// is reached at depth 0 is stored normalized.
  /// </summary>
  public void FillLeaves(ElementList3<object> leaves, int index, int bit, int depth, ConditionFactory node)
  {
    if (node.aghf == 1)
    {
      ConditionFactory left = ((AndExpression) node).gbdw;
      ConditionFactory right = ((AndExpression) node).gbdx;
      if (depth > 0)
      {
        this.FillLeaves(leaves, index, bit + 1, depth - 1, left);
        this.FillLeaves(leaves, index | 1 << bit, bit + 1, depth - 1, right);
      }
      else
        leaves[index] = this.Normalize(node);
    }
    else
      leaves[index] = this.Normalize(node);
  }

  /// <summary>
  /// If the table holds (code &lt;&lt; 5) | length, this returns a constant built from that entry.
  /// Otherwise it recurses into code*2 and code*2+1, one bit longer. For example, prefix 10 at
  /// length 2 is key 66. A prefix that matches nothing throws once length passes maxLength.
  /// </summary>
  public ConditionFactory BuildSubtree(IntKeyTable<int> table, int maxLength, int code, int length)
  {
    if (length > maxLength)
      throw (Exception) ExceptionWrapper.Wrap(StringTable5.Lookup(-843910964));
    int key = code << 5 | length;
    if (table.ContainsKey(key))
      return ConditionFactory.CreateConstant(table.__n16e33fe4304808d5555e967d(key).ctdp);
    int nextCode = code << 1;
    int nextLength = length + 1;
    return ConditionFactory.CreateAnd(this.BuildSubtree(table, maxLength, nextCode, nextLength), this.BuildSubtree(table, maxLength, nextCode | 1, nextLength));
  }

  /// <summary>
  /// Lengths come from lengths[offset..offset+count-1], and a zero length gives that symbol no
  /// code. A single symbol yields constant 0 on both branches.
  /// </summary>
  public ConditionFactory BuildCanonicalTree(ElementList3<int> lengths, int offset, int count, int maxLength)
  {
    if (count == 1)
      return ConditionFactory.CreateAnd(ConditionFactory.CreateConstant(0), ConditionFactory.CreateConstant(0));
    ElementList3<int> nextCodes;
    ElementList3<int> lengthCounts = new ElementList3<int>();
    nextCodes = new ElementList3<int>();
    // A maxLength of at most 32, with each length below it, keeps lengths at 31 or less so they
    // fit the key's low 5 bits.
    if (maxLength > 32)
      throw (Exception) ExceptionWrapper.Wrap(StringTable5.Lookup(-843910964));
    int fillIndex = 0;
    int fillCount = maxLength;
    while (fillIndex < fillCount)
    {
      int next = fillIndex + 1;
      lengthCounts.Add(0);
      nextCodes.Add(0);
      fillIndex = next;
    }
    int countIndex = 0;
    int countLimit = count;
    while (countIndex < countLimit)
    {
      int symbol = countIndex++;
      int length = lengths[symbol + offset];
      if (length >= maxLength)
        throw (Exception) ExceptionWrapper.Wrap(StringTable5.Lookup(-843910964));
      lengthCounts[length] = lengthCounts[length] + 1;
    }
    // Precedence makes this (code + count) << 1, and nextCodes[L-1] becomes the first code of
    // length L; nextCodes[0] stays 0. For lengths {2,1,3,3}, the starts are 0, 2 and 6.
    int code = 0;
    int bits = 1;
    while (bits < maxLength - 1)
    {
      int index = bits++;
      code = code + lengthCounts[index] << 1;
      nextCodes[index] = code;
    }
    IntKeyTable<int> table = new IntKeyTable<int>();
    int symbolIndex = 0;
    int symbolCount = count;
    // Within one length, symbols take consecutive codes in index order. For {2,1,3,3} this gives 0
    // to symbol 1, 10 to symbol 0, and 110 and 111 to symbols 2 and 3.
    while (symbolIndex < symbolCount)
    {
      int symbol = symbolIndex++;
      int length = lengths[symbol + offset];
      if (length != 0)
      {
        int assigned = nextCodes[length - 1];
        nextCodes[length - 1] = assigned + 1;
        table.Put(assigned << 5 | length, symbol);
      }
    }
    return this.Normalize(ConditionFactory.CreateAnd(this.BuildSubtree(table, maxLength, 0, 1), this.BuildSubtree(table, maxLength, 1, 1)));
  }

  /// <summary>
  /// The same five hashes InvokeMethod dispatches get an accessor bound to this object; other
  /// hashes go to the base.
  /// </summary>
  public override object GetField(
    string name,
    int hash,
    bool throwErrors,
    bool isCheck,
    bool handleProperties)
  {
    switch (hash)
    {
      case 567946016:
        return (object) new PropertyAccessor((MemberAccessor) this, StringTable5.Lookup(-843924683), 567946016);
      case 740165228:
        return (object) new PropertyAccessor((MemberAccessor) this, StringTable5.Lookup(-843923126), 740165228);
      case 851061127:
        return (object) new PropertyAccessor((MemberAccessor) this, StringTable5.Lookup(-843919908), 851061127);
      case 1110774469:
        return (object) new PropertyAccessor((MemberAccessor) this, StringTable5.Lookup(-843918041), 1110774469);
      case 1213610478:
        return (object) new PropertyAccessor((MemberAccessor) this, StringTable5.Lookup(-843917388), 1213610478);
      default:
        return base.GetField(name, hash, throwErrors, isCheck, handleProperties);
    }
  }

  /// <summary>
  /// Collection arguments are unwrapped and integers pass through ValueConverter2.cpzl. FillLeaves
  /// returns null because it has no result.
  /// </summary>
  public override object InvokeMethod(string name, int hash, object[] args)
  {
    switch (hash)
    {
      case 567946016:
        return (object) this.Normalize((ConditionFactory) args[0]);
      case 740165228:
        return (object) this.BuildSubtree((IntKeyTable<int>) IntKeyTable<object>.ToObject<int>((ICollectionAdapter) args[0]), ValueConverter2.cpzl(args[1]), ValueConverter2.cpzl(args[2]), ValueConverter2.cpzl(args[3]));
      case 851061127:
        this.FillLeaves((ElementList3<object>) ElementList3<object>.Unwrap<object>((IAttributeMap2) args[0]), ValueConverter2.cpzl(args[1]), ValueConverter2.cpzl(args[2]), ValueConverter2.cpzl(args[3]), (ConditionFactory) args[4]);
        return null;
      case 1110774469:
        return (object) this.ComputeHeight((ConditionFactory) args[0]);
      case 1213610478:
        return (object) this.BuildCanonicalTree((ElementList3<int>) ElementList3<object>.Unwrap<int>((IAttributeMap2) args[0]), ValueConverter2.cpzl(args[1]), ValueConverter2.cpzl(args[2]), ValueConverter2.cpzl(args[3]));
    }
    return base.InvokeMethod(name, hash, args);
  }
}
