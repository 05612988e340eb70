using System.Collections.Generic;

/// <summary>
/// Visits resolved roots and transforms, converts and combines nodes. Transform, Convert and
/// Combine each come in two overloads that differ in their last argument's type.
/// </summary>
internal interface IDocumentVisitor
{
	void Visit(ResolvedRoot A_0, List<IDocumentElement> A_1);

	IDocumentElement Accept(ResolvedRoot A_0);

	ConvertedNode Transform(SourceNode A_0, TransformOptions A_1);

	TransformResult Transform(SourceNode A_0, TransformSettings A_1);

	ConvertResult Convert(ConvertedNode A_0, ConvertOptions A_1);

	OutputResult Convert(ConvertedNode A_0, OutputOptions A_1);

	CombineResult Combine(ConvertedNode A_0, CombineSource A_1, CombineOptions A_2);

	CombineResult Combine(ConvertedNode A_0, CombineSource A_1, CombineSettings A_2);
}
