/*
 * Translates between the domain DashStyle and the DraneZo annotation BorderStyle in both
 * directions. Only the dash value is mapped specially, and every other value becomes solid.
 */
using System;
using GalnoRas.Annotation.Domain;

static class BorderStyleMapper
{
    public static DraneZo.Annotations.BorderStyle ToPdfBorderStyle(DashStyle style)
    {
        switch (style)
        {
            case DashStyle.Dash:
                return DraneZo.Annotations.BorderStyle.Dashed;
            default:
                return DraneZo.Annotations.BorderStyle.Solid;
        }
    }

    /// <summary>
    /// Returns a nullable byte but always yields a value: Dashed gives DashStyle.Dash, anything
    /// else DashStyle.Solid.
    /// </summary>
    public static Byte? ToBorderStyleByte(DraneZo.Annotations.BorderStyle style)
    {
        switch (style)
        {
            case DraneZo.Annotations.BorderStyle.Dashed:
                return (Byte)DashStyle.Dash;
            default:
                return (Byte)DashStyle.Solid;
        }
    }
}
