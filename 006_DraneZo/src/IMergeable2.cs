/// <summary>
/// Merges between a source IDictionary and a target IDictionary, given a qcz context.
/// </summary>
internal interface IMergeable2
{
    void Merge(qcz context, System.Collections.IDictionary source, System.Collections.IDictionary target);
}
