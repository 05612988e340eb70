/*
 * Exposes the FlowContainer2 members by forwarding every getter and setter to the object returned
 * by gvpf(), cast to FlowContainer2, so the wrapper keeps no copy of this state. Reads and writes
 * act directly on that inner object, and a value set here is seen by anyone else holding it. If
 * gvpf() returns an object that is not a FlowContainer2, each call throws InvalidCastException; if
 * it returns null, each call throws NullReferenceException.
 */
using System;
using System.Collections.Generic;
using System.Drawing;

internal class ForwardingWrapper3 : DelegatingNode2, FlowContainer2, IContentWriter, IPropertySet, IDisposable
{
    /// <summary>
    /// The light table is a pair of jagged arrays whose cells each pair an (int, float, int) tuple
    /// with a (Border2, float, Color) tuple; it passes through unchanged in both directions.
    /// </summary>
    public Tuple<Tuple<Tuple<int, float, int>, Tuple<Border2, float, Color>>[][], Tuple<Tuple<int, float, int>, Tuple<Border2, float, Color>>[][]> GetLightTable()
    {
        return ((FlowContainer2)gvpf()).GetLightTable();
    }

    public void SetLightTable(Tuple<Tuple<Tuple<int, float, int>, Tuple<Border2, float, Color>>[][], Tuple<Tuple<int, float, int>, Tuple<Border2, float, Color>>[][]> value)
    {
        ((FlowContainer2)gvpf()).SetLightTable(value);
    }

    public List<IPropertySet> GetChildren4()
    {
        return ((FlowContainer2)gvpf()).GetChildren4();
    }

    public void SetChildren(List<IPropertySet> value)
    {
        ((FlowContainer2)gvpf()).SetChildren(value);
    }

    public float[] GetShifts()
    {
        return ((FlowContainer2)gvpf()).GetShifts();
    }

    public void SetShifts(float[] value)
    {
        ((FlowContainer2)gvpf()).SetShifts(value);
    }

    public float[] GetXOffsets()
    {
        return ((FlowContainer2)gvpf()).GetXOffsets();
    }

    public void SetXOffsets(float[] value)
    {
        ((FlowContainer2)gvpf()).SetXOffsets(value);
    }

    public float[] GetYOffsets()
    {
        return ((FlowContainer2)gvpf()).GetYOffsets();
    }

    public void SetYOffsets(float[] value)
    {
        ((FlowContainer2)gvpf()).SetYOffsets(value);
    }

    /// <summary>
    /// The index getters and setters here do no range checking of their own and simply forward the
    /// value.
    /// </summary>
    public int GetPrimaryIndex()
    {
        return ((FlowContainer2)gvpf()).GetPrimaryIndex();
    }

    public void SetPrimaryIndex(int value)
    {
        ((FlowContainer2)gvpf()).SetPrimaryIndex(value);
    }

    public int __nd0efce7d819a704dfe1c4df9()
    {
        return ((FlowContainer2)gvpf()).__nd0efce7d819a704dfe1c4df9();
    }

    public void SetSecondaryIndex(int value)
    {
        ((FlowContainer2)gvpf()).SetSecondaryIndex(value);
    }

    public Tuple<int, Direction4> __nfc81fa5ddec36f41aeb8a74c()
    {
        return ((FlowContainer2)gvpf()).__nfc81fa5ddec36f41aeb8a74c();
    }

    public void SetIndexedSource(Tuple<int, Direction4> value)
    {
        ((FlowContainer2)gvpf()).SetIndexedSource(value);
    }

    public List<KeyValuePair<RectangleF, Color>> GetRectangles()
    {
        return ((FlowContainer2)gvpf()).GetRectangles();
    }

    public void __na0eeed4fe9e2a93bc6498b5b(List<KeyValuePair<RectangleF, Color>> value)
    {
        ((FlowContainer2)gvpf()).__na0eeed4fe9e2a93bc6498b5b(value);
    }
}
