using System.Drawing.Text;
using System.Text;

internal sealed class StatusLabelTable
{
    private static string[] labels = { StringDecoder2.GetString(1581188980), StringDecoder2.GetString(1581188869), StringDecoder2.GetString(1581188901), StringDecoder2.GetString(1581188912), StringDecoder2.GetString(1581189081), StringDecoder2.GetString(1581189114), StringDecoder2.GetString(1581189021) };

    /// <summary>
    /// Kinds beyond the table map to code 0.
    /// </summary>
    public static int GetCode(ShapeKind kind)
    {
        if ((int)kind >= labels.Length)
        {
            return 0;
        }

        return (int)kind;
    }

    /// <summary>
    /// This bound is one lower than in GetCode, so the last table entry is never returned;
    /// out-of-range kinds get the first label.
    /// </summary>
    public static string GetLabel(ShapeKind kind)
    {
        if ((int)kind >= labels.Length - 1)
        {
            return labels[0];
        }

        return labels[(int)kind];
    }
}
