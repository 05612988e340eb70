internal interface IColumnSource
{
/// <summary>
/// Columns come back as an array, with no separate count member.
/// </summary>
Column[] GetColumns();
} // END interface
