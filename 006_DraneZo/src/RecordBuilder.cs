/*
 * Turns a configuration table into one of three curve objects, chosen by its "ShadingType"
 * integer. Entries marked with "!" are required, and a missing one throws NullReferenceException.
 * Optional arrays become null when absent or empty. Piecewise curves build each entry of their
 * "Function" node recursively through BuildRecord, so nested tables can themselves be of any kind.
 */
using System;
using System.IO;

#nullable enable

/// <summary>
/// Builds curve objects from a configuration table.
/// </summary>
internal sealed class RecordBuilder
{
    /// <summary>
    /// Builds the curve described by the configuration table.
    /// </summary>
    /// <param name="xpath">Configuration table</param>
    /// <returns>A quantized curve, a gamma curve or a piecewise curve</returns>
    public static NumericTable BuildRecord(ConfigTable xpath)
    {
        // Sampled and Exponential have their own readers; every other value, including any
        // unlisted one, is read as a piecewise curve.
        return (ElementKind4)xpath.GetInteger("ShadingType") switch
        {
            ElementKind4.Sampled => ReadQuantizedCurve(xpath),
            ElementKind4.Exponential => ReadGammaCurve(xpath),
            _ => ReadPiecewiseCurve(xpath)
        };
    }

    private static QuantizedCurve ReadQuantizedCurve(ConfigTable xpath)
    {
        float[] axialCoords = xpath.GetNode("Coords")!.ToFloatArray();
        // Domain is read only when the node exists and has at least one entry; otherwise it is
        // null.
        float[]? domain = xpath.GetNode("Domain")?.Count > 0 ? xpath.GetNode("Domain")!.ToFloatArray() : null;
        IStreamSource stream0 = (IStreamSource)xpath.GetElement("Function")!;
        var bytes = ReadAllBytes(stream0);
        int shadingType = xpath.GetInteger("ShadingType");
        int[] extend = xpath.GetNode("Extend")!.ToIntArray();
        int colorSpace = xpath.GetInteger("ColorSpace");
        // A ColorSpace of 0, which includes the case where it is unset if GetInteger returns 0 for
        // that, is replaced by 1 before the curve is built.
        if (colorSpace == 0)
        {
            colorSpace = 1;
        }
        float[]? background = xpath.GetNode("Background")?.Count > 0 ? xpath.GetNode("Background")!.ToFloatArray() : null;
        float[]? bbox = xpath.GetNode("BBox")?.Count > 0 ? xpath.GetNode("BBox")!.ToFloatArray() : null;

        return new QuantizedCurve(axialCoords, domain, bytes, shadingType, extend, colorSpace, background, bbox);
    }

    private static GammaCurveSampler ReadGammaCurve(ConfigTable xpath)
    {
        float[] coords = xpath.GetNode("Coords")!.ToFloatArray();
        float[]? domain = xpath.GetNode("Domain")?.Count > 0 ? xpath.GetNode("Domain")!.ToFloatArray() : null;
        float stopOffset = (float)xpath.GetSection("StopOffset")!.GetNumber();
        float[]? background = xpath.GetNode("FunctionBBox")?.Count > 0 ? xpath.GetNode("FunctionBBox")!.ToFloatArray() : null;
        float[]? extend = xpath.GetNode("Extend")?.Count > 0 ? xpath.GetNode("Extend")!.ToFloatArray() : null;

        return new GammaCurveSampler(coords, domain, stopOffset, background, extend);
    }

    private static PiecewiseCurve ReadPiecewiseCurve(ConfigTable xpath)
    {
        float[] bBox = xpath.GetNode("BBox")!.ToFloatArray();
        float[]? antiAliased = xpath.GetNode("AntiAlias")?.Count > 0 ? xpath.GetNode("AntiAlias")!.ToFloatArray() : null;
        var functionSet = xpath.GetNode("Function")!;
        NumericTable[] shaders = new NumericTable[functionSet.Count];
        for (int i = 0; i < functionSet.Count; i++)
        {
            var function = functionSet.GetBinding(i);
            // Recursion: each nested table goes through BuildRecord, so it is dispatched on its
            // own ShadingType.
            var shader = BuildRecord(function);
            shaders[i] = shader;
        }

        float[] domains;
        var domain = xpath.GetNode("Domain");
        if (domain != null && domain.Count > 0)
        {
            domains = domain.ToFloatArray();
        }
        else if (shaders.Length == 1)
        {
            domains = new float[2];
            domains[0] = bBox[0];
            domains[1] = bBox[1];
        }
        else
        {
            throw new Exception("Type 3: Shadings must be domain, or contains the single function element.");
        }

        var matrix = xpath.GetNode("Matrix")!;
        float[] matrixList = matrix.ToFloatArray();

        return new PiecewiseCurve(bBox, antiAliased, shaders, domains, matrixList);
    }

    private static byte[] ReadAllBytes(IStreamSource stream0)
    {
        using var output = new MemoryStream();
        int currentByte = default;
        // Every value GetLength returns is written as one byte until it returns -1; the cast keeps
        // only the low 8 bits.
        while ((currentByte = stream0.GetLength()) != -1)
        {
            output.WriteByte((byte)currentByte);
        }

        output.Flush();
        // The source is closed only after a full read; an exception inside the loop skips this
        // call.
        stream0.Close2();
        return output.ToArray();
    }
}
