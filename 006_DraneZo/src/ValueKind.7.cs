/*
 * Bit flags for value kinds, one bit each from 1 to 2048, plus two composite masks.
 */
using System;

#nullable disable
#pragma warning disable CS1591
[Flags]
internal enum ValueKind
{
  None = 0,
  Undefined = 1,
  Null = 2,
  Boolean = 4,
  String = 8,
  Number = 16,
  Integer = 32,
  Symbol = 64,
  BigInt = 128,
  Object = 256,
  ObjectEnvironmentRecord = 512,
  RequiresCloning = 1024,
  Module = 2048,
  /// <summary>
  /// Primitive ORs six bits to 252, so (kind &amp; Primitive) != 0 tests for any primitive;
  /// Undefined and Null are not part of it.
  /// </summary>
  Primitive = Boolean | String | Number | Integer | Symbol | BigInt,
  /// <summary>
  /// InternalFlags is 512 | 1024, which is 1536.
  /// </summary>
  InternalFlags = ObjectEnvironmentRecord | RequiresCloning,
}
