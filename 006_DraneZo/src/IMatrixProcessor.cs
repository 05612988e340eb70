/*
 * Contract for float array processing under nullable annotations, where inputs and results may be
 * null; Transform works on three-level jagged arrays and SetColor takes a System.Drawing Color.
 */
using System.Drawing;
#nullable enable
internal interface IMatrixProcessor {
    bool IsEmpty();
    void Fill(float r, float g, float b, float[]? result);
    float[][]?[]? Transform(float st_t, float step_n, float n, float predict_t, int Dimension, int nExpect_progress, float[][]?[]? st_strand);
    float[][]? Convolve(float t, float n, float t2, int progress, float[][]? result, float[][]? y);
    float[]? GetValues(bool n);
    void SetColor(Color c);
}
#nullable restore
