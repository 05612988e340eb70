/*
 * Implements each shown IRenderState accessor by casting the result of ftrd, inherited from
 * ForwardingResolver, to IRenderState and forwarding the call unchanged. The proxy keeps none of
 * these values itself. Every get and set reaches whatever ftrd returns at that moment, so
 * successive calls can land on different targets if that result changes. If ftrd yields an object
 * that is not an IRenderState, the cast throws InvalidCastException, and a null result throws
 * NullReferenceException. Arrays, lists and tuples move through the proxy as the same references
 * in both directions, with nothing copied or checked.
 */
using System;
using System.Collections.Generic;
using System.Drawing;

internal class StoreProxy : ForwardingResolver, IRenderState, IContainer, ILayer, IDisposable
{
	[System.Runtime.CompilerServices.SpecialName]
	public Tuple<Tuple<Tuple<int, float, int>, Tuple<Segment, float, Color>>[][], Tuple<Tuple<int, float, int>, Tuple<Segment, float, Color>>[][]> GetStopTable()
	{
		return ((IRenderState)ftrd()).GetStopTable();
	}

	[System.Runtime.CompilerServices.SpecialName]
	public void SetStopTable(Tuple<Tuple<Tuple<int, float, int>, Tuple<Segment, float, Color>>[][], Tuple<Tuple<int, float, int>, Tuple<Segment, float, Color>>[][]> value)
	{
		((IRenderState)ftrd()).SetStopTable(value);
	}

	[System.Runtime.CompilerServices.SpecialName]
	public List<ILayer> GetLayers()
	{
		return ((IRenderState)ftrd()).GetLayers();
	}

	[System.Runtime.CompilerServices.SpecialName]
	public void SetLayers(List<ILayer> value)
	{
		((IRenderState)ftrd()).SetLayers(value);
	}

	[System.Runtime.CompilerServices.SpecialName]
	public float[] GetWeights()
	{
		return ((IRenderState)ftrd()).GetWeights();
	}

	[System.Runtime.CompilerServices.SpecialName]
	public void SetWeights(float[] value)
	{
		((IRenderState)ftrd()).SetWeights(value);
	}

	[System.Runtime.CompilerServices.SpecialName]
	public float[] GetOffsets()
	{
		return ((IRenderState)ftrd()).GetOffsets();
	}

	[System.Runtime.CompilerServices.SpecialName]
	public void SetOffsets(float[] value)
	{
		((IRenderState)ftrd()).SetOffsets(value);
	}

	[System.Runtime.CompilerServices.SpecialName]
	public float[] GetWidths()
	{
		return ((IRenderState)ftrd()).GetWidths();
	}

	[System.Runtime.CompilerServices.SpecialName]
	public void SetWidths(float[] value)
	{
		((IRenderState)ftrd()).SetWidths(value);
	}

	[System.Runtime.CompilerServices.SpecialName]
	public int GetMode()
	{
		return ((IRenderState)ftrd()).GetMode();
	}

	[System.Runtime.CompilerServices.SpecialName]
	public void SetMode(int value)
	{
		((IRenderState)ftrd()).SetMode(value);
	}

	[System.Runtime.CompilerServices.SpecialName]
	public int GetDepth()
	{
		return ((IRenderState)ftrd()).GetDepth();
	}

	[System.Runtime.CompilerServices.SpecialName]
	public void SetDepth(int value)
	{
		((IRenderState)ftrd()).SetDepth(value);
	}

	/// <summary>
	/// The slot tuple is immutable, so changing it means building a new tuple and passing it to
	/// SetSlot.
	/// </summary>
	[System.Runtime.CompilerServices.SpecialName]
	public Tuple<int, Tag> GetSlot()
	{
		return ((IRenderState)ftrd()).GetSlot();
	}

	[System.Runtime.CompilerServices.SpecialName]
	public void SetSlot(Tuple<int, Tag> value)
	{
		((IRenderState)ftrd()).SetSlot(value);
	}

	[System.Runtime.CompilerServices.SpecialName]
	public List<System.Collections.Generic.KeyValuePair<RectangleF, Color>> GetRegions()
	{
		return ((IRenderState)ftrd()).GetRegions();
	}

	[System.Runtime.CompilerServices.SpecialName]
	public void SetRegions(List<System.Collections.Generic.KeyValuePair<RectangleF, Color>> value)
	{
		((IRenderState)ftrd()).SetRegions(value);
	}
}
