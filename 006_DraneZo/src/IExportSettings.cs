/*
 * COM-visible export settings: format, float matrix, scale, pmx options, and serialization
 * controlled by indent, compact and depth.
 */
using System.Runtime.InteropServices;

[qgm((lff)3)]
[ComVisible(true)]
internal interface IExportSettings
{
	qmv GetFormat();

	float[] GetMatrix();

	float GetScale();

	pmx GetOptions();

	string Serialize(bool indent, bool compact, int depth);
}
