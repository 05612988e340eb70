/*
 * A named CSS value whose text is set at construction and may be replaced. The constructor rejects
 * null, the setter turns null into empty, and IsValid is true only for null or empty text.
 * ToString and As return the same resolved string whatever the text.
 */
using System;

internal sealed class NamedItem : NamedCssValue
{
    internal NamedItem(TreeNode<NodeWrapper> owner, string propertyName) :
        base(owner)
    {
        if (propertyName == null)
        {
            throw new ArgumentNullException(StringResolver.bsm(-1069111310));
        }

        this.textValue = propertyName;
    }

    public string Text()
    {
        return this.textValue;
    }

    public void Text(string value)
    {
        this.textValue = value ?? string.Empty;
    }

    public override bool IsValid()
    {
        return string.IsNullOrEmpty(this.textValue);
    }

    public override string ToString()
    {
        return StringResolver.bsm(-1069111409);
    }

    public override string As()
    {
        return StringResolver.bsm(-1069111409);
    }
}
