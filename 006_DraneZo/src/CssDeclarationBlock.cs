/*
 * A keyframe rule holding a key text and a style declaration. The declaration is created in the
 * constructor with this rule as its parent. CSSText is produced anew by StyleSerializer on each
 * read.
 */
using System;

internal sealed class CssDeclarationBlock : CssRuleBase, ICssKeyframeRule, ICssRule
{
    private String keyText;
    private ICssStyleDeclaration style;

    public CssDeclarationBlock(CssParent container, ICssRule provider)
        : base(container, provider, 7)
    {
        style = new ChildRule(this);
    }

    public override string CSSText
    {
        get { return StyleSerializer.Serialize(this); }
    }

    public String KeyText
    {
        get { return keyText; }

        // Only code in this assembly can change the key text.
        internal set { keyText = value; }
    }

    public ICssStyleDeclaration Style => style;

    public override Type __n3f812deee7c3ee41e296e983()
    {
        return typeof(ICssKeyframeRule);
    }
}
