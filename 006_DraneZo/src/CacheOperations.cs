/*
 * Exposes .NET regular expressions as a script constructor. The constructor names the descriptor
 * and adds a locked property. Bind puts five RegexFunction members on the value node, and the
 * call-style Bind turns a pattern and a flag string into a PatternFilter2 through CreateNode.
 * RegexMatches searches the first argument and returns a SparseArray of results, which HasMatches
 * reduces to a boolean.
 */
using System;
using System.Text.RegularExpressions;

[Serializable]
internal sealed class CacheOperations : DescriptorBase
{
    public CacheOperations(IRenderContext3 a) : base(a)

    {
        SetName(StringDecoder2.GetString(1580890685));
        // ReadOnly, DontEnum and DontDelete together keep scripts from overwriting, listing or
        // removing this property.
        AddWithFlags(PropertySpec.cfty, a.GetNamespaces().frgq(this), Descriptor.ReadOnly | Descriptor.DontEnum | Descriptor.DontDelete);
    }

    public override void Bind(IRenderContext3 a)

    {
        ScriptValue e = GetValueNode();
        // Each member uses one string as both its key and its function name, and DontEnum hides it
        // from enumeration.
        e.AddWithFlags(StringDecoder2.GetString(1580888417), new RegexFunction(a, StringDecoder2.GetString(1580888417), e), Descriptor.DontEnum);
        e.AddWithFlags(StringDecoder2.GetString(1580888438), new RegexFunction(a, StringDecoder2.GetString(1580888438), e), Descriptor.DontEnum);
        e.AddWithFlags(StringDecoder2.GetString(1580838723), new RegexFunction(a, StringDecoder2.GetString(1580838723), e), Descriptor.DontEnum);
        e.AddWithFlags(StringDecoder2.GetString(1580220566), new RegexFunction(a, StringDecoder2.GetString(1580220566), e), Descriptor.DontEnum);
        e.AddWithFlags(StringDecoder2.GetString(1580690984), new RegexFunction(a, StringDecoder2.GetString(1580690984), e), Descriptor.DontEnum);
    }

    public Operand GetValue(PatternFilter2 instance, Operand[] args)
    {
        // Reads the entry that CreateNode seeds with cami(0) under this same key; args is ignored.
        return instance[StringDecoder2.GetString(1580838723)];
    }

    public PatternFilter2 CreateDefaultNode()
    {
        return CreateNode(string.Empty, false, false, false);
    }

    public PatternFilter2 CreateNode(string defString, bool isGlobal, bool isAnchored, bool isMultiline)
    {
        // Seeds three entries: the pattern source as a wrapped string, cami(0) under the key
        // GetValue reads, and a session built from isGlobal.
        PatternFilter2 mat = new PatternFilter2(defString, isGlobal, isAnchored, isMultiline, GetValueNode())
        {[StringDecoder2.GetString(1580442238)] = GetSource().GetDomImplementation().WrapString(defString), [StringDecoder2.GetString(1580838723)] = GetSource().GetTextContent().cami(0),
            [StringDecoder2.GetString(1580225143)] = GetSource().GetStyleSheet().CreateSession(isGlobal)
        };
        return mat;
    }

    public Operand RegexMatches(PatternFilter2 me, Operand[] args)
    {
        SparseArray array = GetSource().GetCanvas().dtzc();
        // args needs at least one element; its string form is both the searched text and the first
        // stored entry.
        var s = args[0].ToString();
        array[StringDecoder2.GetString(1580592362)] = GetSource().GetDomImplementation().WrapString(s);
        int num = 0;
        var matches = System.Text.RegularExpressions.Regex.Matches(s, me.GetPattern(), me.GetOptions());

        if (matches.Count > 0)
        {
            // If IsEmpty holds, the whole text of every match goes to indices 0, 1, 2 and on.
            // Otherwise only the first match's groups are stored, group 0 first, so "a(b)" on "ab
            // ab" yields "ab" then "b".
            if (me.IsEmpty())
            {
                foreach (System.Text.RegularExpressions.Match match in matches)
                {
                    array[GetSource().GetTextContent().cami(num++)] = GetSource().GetDomImplementation().WrapString(match.Value);
                }
            }
            else
            {
                foreach (System.Text.RegularExpressions.Group group in matches[0].Groups)
                {
                    array[GetSource().GetTextContent().cami(num++)] = GetSource().GetDomImplementation().WrapString(group.Value);
                }
            }

            // With no match, this key and the indexed entries stay unset, leaving only the input
            // entry.
            array[StringDecoder2.GetString(1580710985)] = GetSource().GetTextContent().cami(matches[0].Index);
        }

        return array;
    }

    public Operand HasMatches(PatternFilter2 me, Operand[] args)
    {
        return GetSource().GetStyleSheet().CreateSession(RegexMatches(me, args) is SparseArray array && array.EntryCount() > 0);
    }

    public override Operand Bind(CallInfo ia, VariableScope obj, Operand[] args)
    {
        if (args.Length == 0)
        {
            // With no arguments the result is an empty pattern with every flag off.
            return ia.__nd2a6476ea86c7374ef07e1ce(CreateDefaultNode());
        }

        bool isGlobal = false, isMultiline = false, isAnchored = false;

        // Flags are read only when there are exactly two arguments; one, three or more arguments
        // leave all three false.
        if (args.Length == 2)
        {
            var flags = args[1].ToString();

            if (flags != null)
            {
                // These are plain substring tests, so the order of the flag letters and any
                // repeats do not matter.
                isMultiline = flags.Contains(StringDecoder2.GetString(1580711584));
                isAnchored = flags.Contains(StringDecoder2.GetString(1580674416));
                isGlobal = flags.Contains(StringDecoder2.GetString(1580707625));
            }
        }

        return ia.__nd2a6476ea86c7374ef07e1ce(CreateNode(args[0].ToString(), isGlobal, isAnchored, isMultiline));
    }

    public Operand ToStringValue(VariableScope thisObject, Operand[] args)
    {
        return GetSource().GetDomImplementation().WrapString(thisObject.ToString());
    }
}
