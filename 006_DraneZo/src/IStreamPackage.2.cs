/*
 * wbp package that loads from a Stream and accepts a ParserContext.
 */
using System.IO;

internal interface IStreamPackage : wbp
{
	void Load(Stream content);

	void SetContext(ParserContext context);
}
