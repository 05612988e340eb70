/*
 * Holds one System.Drawing color fixed at construction, and passes 2 and 7 to its base.
 */
using System.Drawing;

internal sealed class SolidColorSource : NameBase3
{
    private Color m_color;

    public SolidColorSource(Color color)
        : base(2, 7)
    {
        m_color = color;
    }

    public Color GetFillColor()
    {
        return m_color;
    }

}
