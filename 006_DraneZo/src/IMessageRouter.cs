/*
 * Takes an array of handles and a target handle and returns a NumericBase result.
 */
#nullable disable
#pragma warning disable CS1591
internal interface IMessageRouter
{
  NumericBase Route(Handle[] handles, Handle target);
}
