/// <summary>
/// Describes a float matrix with element and cofactor access, a determinant, scalar multiplication
/// and text output.
/// </summary>
internal interface IMatrix
{
    string ToText();
    IMatrix Multiply(float factor);
    float GetDeterminant();
    float GetElement(int row, int column);
    float GetCofactor(int row, int column);
}
