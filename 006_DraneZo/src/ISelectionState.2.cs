/*
 * Selection state with bool queries and setters, plus a dictionary mapping int keys to ITreeNode
 * values.
 */
using System.Collections.Generic;

internal interface ISelectionState
{
    bool IsACIS();

    void SetLockBits(IExpressionEvaluator value, bool iterate);

    void OperatorContext();

    Dictionary<int, ITreeNode> GetReusableResource();

    bool IsIndexed();

    void SetProperties(bool value);
}
