/*
 * Builds a generated text in five separate buffers (declarations, parameters, members, arguments
 * and variables) and then joins them into lastValue. Each Write method formats one entry from a
 * dynamically accessed object, appends it to its buffer and raises that buffer's counter. Most of
 * them return the entry's index from before the increase. Variables and arguments share a
 * numbering that starts at BaseIndex, so the number WriteArgument finds for an owner only matches
 * WriteVariable's if variables were written in the owners' array order. The integer-keyed
 * overrides expose buffers, counters and methods to a dynamic layer, using the same key for the
 * same member throughout, and the ScriptContext4 override assembles the result after all writes.
 */
using System.Text;


/// <summary>
/// Extends PropertyValue. Every key that the overrides here do not recognize falls through to the
/// base implementation, so a key handled here shadows the same key in the base.
/// </summary>
internal sealed class SourceWriter : PropertyValue
{
    /// <summary>
    /// Chooses one of three FormatQualifiedName calls by comparing a with two fixed strings. The
    /// first match passes a different constant and no second part, and the second match passes a
    /// itself with no second part. Any other value becomes the second part after a fixed constant.
    /// The result is escaped and appended to Members, and MemberCount rises by one in every case,
    /// so the count equals the number of appends.
    /// </summary>
    public void WriteMember(string a)
    {
        if (a == StringDecoder2.GetString(1579423394))
        {
            this.Members.bazr.Append(TextEscaper.DescribeValue(this.FormatQualifiedName(StringDecoder2.GetString(1580699529), null)));
        }
        else if (a == StringDecoder2.GetString(1579444157))
        {
            TextAccumulator members = this.Members;
            string value = this.FormatQualifiedName(StringDecoder2.GetString(1579444157), null);
            members.bazr.Append(TextEscaper.DescribeValue(value));
        }
        else
        {
            this.Members.bazr.Append(TextEscaper.DescribeValue(this.FormatQualifiedName(StringDecoder2.GetString(1580722376), a)));
        }
        int num = this.MemberCount;
        this.MemberCount = num + 1;
    }

    /// <summary>
    /// Writes only long owners. A short owner adds no text and leaves VariableCount unchanged,
    /// which keeps the numbers dense. The entry number is BaseIndex plus the count so far: with
    /// BaseIndex 164 the first long owner gets 164 and the second 165, however many short owners
    /// came between them.
    /// </summary>
    public void WriteVariable(Owner2 a)
    {
        if (!a.IsShort)
        {
            this.Variables.bazr.Append(TextEscaper.DescribeValue(StringOps.ahhf(StringOps.ahhf(StringOps.ahhf(StringOps.ahhf(StringDecoder2.GetString(1579377933), StringOps.ahhb(this.BaseIndex + this.VariableCount)), StringDecoder2.GetString(1579377940)), a.Label), StringDecoder2.GetString(1579440918))));
            int num = this.VariableCount;
            this.VariableCount = num + 1;
        }
    }

    /// <summary>
    /// Wraps a between a fixed opening string and a fixed closing string. The two recognized values
    /// both produce the first of them as text, so they format the same. Any other value is escaped
    /// through TextEscaper.DescribeValue instead, and the string comparison is ordinal, so a value
    /// differing only in case is not recognized.
    /// </summary>
    public string FormatReference(string a)
    {
        StringBuilder builder = new StringBuilder(StringDecoder2.GetString(1579358732));
        if (a == StringDecoder2.GetString(1579437269) || a == StringDecoder2.GetString(1579437345))
        {
            builder.Append(StringDecoder2.GetString(1579358722));
            builder.Append(StringDecoder2.GetString(1579437269));
        }
        else
        {
            builder.Append(StringDecoder2.GetString(1579358738));
            builder.Append(TextEscaper.DescribeValue(a));
        }
        builder.Append(StringDecoder2.GetString(1579440918));
        return builder.ToString();
    }

    /// <summary>
    /// Emits one parameter entry made of five slots in a fixed order, each introduced by its own
    /// fixed separator. Each slot reads a value and a paired reference from a. When the value is
    /// null the slot gets the shared placeholder text. Otherwise it gets the escaped value, a
    /// separator, the escaped FormatReference of the reference and a slot-specific closer. Returns
    /// ParameterCount from before the call, so the first parameter gets 0.
    /// </summary>
    public int WriteParameter(object a)
    {
        this.Parameters.bazr.Append(StringDecoder2.GetString(1579358758));
        this.Parameters.bazr.Append(StringDecoder2.GetString(1579358775));
        // The null test and the value appended below come from separate StringOps.ahgg lookups of
        // the same property, not from one stored result.
        if (StringOps.ahhb(StringOps.ahgg(a, StringDecoder2.GetString(1579443817), 986739594, true)) == null)
        {
            this.Parameters.bazr.Append(StringDecoder2.GetString(1580690398));
        }
        else
        {
            this.Parameters.bazr.Append(StringDecoder2.GetString(1580690304));
            this.Parameters.bazr.Append(TextEscaper.DescribeValue(StringOps.ahhb(StringOps.ahgg(a, StringDecoder2.GetString(1579443817), 986739594, true))));
            this.Parameters.bazr.Append(StringDecoder2.GetString(1580708027));
            // The paired reference is only read when the value is present, so a slot with a null
            // value never shows its reference.
            this.Parameters.bazr.Append(TextEscaper.DescribeValue(this.FormatReference(StringOps.ahhb(StringOps.ahgg(a, StringDecoder2.GetString(1579443833), 17776572, true)))));
            this.Parameters.bazr.Append(StringDecoder2.GetString(1579358923));
        }
        this.Parameters.bazr.Append(StringDecoder2.GetString(1579358937));
        if (StringOps.ahhb(StringOps.ahgg(a, StringDecoder2.GetString(1579443721), 2106822613, true)) == null)
        {
            this.Parameters.bazr.Append(StringDecoder2.GetString(1580690398));
        }
        else
        {
            this.Parameters.bazr.Append(StringDecoder2.GetString(1580690304));
            this.Parameters.bazr.Append(TextEscaper.DescribeValue(StringOps.ahhb(StringOps.ahgg(a, StringDecoder2.GetString(1579443721), 2106822613, true))));
            this.Parameters.bazr.Append(StringDecoder2.GetString(1580708027));
            this.Parameters.bazr.Append(TextEscaper.DescribeValue(this.FormatReference(StringOps.ahhb(StringOps.ahgg(a, StringDecoder2.GetString(1579443736), 1137859591, true)))));
            this.Parameters.bazr.Append(StringDecoder2.GetString(1579358956));
        }
        this.Parameters.bazr.Append(StringDecoder2.GetString(1579358973));
        if (StringOps.ahhb(StringOps.ahgg(a, StringDecoder2.GetString(1579443755), 731868796, true)) == null)
        {
            this.Parameters.bazr.Append(StringDecoder2.GetString(1580690398));
        }
        else
        {
            this.Parameters.bazr.Append(StringDecoder2.GetString(1580690304));
            this.Parameters.bazr.Append(TextEscaper.DescribeValue(StringOps.ahhb(StringOps.ahgg(a, StringDecoder2.GetString(1579443755), 731868796, true))));
            this.Parameters.bazr.Append(StringDecoder2.GetString(1580708027));
            this.Parameters.bazr.Append(TextEscaper.DescribeValue(this.FormatReference(StringOps.ahhb(StringOps.ahgg(a, StringDecoder2.GetString(1579443768), 1910389422, true)))));
            this.Parameters.bazr.Append(StringDecoder2.GetString(1579358966));
        }
        this.Parameters.bazr.Append(StringDecoder2.GetString(1579358853));
        if (StringOps.ahhb(StringOps.ahgg(a, StringDecoder2.GetString(1579443913), 1306579494, true)) == null)
        {
            this.Parameters.bazr.Append(StringDecoder2.GetString(1580690398));
        }
        else
        {
            this.Parameters.bazr.Append(StringDecoder2.GetString(1580690304));
            this.Parameters.bazr.Append(TextEscaper.DescribeValue(StringOps.ahhb(StringOps.ahgg(a, StringDecoder2.GetString(1579443913), 1306579494, true))));
            this.Parameters.bazr.Append(StringDecoder2.GetString(1580708027));
            this.Parameters.bazr.Append(TextEscaper.DescribeValue(this.FormatReference(StringOps.ahhb(StringOps.ahgg(a, StringDecoder2.GetString(1579443931), 337616472, true)))));
            this.Parameters.bazr.Append(StringDecoder2.GetString(1579358875));
        }
        this.Parameters.bazr.Append(StringDecoder2.GetString(1579358891));
        if (StringOps.ahhb(StringOps.ahgg(a, StringDecoder2.GetString(1579358907), 1119078364, true)) == null)
        {
            this.Parameters.bazr.Append(StringDecoder2.GetString(1580690398));
        }
        else
        {
            this.Parameters.bazr.Append(StringDecoder2.GetString(1580690304));
            this.Parameters.bazr.Append(TextEscaper.DescribeValue(StringOps.ahhb(StringOps.ahgg(a, StringDecoder2.GetString(1579358907), 1119078364, true))));
            this.Parameters.bazr.Append(StringDecoder2.GetString(1580708027));
            this.Parameters.bazr.Append(TextEscaper.DescribeValue(this.FormatReference(StringOps.ahhb(StringOps.ahgg(a, StringDecoder2.GetString(1579377991), 150115342, true)))));
            this.Parameters.bazr.Append(StringDecoder2.GetString(1579378003));
        }
        // This closing text is appended whether or not any slot was filled, so every call adds one
        // complete entry.
        this.Parameters.bazr.Append(StringDecoder2.GetString(1579378045));
        int num = this.ParameterCount;
        this.ParameterCount = num + 1;
        return num;
    }

    /// <summary>
    /// Appends one declaration: a fixed opener, an optional name, up to three flag fragments, then
    /// a closing part built from a rounded number and another property. Returns DeclarationCount
    /// from before the increase.
    /// </summary>
    public int WriteDeclaration(object a)
    {
        this.Declarations.bazr.Append(StringDecoder2.GetString(1579359109));
        // The name is written only when the ColorMatchOption check returns false. When it returns
        // true, the declaration has no name part.
        if (!((ColorMatchOption)StringOps.ahgg(a, StringDecoder2.GetString(1580696711), 1247572323, true)).__n86f62dbec17cbedfbb39c8a4())
        {
            this.Declarations.bazr.Append(TextEscaper.DescribeValue(StringOps.ahhf(StringOps.ahhf(StringDecoder2.GetString(1579359128), ((ColorMatchOption)StringOps.ahgg(a, StringDecoder2.GetString(1580696711), 1247572323, true)).GetName()), StringDecoder2.GetString(1579440918))));
        }
        // The three group tests are independent ifs on the same flags integer. A value passing
        // several of them gets each matching fragment in first, second, third order, and a value
        // matching none gets no fragment.
        if (FlagChecker.IsFirstGroup((int)StringOps.ahgh(a, StringDecoder2.GetString(1580698838), 69051697, true)))
        {
            this.Declarations.bazr.Append(StringDecoder2.GetString(1579359141));
        }
        if (FlagChecker.IsSecondGroup((int)StringOps.ahgh(a, StringDecoder2.GetString(1580698838), 69051697, true)))
        {
            this.Declarations.bazr.Append(StringDecoder2.GetString(1579359166));
        }
        if (FlagChecker.IsThirdGroup((int)StringOps.ahgh(a, StringDecoder2.GetString(1580698838), 69051697, true)))
        {
            this.Declarations.bazr.Append(StringDecoder2.GetString(1579359155));
        }
        TextAccumulator declarations = this.Declarations;
        // The numeric property goes through PixelMath.FormatRoundedTenths before it is wrapped,
        // and the last two constants come after the second property to close the declaration.
        string value = StringOps.ahhf(StringOps.ahhf(StringOps.ahhf(StringOps.ahhf(StringOps.ahhf(StringOps.ahhf(StringOps.ahhf(StringDecoder2.GetString(1579440902), PixelMath.FormatRoundedTenths(StringOps.ahgh(a, StringDecoder2.GetString(1580717151), 1280549057, true))), StringDecoder2.GetString(1579440918)), StringDecoder2.GetString(1579358788)), StringOps.ahhb(StringOps.ahgg(a, StringDecoder2.GetString(1580593294), 1266519994, true))), StringDecoder2.GetString(1579440918)), StringDecoder2.GetString(1579358806)), StringDecoder2.GetString(1579358846));
        declarations.bazr.Append(TextEscaper.DescribeValue(value));
        int num = this.DeclarationCount;
        this.DeclarationCount = num + 1;
        return num;
    }

    /// <summary>
    /// Numeric setter for the counters and BaseIndex, keyed by b. The int cast truncates toward
    /// zero, so 3.9 stores 3 and -1.5 stores -1, but the method returns c unchanged. Setting a
    /// counter here does not touch its buffer, so the count can stop matching the entries already
    /// appended. Buffer keys are not handled here and go to the base.
    /// </summary>
    public override double GetDoubleWithFlag(string a, int b, double c, bool d)
    {
        if (b == 1983834240)
        {
            this.DeclarationCount = (int)c;
            return c;
        }
        if (b == 1047492931)
        {
            this.VariableCount = (int)c;
            return c;
        }
        if (b == 1457262659)
        {
            this.ParameterCount = (int)c;
            return c;
        }
        if (b == 1999047994)
        {
            this.BaseIndex = (int)c;
            return c;
        }
        if (b == 420113228)
        {
            this.MemberCount = (int)c;
            return c;
        }
        if (b != 1971999372)
        {
            return base.GetDoubleWithFlag(a, b, c, d);
        }
        this.ArgumentCount = (int)c;
        return c;
    }

    /// <summary>
    /// Object setter using the same keys as the other overrides. Buffer keys cast c to
    /// TextAccumulator, and counter keys convert it with StringOps.ahgp. The nested comparisons
    /// only search over the key: keys up to 420113228 are checked in the first branch and larger
    /// ones in the second.
    /// </summary>
    public override object __nded4f19be9a3bc56d01cb514(string a, int b, object c, bool d)
    {
        if (b <= 420113228)
        {
            if (b != 76658628)
            {
                if (b != 390038508)
                {
                    if (b == 420113228)
                    {
                        this.MemberCount = StringOps.ahgp(c);
                        return c;
                    }
                    else if (b == 10019984)
                    {
                        this.Members = (TextAccumulator)c;
                        return c;
                    }
                }
                else
                {
                    this.Variables = (TextAccumulator)c;
                    return c;
                }
            }
            else
            {
                this.Declarations = (TextAccumulator)c;
                return c;
            }
        }
        else if (b != 854131207)
        {
            if (b != 1047492931)
            {
                switch (b)
                {
                    case 1457262659:
                        this.ParameterCount = StringOps.ahgp(c);
                        return c;
                    case 1841639235:
                        this.Arguments = (TextAccumulator)c;
                        return c;
                    case 1971999372:
                        this.ArgumentCount = StringOps.ahgp(c);
                        return c;
                    case 1983834240:
                        this.DeclarationCount = StringOps.ahgp(c);
                        return c;
                    case 1999047994:
                        this.BaseIndex = StringOps.ahgp(c);
                        return c;
                }
            }
            else
            {
                this.VariableCount = StringOps.ahgp(c);
                return c;
            }
        }
        else
        {
            this.Parameters = (TextAccumulator)c;
            return c;
        }
        // Reached only when no branch above returned, which includes an unknown key falling out of
        // the switch.
        return base.__nded4f19be9a3bc56d01cb514(a, b, c, d);
    }

    /// <summary>
    /// Getter by key. Buffer and counter keys return the live field, with a counter boxed as int.
    /// Method keys return a new TargetMethodBinding that holds this instance, a name and the same
    /// key, and a new binding is created on each call. Each of those method keys is also a case in
    /// Invoke.
    /// </summary>
    public override object GetFlags(string a, int b, bool c, bool d, bool e)
    {
        switch (b)
        {
            case 10019984:
                return this.Members;
            case 76658628:
                return this.Declarations;
            case 195885141:
                return new TargetMethodBinding(this, StringDecoder2.GetString(1579377376), 195885141);
            case 259692258:
                return new TargetMethodBinding(this, StringDecoder2.GetString(1579434713), 259692258);
            case 390038508:
                return this.Variables;
            case 420113228:
                return this.MemberCount;
            case 473858541:
                return new TargetMethodBinding(this, StringDecoder2.GetString(1579377338), 473858541);
            case 708018413:
                return new TargetMethodBinding(this, StringDecoder2.GetString(1579446062), 708018413);
            case 854131207:
                return this.Parameters;
            case 1047492931:
                return this.VariableCount;
            case 1330843346:
                return new TargetMethodBinding(this, StringDecoder2.GetString(1579377292), 1330843346);
            case 1398043934:
                return new TargetMethodBinding(this, StringDecoder2.GetString(1579377361), 1398043934);
            case 1431264034:
                return new TargetMethodBinding(this, StringDecoder2.GetString(1579377350), 1431264034);
            case 1457262659:
                return this.ParameterCount;
            case 1502184360:
                return new TargetMethodBinding(this, StringDecoder2.GetString(1579377322), 1502184360);
            case 1830869467:
                return new TargetMethodBinding(this, StringDecoder2.GetString(1579359250), 1830869467);
            case 1841639235:
                return this.Arguments;
            case 1971999372:
                return this.ArgumentCount;
            case 1983834240:
                return this.DeclarationCount;
            case 1999047994:
                return this.BaseIndex;
            case 2147328144:
                return new TargetMethodBinding(this, StringDecoder2.GetString(1579380042), 2147328144);
            default:
                return base.GetFlags(a, b, c, d, e);
        }
    }

    /// <summary>
    /// Returns the six integer fields as doubles for their keys. Buffer keys are not numeric, so
    /// they fall through to the base, as unknown keys do.
    /// </summary>
    public override double GetNumberWithFlags(string a, int b, bool c, bool d)
    {
        if (b <= 1457262659)
        {
            if (b != 420113228)
            {
                if (b != 1047492931)
                {
                    if (b == 1457262659)
                    {
                        return (double)this.ParameterCount;
                    }
                }
                else
                {
                    return (double)this.VariableCount;
                }
            }
            else
            {
                return (double)this.MemberCount;
            }
        }
        else if (b != 1971999372)
        {
            if (b != 1983834240)
            {
                if (b == 1999047994)
                {
                    return (double)this.BaseIndex;
                }
            }
            else
            {
                return (double)this.DeclarationCount;
            }
        }
        else
        {
            return (double)this.ArgumentCount;
        }
        return base.GetNumberWithFlags(a, b, c, d);
    }

    /// <summary>
    /// Calls a method by key with arguments taken from c. Methods that return a value have it
    /// returned here, with int indices boxed. Void methods break out of the nested switches and end
    /// at the final return null. The nesting only groups the keys, and each key appears once.
    /// </summary>
    public override object Invoke(string a, int b, object[] c)
    {
        switch (b)
        {
            case 195885141:
                this.WriteMember(StringOps.ahhb(c[0]));
                break;
            case 259692258:
                this.Finish();
                break;
            default:
                switch (b)
                {
                    case 473858541:
                        return this.WriteParameter(c[0]);
                    case 708018413:
                        return this.FormatReference(StringOps.ahhb(c[0]));
                    default:
                        switch (b)
                        {
                            case 1330843346:
                                this.EnsureHeaders();
                                break;
                            case 1398043934:
                                // The second argument is optional. When c has one element, the
                                // name is formatted in its short, single-part form.
                                return this.FormatQualifiedName(StringOps.ahhb(c[0]), StringOps.ahhb((c.Length > 1) ? c[1] : null));
                            case 1431264034:
                                // c[1] must be an IDynamicObject that resolves to the owners array
                                // that WriteArgument indexes into.
                                return this.WriteArgument(c[0], (DynamicArray<object>)DynamicArray<object>.ResolveObject<object>((IDynamicObject)c[1]));
                            default:
                                switch (b)
                                {
                                    case 1502184360:
                                        this.WriteVariable((Owner2)c[0]);
                                        break;
                                    case 1830869467:
                                        // This key passes the whole call, with this instance and
                                        // the name a, to StringOps.ahha instead of to a local
                                        // method.
                                        return StringOps.ahha(this, a, c);
                                    case 2147328144:
                                        return this.WriteDeclaration(c[0]);
                                    default:
                                        return base.Invoke(a, b, c);
                                }
                                break;
                        }
                        break;
                }
                break;
        }
        return null;
    }

    /// <summary>
    /// Adds eleven names to a before handing the list to the base, so these names come ahead of
    /// anything the base adds.
    /// </summary>
    public override void SetHandler(DynamicArray<string> a)
    {
        a.Add(StringDecoder2.GetString(1579380056));
        a.Add(StringDecoder2.GetString(1579380064));
        a.Add(StringDecoder2.GetString(1579379981));
        a.Add(StringDecoder2.GetString(1579379998));
        a.Add(StringDecoder2.GetString(1579380008));
        a.Add(StringDecoder2.GetString(1579380024));
        a.Add(StringDecoder2.GetString(1579380168));
        a.Add(StringDecoder2.GetString(1579380190));
        a.Add(StringDecoder2.GetString(1579380204));
        a.Add(StringDecoder2.GetString(1579380192));
        a.Add(StringDecoder2.GetString(1580713008));
        base.SetHandler(a);
    }

    /// <summary>
    /// Both forms start with the same two joined constants followed by a. Without b the form closes
    /// straight away. With b, a is followed by a separator, another constant, b and a longer
    /// closing sequence. An empty b is not treated as null: it takes the two-part form with nothing
    /// where b goes.
    /// </summary>
    public string FormatQualifiedName(string a, string b)
    {
        if (b == null)
        {
            return StringOps.ahhf(StringDecoder2.GetString(1579377775), StringDecoder2.GetString(1579377762)) + a + StringDecoder2.GetString(1579440918) + StringDecoder2.GetString(1579377693);
        }
        return StringOps.ahhf(StringDecoder2.GetString(1579377775), StringDecoder2.GetString(1579377762)) + a + StringDecoder2.GetString(1580708027) + StringDecoder2.GetString(1579377683) + b + StringDecoder2.GetString(1579440918) + StringDecoder2.GetString(1579377726) + StringDecoder2.GetString(1579377884) + StringDecoder2.GetString(1579377693);
    }

    /// <summary>
    /// Appends one argument entry to Arguments and returns ArgumentCount from before the increase.
    /// The owner field on a is a 1-based index into b, and 0 means no owner. From it the method
    /// works out a number and an optional suffix, then writes several integer properties of a and
    /// flag fragments chosen by comparing properties with ProviderRegistry3 values.
    /// </summary>
    public int WriteArgument(object a, DynamicArray<object> b)
    {
        int num = 0;
        string text = string.Empty;
        if ((int)StringOps.ahgh(a, StringDecoder2.GetString(1579443866), 1533054011, true) != 0)
        {
            // The stored value is 1-based, hence the minus one: a stored 3 reads b[2].
            Owner2 owner = (Owner2)b[(int)StringOps.ahgh(a, StringDecoder2.GetString(1579443866), 1533054011, true) - 1];
            if (!owner.IsShort)
            {
                // A long owner is numbered the same way WriteVariable numbers it: BaseIndex plus
                // the number of long owners before it. With BaseIndex 164 and two long owners
                // before it, that gives 164 + 2 = 166.
                num = this.BaseIndex;
                // Only owners before this one are counted, with i running from 0 to the stored
                // index minus 2. For a stored 3 where b[0] is long and b[1] is short, the loop
                // adds one, giving BaseIndex + 1.
                for (int i = 0; i < (int)StringOps.ahgh(a, StringDecoder2.GetString(1579443866), 1533054011, true) - 1; i++)
                {
                    if (!((Owner2)b[i]).IsShort)
                    {
                        num++;
                    }
                }
                text = StringDecoder2.GetString(1579377510);
            }
            else if (owner.HasLabel)
            {
                // A short owner with a label gets the fixed number 2 and the same suffix as a long
                // owner. A short owner without a label keeps 0 and an empty suffix, the same as
                // having no owner.
                num = 2;
                text = StringDecoder2.GetString(1579377510);
            }
        }
        this.Arguments.bazr.Append(TextEscaper.DescribeValue(StringOps.ahhf(StringOps.ahhf(StringDecoder2.GetString(1579377413), StringOps.ahhb(num)), StringDecoder2.GetString(1580724794))));
        this.Arguments.bazr.Append(TextEscaper.DescribeValue(StringOps.ahhf(StringDecoder2.GetString(1579377424), StringOps.ahhb((int)StringOps.ahgh(a, StringDecoder2.GetString(1579443941), 197336739, true)))));
        this.Arguments.bazr.Append(TextEscaper.DescribeValue(StringOps.ahhf(StringOps.ahhf(StringOps.ahhf(StringOps.ahhf(StringOps.ahhf(StringDecoder2.GetString(1579377441), StringOps.ahhb((int)StringOps.ahgh(a, StringDecoder2.GetString(1579443876), 1636532260, true))), StringDecoder2.GetString(1579377456)), StringOps.ahhb((int)StringOps.ahgh(a, StringDecoder2.GetString(1579443957), 784334438, true))), StringDecoder2.GetString(1579377629)), text)));
        this.Arguments.bazr.Append(StringDecoder2.GetString(1579377551));
        if (StringOps.ahhg(StringOps.ahgg(a, StringDecoder2.GetString(1579443847), 553284340, true)))
        {
            this.Arguments.bazr.Append(StringDecoder2.GetString(1579377561));
        }
        // A three-way choice: one fragment for FourthProvider, another for ThirdProvider, and a
        // default for anything else, so exactly one of the three is always written.
        if (StringOps.ahgg(a, StringDecoder2.GetString(1581168262), 345866559, true) == ProviderRegistry3.FourthProvider)
        {
            this.Arguments.bazr.Append(StringDecoder2.GetString(1579377573));
        }
        else if (StringOps.ahgg(a, StringDecoder2.GetString(1581168262), 345866559, true) == ProviderRegistry3.ThirdProvider)
        {
            this.Arguments.bazr.Append(StringDecoder2.GetString(1579377230));
        }
        else
        {
            this.Arguments.bazr.Append(StringDecoder2.GetString(1579377232));
        }
        // Unlike the choice above, this one has no default, so a value other than FourthProvider
        // or SixthProvider adds nothing.
        if (StringOps.ahgg(a, StringDecoder2.GetString(1581168296), 725387117, true) == ProviderRegistry3.FourthProvider)
        {
            this.Arguments.bazr.Append(StringDecoder2.GetString(1579377275));
        }
        else if (StringOps.ahgg(a, StringDecoder2.GetString(1581168296), 725387117, true) == ProviderRegistry3.SixthProvider)
        {
            this.Arguments.bazr.Append(StringDecoder2.GetString(1579377154));
        }
        // Only the exact value 2 adds this fragment.
        if ((int)StringOps.ahgh(a, StringDecoder2.GetString(1579443890), 1955610050, true) == 2)
        {
            this.Arguments.bazr.Append(StringDecoder2.GetString(1579377192));
        }
        // Closes the entry whatever branches were taken above.
        this.Arguments.bazr.Append(StringDecoder2.GetString(1579377200));
        int num2 = this.ArgumentCount;
        this.ArgumentCount = num2 + 1;
        return num2;
    }

    /// <summary>
    /// Assembles the final text into lastValue in a fixed order: header constants, then variables,
    /// declarations, members, parameters, arguments and a trailer. EnsureHeaders runs first, so the
    /// argument and declaration sections always have at least one entry and counts of at least 1.
    /// Each section is prefixed with its count, so the counters must match the buffers when this
    /// runs. lastValue is replaced rather than added to, so a second call rebuilds the text from
    /// the same buffers.
    /// </summary>
    public override void __n1cbaf77f6411a38c74fffe37(ScriptContext4 a)
    {
        this.EnsureHeaders();
        this.lastValue = StringOps.ahhf(StringOps.ahhf(StringOps.ahhf(StringOps.ahhf(StringOps.ahhf(StringOps.ahhf(StringOps.ahhf(StringDecoder2.GetString(1579398407), StringDecoder2.GetString(1579377899)), StringDecoder2.GetString(1579368258)), StringDecoder2.GetString(1579398156)), StringDecoder2.GetString(1579398169)), StringDecoder2.GetString(1579377805)), StringDecoder2.GetString(1579367810)), StringDecoder2.GetString(1579377852));
        // The variables section is left out entirely when no long owner was written.
        if (this.VariableCount > 0)
        {
            this.lastValue = StringOps.ahhf(this.lastValue, StringOps.ahhf(StringOps.ahhf(StringDecoder2.GetString(1579378442), StringOps.ahhb(this.VariableCount)), StringDecoder2.GetString(1580708027)));
            this.lastValue = StringOps.ahhf(this.lastValue, TextEscaper.DescribeValue(this.Variables));
            this.lastValue = StringOps.ahhf(this.lastValue, StringDecoder2.GetString(1579378451));
        }
        // DeclarationCount is written twice into this section's prefix.
        this.lastValue = StringOps.ahhf(this.lastValue, StringOps.ahhf(StringOps.ahhf(StringOps.ahhf(StringOps.ahhf(StringDecoder2.GetString(1579378466), StringOps.ahhb(this.DeclarationCount)), StringDecoder2.GetString(1579378633)), StringOps.ahhb(this.DeclarationCount)), StringDecoder2.GetString(1580708027)));
        this.lastValue = StringOps.ahhf(this.lastValue, TextEscaper.DescribeValue(this.Declarations));
        this.lastValue = StringOps.ahhf(this.lastValue, StringDecoder2.GetString(1579378642));
        this.lastValue = StringOps.ahhf(this.lastValue, StringOps.ahhf(StringOps.ahhf(StringOps.ahhf(StringOps.ahhf(StringDecoder2.GetString(1579378659), StringOps.ahhb(this.MemberCount)), StringDecoder2.GetString(1580708027)), TextEscaper.DescribeValue(this.Members)), StringDecoder2.GetString(1579378574)));
        // With no parameters, a fixed replacement string takes the place of the section, unlike
        // the variables section, which is simply left out.
        if (this.ParameterCount > 0)
        {
            this.lastValue = StringOps.ahhf(this.lastValue, StringOps.ahhf(StringOps.ahhf(StringOps.ahhf(StringOps.ahhf(StringDecoder2.GetString(1579378591), StringOps.ahhb(this.ParameterCount)), StringDecoder2.GetString(1580708027)), TextEscaper.DescribeValue(this.Parameters)), StringDecoder2.GetString(1579378596)));
        }
        else
        {
            this.lastValue = StringOps.ahhf(this.lastValue, StringDecoder2.GetString(1579378615));
        }
        // The argument section sits inside a longer run of fixed text, with ArgumentCount and the
        // escaped buffer placed between its constants.
        this.lastValue = StringOps.ahhf(this.lastValue, StringOps.ahhf(StringOps.ahhf(StringOps.ahhf(StringOps.ahhf(StringOps.ahhf(StringOps.ahhf(StringOps.ahhf(StringOps.ahhf(StringOps.ahhf(StringOps.ahhf(StringDecoder2.GetString(1579378197), StringDecoder2.GetString(1579378234)), StringDecoder2.GetString(1579378319)), StringOps.ahhb(this.ArgumentCount)), StringDecoder2.GetString(1580708027)), TextEscaper.DescribeValue(this.Arguments)), StringDecoder2.GetString(1579378324)), StringDecoder2.GetString(1579378343)), StringDecoder2.GetString(1579376904)), StringDecoder2.GetString(1579376912)), StringDecoder2.GetString(1579377029)));
        this.lastValue = StringOps.ahhf(this.lastValue, StringDecoder2.GetString(1579377498));
    }

    /// <summary>
    /// Adds a fixed first entry to Arguments and to Declarations only when that buffer's count is
    /// zero, and counts it like any other entry. If an argument or declaration was written before
    /// this call, no fixed entry is added and index 0 belongs to the written entry. Calling it
    /// before any writes is what gives the fixed entry index 0 and makes the real entries start at
    /// 1. Later calls add nothing.
    /// </summary>
    public void EnsureHeaders()
    {
        if (this.ArgumentCount == 0)
        {
            this.Arguments.bazr.Append(StringDecoder2.GetString(1579377955));
            this.ArgumentCount++;
        }
        if (this.DeclarationCount == 0)
        {
            this.Declarations.bazr.Append(StringDecoder2.GetString(1579378174));
            this.DeclarationCount++;
        }
    }

    public void Finish()
    {
    }

    /// <summary>
    /// Passes a default Handle3 to the base, then sets every field through Initialize.
    /// </summary>
    public SourceWriter() : base(default(Handle3))
    {
        SourceWriter.Initialize(this);
    }

    /// <summary>
    /// Sets BaseIndex and all five counters, calls PropertyValue.ResetValue, then gives each buffer
    /// a new TextAccumulator. Because it is static and protected, it can also reset an existing
    /// instance, which drops any text already written.
    /// </summary>
    protected static void Initialize(SourceWriter a)
    {
        // The first long owner receives this number in both WriteVariable and WriteArgument, so
        // changing it shifts every variable number by the same amount.
        a.BaseIndex = 164;
        a.VariableCount = 0;
        a.ArgumentCount = 0;
        a.ParameterCount = 0;
        a.DeclarationCount = 0;
        a.MemberCount = 0;
        PropertyValue.ResetValue(a);
        a.Declarations = new TextAccumulator();
        a.Parameters = new TextAccumulator();
        a.Arguments = new TextAccumulator();
        a.Members = new TextAccumulator();
        a.Variables = new TextAccumulator();
    }

    /// <summary>
    /// Each buffer's text is reached through its bazr field and is paired with the counter of the
    /// same name, which counts entries, not characters.
    /// </summary>
    public TextAccumulator Declarations;
    public TextAccumulator Parameters;

    public TextAccumulator Members;

    public TextAccumulator Arguments;

    public TextAccumulator Variables;

    /// <summary>
    /// Raised on every WriteMember call. Unlike the argument and declaration counters,
    /// EnsureHeaders never seeds it.
    /// </summary>
    public int MemberCount;

    public int DeclarationCount;

    public int ParameterCount;

    public int ArgumentCount;

    public int VariableCount;

    /// <summary>
    /// The starting number for long owners, which the dynamic setters can change with key
    /// 1999047994.
    /// </summary>
    public int BaseIndex;
}
