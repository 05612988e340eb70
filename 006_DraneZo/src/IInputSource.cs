/*
 * Loads input from a file name or a Stream, while Open returns an IElementBase.
 */
using DraneZo;
using System.IO;

internal interface IInputSource
{
	IElementBase Open();
	void Load(string fileName);
	void Load(Stream writeToStream);
}
