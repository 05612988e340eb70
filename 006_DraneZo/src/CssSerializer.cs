/*
 * Turns CSS object models (style sheets, rule lists, rules, declarations and values) into text.
 * The static Serialize overloads create a StringWriter and a new serializer. The public Write
 * overloads wrap the writer in a disposable WriteContext, using a new WorkspaceContext when no
 * configuration is given, and hand off to private Write overloads. Those recurse from sheet to
 * rules to declarations to values, choosing a branch by RuleType, CSSValueType or PrimitiveType.
 * Each part is handed to methods of the object returned by context.crie(), with one call before
 * and one after every nested part.
 */
using System.Collections.Generic;
using System.IO;
using System.Linq;

internal sealed class CssSerializer : IWriter2
{
    public static string Serialize(ICssStyleSheet styleSheet)
    {
        return Serialize(styleSheet, new WorkspaceContext());
    }

    public static string Serialize(ICssStyleSheet styleSheet, IConfigurationHolder configuration)
    {
        // The text is read inside the using block, after Write has returned and disposed its
        // WriteContext, and before the StringWriter is disposed.
        string result;
        using (StringWriter writer = new StringWriter())
        {
            new CssSerializer().Write(styleSheet, writer, configuration);
            result = writer.GetStringBuilder().ToString();
        }
        return result;
    }

    public static string Serialize(ICssRuleList ruleList)
    {
        return Serialize(ruleList, new WorkspaceContext());
    }

    public static string Serialize(ICssRuleList ruleList, IConfigurationHolder configuration)
    {
        string result;
        using (StringWriter writer = new StringWriter())
        {
            new CssSerializer().Write(ruleList, writer, configuration);
            result = writer.GetStringBuilder().ToString();
        }
        return result;
    }

    public static string Serialize(ICssRule rule)
    {
        return Serialize(rule, new WorkspaceContext());
    }

    public static string Serialize(ICssRule rule, IConfigurationHolder configuration)
    {
        string result;
        using (StringWriter writer = new StringWriter())
        {
            new CssSerializer().Write(rule, writer, configuration);
            result = writer.GetStringBuilder().ToString();
        }
        return result;
    }

    public static string Serialize(ICssStyleDeclaration declaration)
    {
        return Serialize(declaration, new WorkspaceContext());
    }

    public static string Serialize(ICssStyleDeclaration declaration, IConfigurationHolder configuration)
    {
        string result;
        using (StringWriter writer = new StringWriter())
        {
            new CssSerializer().Write(declaration, writer, configuration);
            result = writer.GetStringBuilder().ToString();
        }
        return result;
    }

    public static string Serialize(CssValue value)
    {
        return Serialize(value, new WorkspaceContext());
    }

    public static string Serialize(CssValue value, IConfigurationHolder configuration)
    {
        string result;
        using (StringWriter writer = new StringWriter())
        {
            new CssSerializer().Write(value, writer, configuration);
            result = writer.GetStringBuilder().ToString();
        }
        return result;
    }

    public void Write(ICssStyleSheet styleSheet, TextWriter writer)
    {
        Write(styleSheet, writer, new WorkspaceContext());
    }

    /// <summary>
    /// The using block disposes the WriteContext even when writing throws.
    /// </summary>
    public void Write(ICssStyleSheet styleSheet, TextWriter writer, IConfigurationHolder configuration)
    {
        using (WriteContext context = new WriteContext(styleSheet, writer, configuration))
        {
            Write(styleSheet, context);
        }
    }

    public void Write(ICssRuleList ruleList, TextWriter writer)
    {
        Write(ruleList, writer, new WorkspaceContext());
    }

    public void Write(ICssRuleList ruleList, TextWriter writer, IConfigurationHolder configuration)
    {
        using (WriteContext context = new WriteContext(ruleList, writer, configuration))
        {
            Write(ruleList, context);
        }
    }

    public void Write(ICssRule rule, TextWriter writer)
    {
        Write(rule, writer, new WorkspaceContext());
    }

    public void Write(ICssRule rule, TextWriter writer, IConfigurationHolder configuration)
    {
        using (WriteContext context = new WriteContext(rule, writer, configuration))
        {
            Write(rule, context);
        }
    }

    public void WriteElement(Element6 element, awt source, TextWriter writer)
    {
        WriteElement(element, source, writer, new WorkspaceContext());
    }

    public void WriteElement(Element6 element, awt source, TextWriter writer, IConfigurationHolder configuration)
    {
        // An element that is not an IStyledElement is written as the text of source.amtr().coau().
        // A styled element writes only its Style2 declaration, and source is then not used.
        IStyledElement styledElement = element as IStyledElement;
        if (styledElement == null)
        {
            writer.Write(source.amtr().coau());
            return;
        }
        Write(styledElement.Style2, writer, configuration);
    }

    public void Write(ICssStyleDeclaration declaration, TextWriter writer)
    {
        Write(declaration, writer, new WorkspaceContext());
    }

    public void Write(ICssStyleDeclaration declaration, TextWriter writer, IConfigurationHolder configuration)
    {
        using (WriteContext context = new WriteContext(declaration, writer, configuration))
        {
            Write(declaration, context);
        }
    }

    public void Write(CssValue value, TextWriter writer)
    {
        Write(value, writer, new WorkspaceContext());
    }

    public void Write(CssValue value, TextWriter writer, IConfigurationHolder configuration)
    {
        // This context is built from the writer and configuration alone, with no owning sheet,
        // rule or declaration.
        using (WriteContext context = new WriteContext(writer, configuration))
        {
            Write(value, context);
        }
    }

    public void WriteValues(TextWriter writer, IList<CssValue> values)
    {
        // A new WorkspaceContext is always used here, because this overload takes no
        // configuration.
        WorkspaceContext workspace = new WorkspaceContext();
        using (WriteContext context = new WriteContext(writer, workspace))
        {
            int index;
            for (index = 0; index < values.Count; index++)
            {
                Write(values[index], context);
                // The StringTable5 separator goes only between values. Three values give v0, sep,
                // v1, sep, v2, and an empty list writes nothing.
                if (index < values.Count() - 1)
                {
                    context.crie().zY3Gllxr11lK7CQpYLp3hqfuAy3i(StringTable5.Lookup(-844758424), context);
                }
            }
        }
    }

    private void Write(ICssStyleSheet styleSheet, WriteContext context)
    {
        // The hook calls bracket the sheet's rule list hlxn, which is written through the
        // rule-list overload.
        context.crie().tB9LtyjF1QK9yd78oxha(styleSheet, context);
        Write(styleSheet.hlxn, context);
        context.crie().MxJMnI0jIPAprDkytb(styleSheet, context);
    }

    private void Write(ICssRuleList ruleList, WriteContext context)
    {
        // The before and after hooks receive the list and the index i along with the context.
        for (int i = 0; i < ruleList.Length; i++)
        {
            context.crie().x8iq2v6LZIMa3KCOEhe2pm(ruleList, i, context);
            Write(ruleList[i], context);
            context.crie().ZIgAbfy8ufMZjjkTAX0pxaGuzc7YRT(ruleList, i, context);
        }
    }

    private void Write(ICssRule rule, WriteContext context)
    {
        // RuleType picks the interface the rule is cast to, and an object that does not implement
        // it throws InvalidCastException. A RuleType not listed, for example 10, writes nothing.
        switch (rule.RuleType)
        {
            case 2:
                context.crie().G0dnitsSMEodbL((ICharsetRule)(object)rule, context);
                break;

            case 11:
                context.crie().xEHCvJJ0s9P((ICounterStyle)(object)rule, context);
                break;

            case 5:
                Write((ICssFontFaceRule)(object)rule, context);
                break;

            case 3:
                context.crie().hc8fsq1WpFD4Jj1I8k((ICSSImportRule)(object)rule, context);
                break;

            case 7:
                Write((ICSSKeyframesRule)(object)rule, context);
                break;

            case 8:
                Write((ICssKeyframeRule)(object)rule, context);
                break;

            case 4:
                Write((ICssMediaRule)(object)rule, context);
                break;

            case 6:
                Write((IPageRule)(object)rule, context);
                break;

            case 9:
                Write((ICssMarginRule)(object)rule, context);
                break;

            case 1:
                Write((ICssStyleRule)(object)rule, context);
                break;

            case 0:
                context.crie().OcPeq0AbuRTbU2QYn4EoWYwH34srP((MarkedContentNode)(object)rule, context);
                break;
        }
    }

    private void Write(ICssFontFaceRule rule, WriteContext context)
    {
        context.crie().ticclXsXYKOseY4(rule, context);
        Write(rule.Style, context);
        context.crie().V2kbbwxGbPtANK5lDZ(rule, context);
    }

    private void Write(ICSSKeyframesRule rule, WriteContext context)
    {
        context.crie().Quo08SNL11CQpd7v(rule, context);
        Write(rule.CSSRules, context);
        context.crie().IKxLZx9jVCpQSII5rPlvVm0yzpM(rule, context);
    }

    private void Write(ICssKeyframeRule rule, WriteContext context)
    {
        context.crie().gFShZn5MmMB8mcE4w(rule, context);
        Write(rule.Style, context);
        context.crie().dlMgvnNNhblzGNL2EBi4CzBbYEgEfY(rule, context);
    }

    private void Write(ICssMediaRule rule, WriteContext context)
    {
        context.crie().Q7LGb1G8uGa3d9jwK(rule, context);
        Write(rule.CssRules, context);
        context.crie().WgnZVQ4lL1adF7EXkhaPY9vlGgCBRp(rule, context);
    }

    private void Write(ICssMarginRule rule, WriteContext context)
    {
        context.crie().LkwcnmgBLLo61PlAPYZetI(rule, context);
        Write(rule.Style, context);
        context.crie().vVzRxaP2nQ6IHsuDohHBfzfyY(rule, context);
    }

    private void Write(IPageRule rule, WriteContext context)
    {
        context.crie().TL90GCsV3Nah(rule, context);
        Write(rule.Style, context);
        // The page rule must also be a ModuloOperation. Its cohu() result is cast to ICssRuleList
        // and written after the declaration, before the closing hook.
        Write((ICssRuleList)((ModuloOperation)(object)rule).cohu(), context);
        context.crie().FdPT519Q4Cyabypb1FDVXE(rule, context);
    }

    private void Write(ICssStyleRule rule, WriteContext context)
    {
        context.crie().Y9AorIm23zLoQayDAnhxlNfe6J(rule, context);
        Write(rule.Style, context);
        context.crie().Ue6gYvvVZvwDZabz(rule, context);
    }

    private void Write(ICssStyleDeclaration declaration, WriteContext context)
    {
        // context.crih() yields a nested WriteContext. Reassigning context makes every write below
        // use that scope, which is disposed when the declaration is finished.
        using (WriteContext scope = context.crih())
        {
            context = scope;
            context.crig(declaration is kpf);
            // written holds every property name already emitted or consumed by a shorthand step.
            // Later loop entries whose name is in it are skipped.
            List<string> written = new List<string>();
            // The cast requires a CssStyleDeclaration, since GetEntry, dtid and IndexOfProperty
            // are used below.
            CssStyleDeclaration style = (CssStyleDeclaration)(object)declaration;
            for (int i = 0; i < declaration.Length2; i++)
            {
                string name = declaration[i];
                if (written.Contains(name))
                {
                    continue;
                }
                ElementRecord entry = style.GetEntry(name);
                ErrorFactory descriptor = style.dtid.eafu(entry.bbdc());
                // eagq lists the names tried before this property. Each name is resolved through
                // eaft and eafu to an ArgumentListBase.
                List<string> shorthandNames = style.dtid.eagq(name);
                // offset starts at i and grows by the counts of names consumed below. It is passed
                // to the before hook of the plain property.
                int offset = i;
                foreach (string item in shorthandNames)
                {
                    ClassNameFilter filter = new ClassNameFilter();
                    if (written.Contains(item))
                    {
                        continue;
                    }
                    int key = style.dtid.eaft(item);
                    ArgumentListBase shorthand = (ArgumentListBase)(object)style.dtid.eafu(key);
                    filter.Names = shorthand.__n9293ff38a1d8717a85b851ab();
                    // If any name from __n9293ff38a1d8717a85b851ab is already written, item is
                    // marked written with no output, so those names are not emitted again as part
                    // of it.
                    if (filter.Names.Any((string longhand) => written.Contains(longhand)))
                    {
                        written.Add(item);
                        continue;
                    }
                    // A null ValueList means item writes no combined value. Its names stay
                    // unwritten unless the dictionary below covers them, but item itself is still
                    // marked written.
                    ValueList values = shorthand.__na0cceace193c8a4ed4de2cc4(style);
                    if (values != null)
                    {
                        context.crie().BY10s4RgKHGjb(style, i, context, item);
                        Write(values, context);
                        context.crie().E0IrziNTEi8ulVI2OipBVWTwMnbhXo(style, i, context, item, entry.bbde());
                        // After a combined write, its names and the extra names from aiqt are
                        // marked written so the outer loop skips them. offset grows by the aiqt
                        // count only.
                        written.AddRange(filter.Names);
                        List<string> impliedNames = shorthand.aiqt(style.dtid, item);
                        written.AddRange(impliedNames);
                        offset += impliedNames.Count;
                    }
                    // Each pair from aiqm is written as its own property, with empty text between
                    // the hooks. The hooks get the pair's index from IndexOfProperty and
                    // written.Count as offset, and its key is then marked written.
                    Dictionary<string, CssValue> dictionary = shorthand.aiqm();
                    if (dictionary.Count > 0)
                    {
                        foreach (KeyValuePair<string, CssValue> pair in dictionary)
                        {
                            int propertyIndex = style.IndexOfProperty(pair.Key);
                            context.crie().wkhYdGeJcqU665k87B7yFSsH(style, written.Count, propertyIndex, context);
                            context.crie().zY3Gllxr11lK7CQpYLp3hqfuAy3i(string.Empty, context);
                            context.crie().O6R5JlT5PK07SieZzZwECL1v(style, propertyIndex, context);
                            written.Add(pair.Key);
                        }
                        offset += dictionary.Count;
                    }
                    written.Add(item);
                }
                // The property is written on its own only if no shorthand step marked it. A null
                // value writes nothing. A value that is the descriptor's
                // __nf62dcd8575da2a128df251b6 result is skipped when entry.bbdm() is true.
                if (!written.Contains(name))
                {
                    CssValue value = entry.bbdo();
                    if (value != null && (value != descriptor.__nf62dcd8575da2a128df251b6() || !entry.bbdm()))
                    {
                        context.crie().wkhYdGeJcqU665k87B7yFSsH(declaration, offset, i, context);
                        Write(value, context);
                        context.crie().O6R5JlT5PK07SieZzZwECL1v(declaration, i, context);
                        written.Add(name);
                    }
                }
            }
        }
    }

    private void Write(CssValue value, WriteContext context)
    {
        // CSSValueType 0, 1 and 2 go to the ColorSpaceNode hook, the primitive overload and the
        // list overload. Any other type writes its CSSText.
        switch (value.CSSValueType)
        {
            case 0:
                context.crie().TetR8OrkRdVhlbIqvizo0CTTPKg3((ColorSpaceNode)(object)value, context);
                break;

            case 1:
                Write((PrimitiveValue)(object)value, context);
                break;

            case 2:
                Write((ValueList)(object)value, context);
                break;

            default:
                context.crie().zY3Gllxr11lK7CQpYLp3hqfuAy3i(value.CSSText, context);
                break;
        }
    }

    private void Write(PrimitiveValue value, WriteContext context)
    {
        // PrimitiveType 21, 22 and 27 get their own hooks after casts to CssTextValue, ImageData3
        // and FontNode2. Every other type writes its CSSText.
        ushort primitiveType = value.PrimitiveType;
        switch (primitiveType)
        {
            case 21:
                context.crie().le5fR3Nd352n8L60Ef6kjeglCCXfu((CssTextValue)(object)value, context);
                break;

            case 22:
                context.crie().Gc1SHDYbcx6o0ouZdU879x((ImageData3)(object)value, context);
                break;

            case 27:
                context.crie().mjFwbejF1FJHkhzuWAWc7o5((FontNode2)(object)value, context);
                break;

            default:
                context.crie().zY3Gllxr11lK7CQpYLp3hqfuAy3i(value.CSSText, context);
                break;
        }
    }

    private void Write(ValueList values, WriteContext context)
    {
        // Each item is bracketed by hooks given the list and index, then goes back through
        // Write(CssValue), so nested lists recurse.
        for (int i = 0; i < values.Length; i++)
        {
            context.crie().uEXSeEH283ylwq1GTU(values, i, context);
            Write(values[i], context);
            context.crie().ImnPBhNa8m3OhBlSZby5n5rEip3mU(values, i, context);
        }
    }

    /// <summary>
    /// Holds the names read from one ArgumentListBase. A new one is made for each name in the inner
    /// loop.
    /// </summary>
    private sealed class ClassNameFilter
    {
        public List<string> Names;

        internal bool Matches(string name)
        {
            return Names.Contains(name);
        }
    }
}
