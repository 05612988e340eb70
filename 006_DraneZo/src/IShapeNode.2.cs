/*
 * Shape node with a fill flag, a modified flag, a value, and a cross-reference entry that gives an
 * object number and a generation.
 */
#pragma warning disable 1591

internal interface IShapeNode : IDomNode, IPropertyNode
{
    IDomNode GetTarget();

    bool IsFilled();

    void SetFilled(bool filled);

    CrossRefEntry GetReference();

    int GetObjectNumber();

    int GetGeneration();

    IDomNode GetValue();

    void SetValue(IDomNode value);

    bool IsModified();

    void SetModified(bool modified);

    bool IsIndirect();
}
