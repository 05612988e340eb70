/*
 * Turns a selector string into an Evaluator.
 */
#nullable disable
internal interface IStringResolver
{
  Evaluator CreateSelector(string p0);
}
