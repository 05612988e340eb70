/*
 * Loads content from a string or a Stream and opens it as an IContentSource.
 */
using System.IO;

namespace DraneZo
{
	internal interface IBlobSource
	{
		IContentSource Open();

		void Load(string p0);

		void Load(Stream p0);
	}
}
