/*
 * Bit flags for script value kinds, so several can be combined; for example, Undefined | Null
 * equals 3.
 */
using System;

[Flags]
internal enum ScriptValueType
{
  None = 0,
  Undefined = 1,
  Null = 2,
  Boolean = 4,
  String = 8,
  Number = 16,
  Symbol = 64,
  BigInt = 128,
  Object = 256,
}
