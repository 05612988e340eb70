/// <summary>
/// Two solver variants with the same inputs and outputs, except that Solve adds a trailing Boolean
/// input.
/// </summary>
interface IShapeSolver
{
    void Solve(ICssRule p0, lqx p1, double p2, out double p3, out double p4, out wtu[] p5, out bool p6, bool p7);
    void SolveBasic(ICssRule p0, lqx p1, double p2, out double p3, out double p4, out wtu[] p5, out bool p6);
}
