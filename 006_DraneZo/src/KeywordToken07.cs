/*
 * An action token configured from its attribute map. The constructor reads name, level, mode and
 * group, and registers the token with its parent only when a name was found; the parent must be a
 * KeywordToken40. IsApplicable then filters the token against three flags using the stored level,
 * mode and group.
 */
using System;

internal sealed class KeywordToken07 : ActionBase3
{
    private string group;
    private string name;
    private string mode;
    private int level;
    private KeywordToken40 owner;

    public KeywordToken07(ActionBase3 parent, AttributeMap attributes, string text)
        : base(parent, attributes, text)
    {
        if (Attributes[StringTable5.Lookup(-844729603)] != null)
        {
            // The value is read with as, so a non-string attribute leaves name null and skips
            // registration.
            name = Attributes[StringTable5.Lookup(-844729603)] as string;
        }
        owner = (KeywordToken40)parent;
        if (name != null)
        {
            owner.Register(this);
        }
        // Level is assigned only when the attribute is present and its text parses; otherwise it
        // stays 0.
        if (Attributes.Contains(StringTable5.Lookup(-844703790))
            && Conversions.ParseIntOrMin(Attributes[StringTable5.Lookup(-844703790)] as string) != int.MinValue)
        {
            level = Convert.ToInt32(Attributes[StringTable5.Lookup(-844703790)]);
        }
        if (Attributes.Contains(StringTable5.Lookup(-844729500)))
        {
            mode = Attributes[StringTable5.Lookup(-844729500)] as string;
        }
        if (Attributes.Contains(StringTable5.Lookup(-844703941)))
        {
            group = Attributes[StringTable5.Lookup(-844703941)] as string;
        }
    }

    public override void Apply()
    {
        Dispatch(this);
    }

    public override void SetHandler(ChangeArgs args)
    {
        Handler = args;
    }

    public string GetGroup()
    {
        return group;
    }

    public string GetName()
    {
        return name;
    }

    public override string KindName()
    {
        return StringTable5.Lookup(-844729668);
    }

    public string GetMode()
    {
        return mode;
    }

    public int GetLevel()
    {
        return level;
    }

    /// <summary>
    /// Each flag picks which values reject the token, and the token is applicable only when none of
    /// the three checks rejects it. For example, with checkUpperLevels true, levels 94 and 55 are
    /// rejected but 38 passes; with it false, only 38 is rejected. Mode and group use ordinal,
    /// case-sensitive string equality.
    /// </summary>
    public bool IsApplicable(bool primaryMode, bool checkUpperLevels, bool primaryGroup)
    {
        if (checkUpperLevels)
        {
            if (level == 94)
            {
                return false;
            }
            if (level == 55)
            {
                return false;
            }
        }
        else if (level == 38)
        {
            return false;
        }

        if (primaryMode)
        {
            if (mode == StringTable5.Lookup(-844699620))
            {
                return false;
            }
        }
        else if (mode == StringTable5.Lookup(-844699615))
        {
            return false;
        }

        if (primaryGroup)
        {
            if (group == StringTable5.Lookup(-844699594))
            {
                return false;
            }
        }
        else if (group == StringTable5.Lookup(-844699589))
        {
            return false;
        }

        return true;
    }
}
