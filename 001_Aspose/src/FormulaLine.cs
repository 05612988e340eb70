/// <summary>
/// Plain mutable record of schema, table, command and filter strings, plus an optional Power Query
/// formula and a skip flag that both default to off.
/// </summary>
internal sealed class FormulaLine
{
    public string Schema;

    public string Table;

    public string Command;

    public string Filter;

    public Aspose.Cells.QueryTables.PowerQueryFormula Formula = null;

    public bool SkipDatabaseProperties = false;

    public FormulaLine()
    {

    }
}
