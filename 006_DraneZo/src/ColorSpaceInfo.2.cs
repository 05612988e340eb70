/*
 * COM-visible read access to space, components, range, profile and a text description.
 */
using System.Runtime.InteropServices;

[ComVisible(true)]
[pmt((kar)3)]
internal interface ColorSpaceInfo
{
	lfu Space();
	float[] Components();
	float Range();
	oka Profile();
	string Describe(bool p0, bool p1, int p2);
}
