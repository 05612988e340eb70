/// <summary>
/// Predicate over one entry, given its name, key, value, an operator, and start and end positions.
/// </summary>
internal interface IEntryChecker
{
    bool CheckEntry(string name, string key, string value, Operator entryOperator, int start, int end);
}
