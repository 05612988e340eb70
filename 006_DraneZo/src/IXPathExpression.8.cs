/// <summary>
/// COM-visible XPath expression evaluated against a context node with a requested result type and a
/// result object.
/// </summary>
[System.Runtime.InteropServices.ComVisible(true)]
[InteropMarker]
[DomProperty("XPathExpression")]
[ComVersionAttribute((ComVersion)3)]
internal interface IXPathExpression
{
  [DomProperty("evaluate")]
  IXPathResult Evaluate(ElementRef2 contextNode, ResultType type, object result);
}
