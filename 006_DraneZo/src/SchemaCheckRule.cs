/*
 * Defines a codec rule limited to ConfigSection values. When the value on the parser stack is one,
 * each of its keys that the context's attribute set already holds is replaced by the section's
 * entry of the same name, provided both have the same runtime type.
 */
using System;

[Serializable]
sealed class SchemaCheckRule : CodecSet
{
    bool initialized;

    public SchemaCheckRule()
    {
        if (!initialized)
        {
            InitializeTypes();
            initialized = true;
        }
    }


    public override string GetRuleName()
    {
        return StringTable5.Lookup(-844234305);
    }

    void InitializeTypes()
    {
        supportedTypes = new System.Type[] { typeof(ConfigSection) };
    }

    public override bool ThrowUnsupported(EvalStack parser)
    {
        // A value that is not a ConfigSection, or a type mismatch below, reports an
        // UnsupportedError; replacements made before a mismatch are kept, and every path returns
        // true.
        if (!parser.MatchesTypes(typeof(ConfigSection)))
        {
            DocumentItem.ReportError(parser, new UnsupportedError());
            return true;
        }

        NamedKey newData;
        AnnotationSet editingFields;
        ConfigSection container = parser.PeekAsBinding();
        editingFields = parser.GetContext().GetAttributeSet();

        foreach (DocumentItem child in container.GetKeys())
        {
            newData = child as NamedKey;
            if (editingFields.ContainsKey(newData.Name()))
            {
                AttributeBase old = editingFields[newData.Name()];
                AttributeBase @new = (AttributeBase)container.GetEntryByName(newData.Name());
                if (old.GetType() != @new.GetType())
                {
                    DocumentItem.ReportError(parser, new UnsupportedError());
                    return true;
                }
                // Keys absent from the attribute set are skipped, never added.
                editingFields[newData.Name()] = @new;
            }
        }
        return true;
    }
}
