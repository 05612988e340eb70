/// <summary>
/// Try-pattern lookups of a ProcessResult by canvas and key, in out and ref forms, plus an Accept
/// check on a result.
/// </summary>
internal interface ITryLookup
{
    bool TryGet2(Canvas canvas, dtk key, out ProcessResult result);

    bool TryGet(Canvas canvas, dtk key, ref ProcessResult result);

    bool TryGet(Canvas canvas, object key, out ProcessResult result);

    bool Accept(ProcessResult result);
}
