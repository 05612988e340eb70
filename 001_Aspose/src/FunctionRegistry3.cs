/*
 * Provides a single shared instance backed by a static, case-insensitive dictionary that maps
 * function names to FunctionWrapper objects. All eleven entries are registered in the static
 * constructor. Some wrappers take only a core key, while others pair a chart key with
 * ByteBufferFactory.Instance.
 */
using System;
using System.Collections.Generic;

internal sealed class FunctionRegistry3 : ILookup
{
  public static readonly FunctionRegistry3 Instance;
  private static readonly Dictionary<string, FunctionWrapper> Functions;

  static FunctionRegistry3()
  {
    FunctionRegistry3.Instance = new FunctionRegistry3();
    // OrdinalIgnoreCase makes lookups ignore letter case. Because Add throws on a duplicate key,
    // two names differing only in case would make the type initializer fail.
    FunctionRegistry3.Functions = new Dictionary<string, FunctionWrapper>((IEqualityComparer<string>) StringComparer.OrdinalIgnoreCase);
    FunctionRegistry3.Functions.Add(StringTable.xjd(-301827089), new FunctionWrapper(CoreMembers.bzrx));
    FunctionRegistry3.Functions.Add(StringTable.xjd(-301827112), new FunctionWrapper(ChartRecordKeys.ChartKey039, (WritableContent) ByteBufferFactory.Instance));
    FunctionRegistry3.Functions.Add(StringTable.xjd(-301827121), new FunctionWrapper(ChartRecordKeys.ChartKey040, (WritableContent) ByteBufferFactory.Instance));
    FunctionRegistry3.Functions.Add(StringTable.xjd(-301827266), new FunctionWrapper(ChartRecordKeys.ChartKey041, (WritableContent) ByteBufferFactory.Instance));
    FunctionRegistry3.Functions.Add(StringTable.xjd(-301827283), new FunctionWrapper(ChartRecordKeys.ChartKey042, (WritableContent) ByteBufferFactory.Instance));
    FunctionRegistry3.Functions.Add(StringTable.xjd(-301827300), new FunctionWrapper(ChartRecordKeys.ChartKey043, (WritableContent) ByteBufferFactory.Instance));
    FunctionRegistry3.Functions.Add(StringTable.xjd(-301827321), new FunctionWrapper(ChartRecordKeys.ChartKey044, (WritableContent) ByteBufferFactory.Instance));
    FunctionRegistry3.Functions.Add(StringTable.xjd(-301827222), new FunctionWrapper(BinaryKeyProvider.bmnf));
    FunctionRegistry3.Functions.Add(StringTable.xjd(-301827233), new FunctionWrapper(BinaryKeyProvider.bmng));
    FunctionRegistry3.Functions.Add(StringTable.xjd(-301827252), new FunctionWrapper(BinaryKeyProvider.bmnh));
    FunctionRegistry3.Functions.Add(StringTable.xjd(-301827919), new FunctionWrapper(BinaryKeyProvider.bmni));
  }

  /// <summary>
  /// The private constructor leaves Instance as the only object of this type.
  /// </summary>
  private FunctionRegistry3()
  {
  }
}
