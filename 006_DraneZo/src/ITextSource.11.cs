/*
 * Supplies text through a TextReader.
 */
using System.IO;
internal interface ITextSource
{
	TextReader GetReader();
}
