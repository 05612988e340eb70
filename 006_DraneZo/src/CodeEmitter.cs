/// <summary>
/// Builds a text buffer from tagged pieces and wraps it into finished output. The Append methods
/// each add a piece to Text, most of them as a value joined to a tag by FormatPair.
/// FormatKindSignature then embeds Text between fixed leading and trailing pairs and wraps the
/// result with GenerateConfig. Text is the only state and every append shares it, so all appends
/// must come before FormatKindSignature, which reads Text but never clears it. The SetValue,
/// GetMember and InvokeMember overrides map numeric indices to this field and these methods, and
/// pass any other index to LayoutBase.
/// </summary>
internal sealed class CodeEmitter : LayoutBase
{
    /// <summary>
    /// Accumulated output. Each Append call adds to the end, so pieces appear in call order, and
    /// nothing in this class shortens it.
    /// </summary>
    public string Text;

    public CodeEmitter()
    {
        ResetOutput(this);
    }

    protected static void ResetOutput(CodeEmitter __me)
    {
        __me.Text = string.Empty;
    }

    public void AppendOpenTag(string text)
    {
        // Adds the caller's text, then the separator, then the literal before-tag. AppendCloseTag
        // differs only in the tag.
        this.Text = this.Text + this.FormatPair(text, "<TOTALPAGECOUNTERBEFORE>");
    }

    public void AppendCloseTag(string text)
    {
        this.Text = this.Text + this.FormatPair(text, "<TOTALPAGECOUNTERAFTER>");
    }

    public void AppendNewLine()
    {
        this.Text = this.Text + this.FormatPair("+", "<NUMPLUS>");
    }

    public void AppendIndent()
    {
        this.Text = this.Text + this.FormatPair("&", "<NUMSIGN>");
    }

    public void AppendIntArgument(int num)
    {
        // The invariant culture keeps the digits free of locale formatting: 12 yields "+12" joined
        // to "<NUMPLUS>", and -3 yields "+-3". AppendIntField does the same with "&" and
        // "<NUMSIGN>".
        this.Text = this.Text + this.FormatPair("+" + num.ToString(global::System.Globalization.CultureInfo.InvariantCulture) + "", "<NUMPLUS>");
    }

    public void AppendIntField(int num)
    {
        this.Text = this.Text + this.FormatPair("&" + num.ToString(global::System.Globalization.CultureInfo.InvariantCulture) + "", "<NUMSIGN>");
    }

    public void AppendStringField(string text)
    {
        // Unlike the other appends, this one uses no FormatPair tag: the text is written twice,
        // each copy after its own fixed StringTable piece.
        this.Text = this.Text + (StringTable.bjbg(390226165) + text + StringTable.bjbg(390227728) + text + "");
    }

    public string FormatPair(string text, string tag)
    {
        // The result is the text, then a fixed separator, then the tag. With empty text the output
        // starts with the separator.
        return "" + text + StringTable.bjbg(390227803) + tag + "";
    }

    public string GenerateConfig(string text)
    {
        // Four fixed pieces form the head. The caller's text follows, then two fixed pairs and a
        // closing piece, so any text sits between the same head and tail.
        string header = StringTable.bjbg(390433034) + StringTable.bjbg(390227821) + StringTable.bjbg(390227888) + StringTable.bjbg(390227497);
        return header + text
            + FormatPair(StringTable.bjbg(391540655), StringTable.bjbg(391540660))
            + FormatPair(StringTable.bjbg(391540191), StringTable.bjbg(391540199))
            + StringTable.bjbg(390227560);
    }

    public string FormatKindSignature(Phase2 phase)
    {
        int kind = phase.fedb;
        if (kind == 1 || kind == 2)
        {
            string value;
            // Kinds 1 and 2 share one layout and differ only in this pair value. It is chosen by
            // reference identity with the Phase2.dsqk instance, not by the kind number.
            if (ReferenceEquals(phase, Phase2.dsqk))
            {
                value = StringTable.bjbg(390227579);
            }
            else
            {
                value = StringTable.bjbg(390227622);
            }
            // The current Text goes after the leading pair and before three trailing pairs. Kind 5
            // below uses its own leading pair and six trailing pairs around the same Text.
            return GenerateConfig(FormatPair(StringTable.bjbg(390227703), value)
                + Text
                + FormatPair(StringTable.bjbg(390227230), StringTable.bjbg(391834244))
                + FormatPair(StringTable.bjbg(390227237), StringTable.bjbg(390227278))
                + FormatPair(StringTable.bjbg(390227355), StringTable.bjbg(390227367)));
        }
        if (kind == 5)
        {
            return GenerateConfig(FormatPair(StringTable.bjbg(391535785), StringTable.bjbg(391535798))
                + Text
                + FormatPair(StringTable.bjbg(391537396), StringTable.bjbg(391536914))
                + FormatPair(StringTable.bjbg(391537510), StringTable.bjbg(391537545))
                + FormatPair(StringTable.bjbg(391538673), StringTable.bjbg(391538206))
                + FormatPair(StringTable.bjbg(391539080), StringTable.bjbg(391539092))
                + FormatPair(StringTable.bjbg(391537211), StringTable.bjbg(391537217))
                + FormatPair(StringTable.bjbg(390226955), StringTable.bjbg(391834244)));
        }
        // Any kind other than 1, 2 or 5 ends here in a thrown exception.
        throw ExceptionFactory.dqnu(TypeNameResolver.aiil(phase) + StringTable.bjbg(391241428));
    }

    public override object SetValue(string name, int index, object value, bool setter)
    {
        // Convert.ToString turns a null value into an empty string. The return value is the object
        // as passed, not the converted string.
        if (index == 675245308)
        {
            this.Text = System.Convert.ToString(value);
            return value;
        }
        return base.SetValue(name, index, value, setter);
    }

    public override object GetMember(string name, int index, bool createInstance, bool releaseOldInstance, bool wrapField)
    {
        // Index 675245308 yields the current Text itself. Each other listed index yields a
        // MemberInfo that pairs this instance with a name and the same index that InvokeMember
        // dispatches on.
        switch (index)
        {
            case 675245308:
                return Text;
            case 1327801767:
                return new MemberInfo(this, "TotalPageCounterStart", 1327801767);
            case 867988380:
                return new MemberInfo(this, "TotalPageCounterNumSign", 867988380);
            case 891567758:
                return new MemberInfo(this, "TotalPageCounterPlus", 891567758);
            case 589990625:
                return new MemberInfo(this, "_PreConfig", 589990625);
            case 1955600466:
                return new MemberInfo(this, "EndNumPlus", 1955600466);
            case 1864099074:
                return new MemberInfo(this, "FormatTag", 1864099074);
            case 1028220678:
                return new MemberInfo(this, "Before", 1028220678);
            case 2026787564:
                return new MemberInfo(this, "GenerateConfig", 2026787564);
            case 1668441917:
                return new MemberInfo(this, "After", 1668441917);
            case 37739199:
                return new MemberInfo(this, "__CloneTo", 37739199);
            default:
                return base.GetMember(name, index, createInstance, releaseOldInstance, wrapField);
        }
    }

    public override object InvokeMember(string name, int index, object[] args)
    {
        // The append cases change Text and return null. GenerateConfig, FormatPair and
        // FormatKindSignature return strings without touching Text. A non-Phase2 argument fails at
        // the cast.
        switch (index)
        {
            case 891567758:
                AppendIntField(System.Convert.ToInt32(args[0]));
                break;
            case 867988380:
                AppendIntArgument(System.Convert.ToInt32(args[0]));
                break;
            case 1028220678:
                AppendOpenTag(System.Convert.ToString(args[0]));
                break;
            case 2026787564:
                return GenerateConfig(System.Convert.ToString(args[0]));
            case 1864099074:
                return FormatPair(System.Convert.ToString(args[0]), System.Convert.ToString(args[1]));
            case 1327801767:
                AppendIndent();
                break;
            case 1955600466:
                AppendNewLine();
                break;
            case 1668441917:
                AppendCloseTag(System.Convert.ToString(args[0]));
                break;
            case 589990625:
                return FormatKindSignature((Phase2)args[0]);
            case 37739199:
                AppendStringField(System.Convert.ToString(args[0]));
                break;
            default:
                return base.InvokeMember(name, index, args);
        }
        return null;
    }

    public override void DescribeTo(IDescriptionWriter<string> writer)
    {
        writer.dtzz("Text");
        base.DescribeTo(writer);
    }
}
