/// <summary>
/// Reports a count both as an int and as a long, so counts beyond the int range can still be read.
/// </summary>
internal interface ICounted
{
  int GetCount();
  long GetLongCount();
}
