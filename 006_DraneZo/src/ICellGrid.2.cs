/*
 * Generic cell grid built on ICounter2, giving cells, rows, a default value, navigation, selection
 * and range fill.
 */
using DraneZo;

internal interface ICellGrid<T> : ICounter2
{
    T GetCell(int index);

    T GetDefault();

    IDomNavigator GetNavigator();

    INodeTree GetSelection();

    void SetReadOnly(bool readOnly);

    T GetRow(int index);

    string Compare(T first, T second);

    void Fill(T start, int offset, int count, T value);
}
