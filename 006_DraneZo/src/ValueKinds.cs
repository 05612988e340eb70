/*
 * Value kinds as a flag set with one bit each, so kinds combine with bitwise OR. Empty is zero and
 * means no kind.
 */
using System;

[Flags]
enum ValueKinds {
  Empty = 0,
  Undefined = 1,
  /// <summary>
  /// For example, Undefined | Null is 1 + 2 = 3, a mask that matches either kind.
  /// </summary>
  Null = 2,
  Boolean = 4,
  String = 8,
  Number = 16,
  Symbol = 64,
  BigInt = 128,
  Object = 256,
}
