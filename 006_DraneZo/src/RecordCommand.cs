/*
 * Takes a name and a key from the context, then either swaps the key for a name literal or removes
 * it from the named table.
 */
using System;

[Serializable]
internal sealed class RecordCommand : PluginRegistry {
    public override string GetKindName() {
        return StringDecoder2.GetString(1581234021);
    }

    public override bool Process(ExecutionContext a) {
        StringLiteral b = a.PeekIxt();
        IsKnownName(b.GetText());
        string c = null;
        bool d = a.IsTopOfType(typeof(StringLiteral));
        if (d) {
            c = a.PeekIxt().GetText();
        } else {
            bool e = a.IsTopOfType(typeof(TextSegment2));
            if (e) {
                c = a.PeekAbei().ToText();
            } else {
                // Keys that are neither a StringLiteral nor a TextSegment2 raise an error but
                // still return true.
                ProtocolMessage.SendError(a, new NameOnlyHandler());
                return true;
            }
        }
        // For the default name the top value is replaced by a NameLiteral of the key, and false is
        // returned instead of true.
        bool f = b.GetText().Equals(PluginRegistry.DefaultName);
        if (f) {
            a.GetValueStackView().Pop();
            ((ObjectArrayList)a.GetValueStackView()).Append(new NameLiteral(new StringLiteral(c)));
            return false;
        } else {
            ConfigTable g = FindTable(a, b.GetText(), true);
            bool h = g == null;
            if (h) {
                ProtocolMessage.SendError(a, new TypeTokenTwo());
                return true;
            } else {
                g.Remove(new StringLiteral(c));
                return true;
            }
        }
    }
}
