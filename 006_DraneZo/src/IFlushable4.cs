/*
 * One parameterless action, ApplyEncoding, with no return value.
 */
#nullable disable
internal interface IFlushable4
{
  void ApplyEncoding();
}
