/// <summary>
/// Reports column and row counts along with a label and a caption.
/// </summary>
internal interface IDimensions2 {
    int Columns();
    int Rows();
    string Label();
    string Caption();
}
