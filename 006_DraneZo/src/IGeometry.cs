using System;

/// <summary>
/// Represents an object which have path representation.
/// </summary>
internal interface IGeometry : ICloneable
{
    /// <summary>
    /// Gives a typed copy, unlike ICloneable.Clone, which returns object.
    /// </summary>
    IGeometry Duplicate();
    void Translate(double dx, double dy);
    void Transform(IRenderHint hint);
}
