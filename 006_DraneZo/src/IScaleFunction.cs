using DraneZo;

using DraneZo.Text;

using DraneZo.Annotations;

using DraneZo.Forms;

using DraneZo.Operators;

using DraneZo.Facades;

using DraneZo.Tagged;

/// <summary>
/// Maps one float to another. Implementations define the scaling curve.
/// </summary>
internal interface IScaleFunction
{
    float Apply(float value);
}
