/// <summary>
/// Bit flags for value kinds; Primitive 0xFC combines Boolean through BigInt, and InternalFlags
/// 0x600 combines ObjectEnvironmentRecord and RequiresCloning.
/// </summary>
[System.Flags]
internal enum NodeFlags
{
  None = 0,
  Undefined = 1,
  Null = 2,
  Boolean = 0x4,
  String = 0x8,
  Number = 0x10,
  Integer = 0x20,
  Symbol = 0x40,
  BigInt = 0x80,
  Object = 0x100,
  ObjectEnvironmentRecord = 0x200,
  RequiresCloning = 0x400,
  Module = 0x800,
  Primitive = 0xFC,
  InternalFlags = 0x600,
}
