/// <summary>
/// One boolean check over a text node, a Measurement array, a context and a qwg value.
/// </summary>
internal interface IFieldValidator
{bool Validate(ITextNode p0, Measurement[] p1, ContentContext p2, qwg p3);
}
