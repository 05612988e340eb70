/// <summary>
/// Exposes start and end lhq values, four mgj matrices, and row, column, stride and offset
/// integers.
/// </summary>
internal interface ILayoutBounds
{
    lhq GetStart();

    lhq GetEnd();

    mgj GetMatrixA();

    mgj GetMatrixB();

    mgj GetMatrixC();

    mgj GetMatrixD();

    int GetRowCount();

    int GetColumnCount();

    int GetStride();

    int GetOffset();
}
