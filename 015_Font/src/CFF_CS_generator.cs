/*
 * Holds a text accumulator that joins appended tokens, each followed by one space, and a static
 * holder of shared defaults: a font matrix that scales by one thousandth, an all-zero bounding box
 * and zero-length arrays.
 */
using System.Text;
using Aspose.Font;


/// <summary>
/// Collects text tokens into a string
/// </summary>
internal sealed class StringBuilderWriter : ContentWriterBase
{
    StringBuilder m_text = new StringBuilder();

    public StringBuilderWriter()
        : base()
    {
    }


    public string GetText()
    {
        return m_text.ToString();
    }

    public bool CanRead
    {
        get { return true; }
    }

    public bool CanWrite
    {
        get { return true; }
    }


    public void AppendText(string t)
    {
        // Each token is followed by one space, so for tokens "a" and "b" GetText returns "a b "
        // with a trailing space.
        m_text.AppendFormat("{0} ", t);
    }

    public void AppendRaw(string t)
    {
        // Formats exactly as AppendText does, so raw and text tokens cannot be told apart in the
        // result.
        m_text.AppendFormat("{0} ", t);
    }
}

/// <summary>
/// Shared default values
/// </summary>
internal static class FontDefaults
{
    /// <summary>
    /// Scales both axes by 0.001 with no shear or translation, so 1000 units map to one unit.
    /// </summary>
    public static TransformationMatrix FontMatrix = new TransformationMatrix(new double[] {
        0.001, 0, 0, 0.001,
        0, 0 });
    /// <summary>
    /// Empty bounding box.
    /// </summary>
    public static FontBBox DefaultBBox = new FontBBox(0, 0, 0, 0);

    /// <summary>
    /// These zero-length arrays are static and not readonly, so every caller reads the same
    /// instance unless a field is reassigned.
    /// </summary>
    public static double[] EmptyDoubles = new double[0];

    public static int[] EmptyGlyphIndices = new int[0];
    public static int[] EmptyOffsets = new int[0];
    public static int[] EmptyLengths = new int[0];
    public static int[] EmptyCodes = new int[0];
    public static int[] EmptyWidths = new int[0];
    public static int[] EmptyFlags = new int[0];
    public static int[] EmptyRanges = new int[0];
}
