/// <summary>
/// Abstract base with two Solve overloads: one maps start, two control and end points to four out
/// coefficients, the other maps two Vector4 values to one.
/// </summary>
internal abstract class CurveSolver{
public abstract void Solve(float startX,float startY,
float control1X,float control1Y,float control2X,float control2Y,float endX,float endY,
out float coefficientA,
out float coefficientB,
out float coefficientC,
out float coefficientD);
public abstract System.Numerics.Vector4 Solve(
System.Numerics.Vector4 first,
System.Numerics.Vector4 second);}
