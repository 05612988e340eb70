/*
 * Range with int start and end and matching text for each end.
 */
#pragma warning disable 1591

internal interface IRangeInfo
{
    int GetStart();

    int GetEnd();

    string GetStartText();

    string GetEndText();
}
