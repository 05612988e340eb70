/*
 * COM-visible container of two ControlPoint values, first and second, plus horizontal and vertical
 * AxisValue settings, each with a getter and setter.
 */
using System.Runtime.InteropServices;

[ComVisible(true)]
[ComponentVersion(AttributeTarget.Both)]
internal interface IPairContainer
{
    ControlPoint GetFirst();
    void SetFirst(ControlPoint value);

    ControlPoint GetSecond();
    void SetSecond(ControlPoint value);

    AxisValue GetHorizontal();
    void SetHorizontal(AxisValue value);

    AxisValue GetVertical();
    void SetVertical(AxisValue value);
}
