/// <summary>
/// Solves from float coefficient and value arrays; GetResult reads the answer back.
/// </summary>
internal interface IMatrixSolver
{
    void Solve(float[] coefficients, float[] values);
    float[] GetResult();
}
