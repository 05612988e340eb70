/*
 * Coordinate transform state with getter and setter pairs for flags, scale, offsets and rotation.
 * It has helpers to transform x, y and lengths, invert x and y, measure ynj values, and parse
 * length strings.
 */
using System;

internal interface IMathFunctions
{
    bool IsEmpty();
    cex GetBase();
    swg GetKind();
    uint Flags();
    /// <summary>
    /// Each setting is a method pair: the parameterless call reads the value, and the one-argument
    /// overload writes it.
    /// </summary>
    void Flags(uint p0);
    double Scale();
    void Scale(double p0);
    double OffsetX();
    void OffsetX(double p0);
    double OffsetY();
    void OffsetY(double p0);
    double Rotation();
    void Rotation(double p0);
    double GetWidth();
    double GetHeight();
    double Distance(ynj p0, ynj p1);
    double Length(ynj p0);
    cex Transform(ynj p0);
    double TransformX(double p0);
    double TransformY(double p0);
    double TransformLength(double p0);
    double InverseX(double p0);
    double InverseY(double p0);
    double ParseLength(string p0, double p1);
}
