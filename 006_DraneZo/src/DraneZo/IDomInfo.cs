/*
 * COM-visible element information: tag name, id, text, an openable Stream, an x coordinate, a
 * FontStyle3 source, and float scale and offset helpers.
 */
using System.IO;
using System.Runtime.InteropServices;

namespace DraneZo
{
	[ComVisible(true)]
	[Priority(PriorityLevel.High)]
	internal interface IDomInfo
	{
		string GetTagName();

		string GetId();

		string GetText();

		System.IO.Stream OpenStream();

		float GetX();

		FontStyle3 GetSource();

		float Scale(float p0);

		float Offset(float p0);
	}
}
