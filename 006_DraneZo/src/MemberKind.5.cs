/// <summary>
/// Member kinds with explicit values from None at 0 to Property at 6.
/// </summary>
internal enum MemberKind
{
  None = 0,
  Get = 1,
  Set = 2,
  Init = 3,
  Constructor = 4,
  Method = 5,
  Property = 6,
}
