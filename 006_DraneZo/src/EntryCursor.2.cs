/*
 * Exposes one entry's ColorSpaceKind2, component count and linked item, list holder and node, plus
 * arithmetic over component arrays. Each operation has an overload for double[] sources and one
 * for byte[] sources, and Blend, Apply and Transform also take a count.
 */
using System;

internal interface EntryCursor {
    jhz GetEntry();
    ColorSpaceKind2 GetKind();
    int GetComponentCount();
    INamedItem GetItem();
    IListHolder GetListHolder();
    IDocumentNode GetNode();
    double[] Combine(double[] first, double[] second);
    byte[] Combine(byte[] first, byte[] second);
    double[] Subtract(double[] first, double[] second);
    byte[] Subtract(byte[] first, byte[] second);
    byte[] Convert(double[] source, byte[] target);
    byte[] Convert(byte[] source, byte[] target);
    byte[] Blend(byte[] source, byte[] target, int count);
    byte[] Blend(double[] source, byte[] target, int count);
    double[] Apply(double[] source, double[] target, int count);
    byte[] Apply(byte[] source, byte[] target, int count);
    double[] Transform(double[] source, double[] target, int count);
    byte[] Transform(byte[] source, byte[] target, int count);
}
