/// <summary>
/// Evaluator exposed to script with only a read-only language string.
/// </summary>
[ObsoleteMarker]
internal interface IXPathEvaluator
{
  [DomName("language")]
  string Language { get; }
}
