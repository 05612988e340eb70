/// <summary>
/// Rule node whose prefix is read from token 98 when its identity is read, and which registers with
/// its owner once that prefix has been checked. HandleAttribute tracks whether a kind value was
/// accepted, and Finish reports a missing value before completing with the owner when none was.
/// </summary>
internal class NamespaceRule : TreeNodeBase
{
    private string prefix;
    private bool hasKind;

    public override void ReadIdentity(ParseContext context)
    {
        base.ReadIdentity(context);
        prefix = context.GetToken(98).GetText();
    }

    internal override void RegisterIdentity()
    {
        if (string.IsNullOrEmpty(prefix))
        {
            // A missing or empty prefix is reported, but registration with the owner still goes
            // ahead.
            ReportMissingAttribute(StringDecoder2.GetString(1580716745));
        }
        GetOwner().Register(this);
    }

    internal override void Finish()
    {
        if (!hasKind)
        {
            ReportMissingValue(StringDecoder2.GetString(1579542067));
        }
        GetOwner().Complete(this);
    }

    internal override void HandleAttribute(IViewportInfo info, string name, string value)
    {
        if (StringDecoder2.GetString(1580666737).Equals(name))
        {
            // This special value only checks for a conflict with a kind that was already accepted.
            // It never sets hasKind itself, so on its own it still leaves Finish reporting a
            // missing value.
            if (value.Equals(StringDecoder2.GetString(1580666699)))
            {
                if (hasKind)
                {
                    ReportConflict(info, StringDecoder2.GetString(1579542035), StringDecoder2.GetString(1579542051));
                    return;
                }
            }
            else
            {
                // Any other value must pass MatchesPrimaryKind. A rejected value is reported and
                // leaves hasKind unchanged.
                if (!MatchesPrimaryKind(name, value))
                {
                    ReportInvalidValue(info, name, value);
                    return;
                }
                hasKind = true;
            }
        }
    }

    public override bool AllowsContent()
    {
        return true;
    }

    public string GetNamespacePrefix()
    {
        return prefix;
    }

    public override string GetElementName()
    {
        return StringDecoder2.GetString(1580719499);
    }

    public override int GetRuleType()
    {
        return 16;
    }
}
