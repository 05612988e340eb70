/// <summary>
/// Creates fonts and images from source strings in an evaluation context, converts images to ready
/// components, and saves documents.
/// </summary>
internal interface IDocumentFactory
{
	mkp CreateFont(string source, EvaluationContext2 context);

	DomElement CreateImage(string source, EvaluationContext2 context);

	IReadyComponent ConvertImage(DomElement element);

	void SaveDocument(obh document, string path);
}
