/*
 * Render settings that are also a content session, element node and disposable. They offer get/set
 * pairs for segments, layers, widths, dashes, offsets, page index, level and anchor.
 */
using System;
using System.Drawing;
using System.Collections.Generic;

internal interface IRenderSettings : IContentSession, IElementNode3, IDisposable
{
	/// <summary>
	/// Segments form a pair of jagged arrays; each entry pairs an (int, float, int) tuple with a
	/// (pcn, float, Color) tuple.
	/// </summary>
	System.Tuple<System.Tuple<System.Tuple<int, float, int>, System.Tuple<pcn, float, Color>>[][], System.Tuple<System.Tuple<int, float, int>, System.Tuple<pcn, float, Color>>[][]> GetSegments();

	void SetSegments(System.Tuple<System.Tuple<System.Tuple<int, float, int>, System.Tuple<pcn, float, Color>>[][], System.Tuple<System.Tuple<int, float, int>, System.Tuple<pcn, float, Color>>[][]> p0);

	List<IElementNode3> GetLayers();

	void SetLayers(List<IElementNode3> p0);

	float[] GetWidths();

	void SetWidths(float[] p0);

	float[] GetDashes();

	void SetDashes(float[] p0);

	float[] GetOffsets();

	void SetOffsets(float[] p0);

	int GetPageIndex();

	void SetPageIndex(int p0);

	int GetLevel();

	void SetLevel(int p0);

	/// <summary>
	/// The anchor pairs an int with a vp value.
	/// </summary>
	System.Tuple<int, vp> GetAnchor();

	void SetAnchor(System.Tuple<int, vp> p0);
}
