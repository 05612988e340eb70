/*
 * Maps between numeric codes and identifiers or enum values in two independent groups: codes
 * 2308–2310 for the A methods and 2321–2332 for the B methods. ToFormatA and ToFormatB turn a code
 * into a BinaryKeyProvider identifier. ToCodeA and ToCodeB turn an AlgorithmId2 or
 * ExtendedFormatTable value back into a code. Any unknown code or value throws an
 * ArgumentException without a message. CanApply and CanApplyAlternate share one test.
 */
using System;
using Aspose.Cells;

internal static class IdLookup {

  public static ObjectIdentifier ToFormatA(int code) {
    switch (code) {
      case 2308: {
        return BinaryKeyProvider.MethodA1;
      }
      case 2309: {
        return BinaryKeyProvider.MethodA2;
      }
      case 2310: {
        return BinaryKeyProvider.MethodA3;
      }
      default: {
        throw new ArgumentException();
      }
    }
  }

  /// <summary>
  /// Variant1, Variant2 and Variant3 map to 2308, 2309 and 2310, the same codes ToFormatA maps to
  /// MethodA1, MethodA2 and MethodA3.
  /// </summary>
  public static int ToCodeA(AlgorithmId2 algorithm) {
    if (AlgorithmId2.Variant1 == algorithm) {
      return 2308;
    }
    if (AlgorithmId2.Variant2 == algorithm) {
      return 2309;
    }
    if (AlgorithmId2.Variant3 == algorithm) {
      return 2310;
    }
    throw new ArgumentException();
  }

  public static ObjectIdentifier ToFormatB(int code) {
    switch (code) {
      case 2321: {
        return BinaryKeyProvider.MethodB1;
      }
      case 2322: {
        return BinaryKeyProvider.MethodB2;
      }
      case 2323: {
        return BinaryKeyProvider.MethodB3;
      }
      case 2324: {
        return BinaryKeyProvider.MethodB4;
      }
      case 2325: {
        return BinaryKeyProvider.MethodB5;
      }
      case 2326: {
        return BinaryKeyProvider.MethodB6;
      }
      case 2327: {
        return BinaryKeyProvider.MethodB7;
      }
      case 2328: {
        return BinaryKeyProvider.MethodB8;
      }
      case 2329: {
        return BinaryKeyProvider.MethodB9;
      }
      case 2330: {
        return BinaryKeyProvider.MethodB10;
      }
      case 2331: {
        return BinaryKeyProvider.MethodB11;
      }
      case 2332: {
        return BinaryKeyProvider.MethodB12;
      }
      default: {
        throw new ArgumentException();
      }
    }
  }

  /// <summary>
  /// The codes don't follow the variant numbering. Odd variants 1, 3, 5, 7, 9 and 11 take
  /// 2321–2326, and even variants 2 to 12 take 2327–2332. For example, Variant3 gives 2322, which
  /// ToFormatB maps to MethodB2, and Variant2 gives 2327, which maps to MethodB7.
  /// </summary>
  public static int ToCodeB(ExtendedFormatTable format) {
    if (ExtendedFormatTable.Variant1 == format) {
      return 2321;
    }
    if (ExtendedFormatTable.Variant3 == format) {
      return 2322;
    }
    if (ExtendedFormatTable.Variant5 == format) {
      return 2323;
    }
    if (ExtendedFormatTable.Variant7 == format) {
      return 2324;
    }
    if (ExtendedFormatTable.Variant9 == format) {
      return 2325;
    }
    if (ExtendedFormatTable.Variant11 == format) {
      return 2326;
    }
    if (ExtendedFormatTable.Variant2 == format) {
      return 2327;
    }
    if (ExtendedFormatTable.Variant4 == format) {
      return 2328;
    }
    if (ExtendedFormatTable.Variant6 == format) {
      return 2329;
    }
    if (ExtendedFormatTable.Variant8 == format) {
      return 2330;
    }
    if (ExtendedFormatTable.Variant10 == format) {
      return 2331;
    }
    if (ExtendedFormatTable.Variant12 == format) {
      return 2332;
    }
    throw new ArgumentException();
  }

  public static bool CanApply(FunctionWrapper wrapper, ObjectIdentifier identifier) {
    return Matches(wrapper, identifier);
  }

  public static bool CanApplyAlternate(FunctionWrapper wrapper, ObjectIdentifier identifier) {
    return Matches(wrapper, identifier);
  }

  /// <summary>
  /// True only when the wrapper's expression is the same as the identifier and the wrapper has no
  /// parent.
  /// </summary>
  private static bool Matches(FunctionWrapper wrapper, ObjectIdentifier identifier) {
    return wrapper.GetExpression().IsSameAs(identifier) && (wrapper.GetParent() == null);
  }
}
