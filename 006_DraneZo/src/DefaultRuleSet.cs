/*
 * Defines a rule that pops a ConfigTable and overwrites entries already in the current scope with
 * the table's values for the same keys. Non-string keys and keys missing from the scope are
 * skipped, not added.
 */
using System;

[Serializable]
internal sealed class DefaultRuleSet : MediumRuleSet
{
    private bool initialized = false;

    public DefaultRuleSet()
    {
        if (!initialized)
        {
            InitializeTypes();
            initialized = true;
        }
    }

    public DefaultRuleSet(
        System.Runtime.Serialization.SerializationInfo ssi,
        System.Runtime.Serialization.StreamingContext sct)
    {
    }

    public override string GetKindName()
    {
        return StringDecoder2.GetString(1581231673);
    }

    void InitializeTypes()
    {
        allowedTypes = new Type[] { typeof(ConfigTable) };
    }

    public override bool Process(ExecutionContext self)
    {
        // The type is checked before popping, so on a mismatch the operand is not consumed when
        // the error is sent.
        if (!self.IsOperandOfType(typeof(ConfigTable)))
        {
            ProtocolMessage.SendError(self, new NameOnlyHandler());
            return true;
        }

        var table = self.PopTable();
        var entries = self.GetCurrentScope().GetEntries();

        foreach (ProtocolMessage r in table.GetKeys())
        {
            var literal = r as StringLiteral;
            if (literal == null)
            {
                continue;
            }

            if (entries.ContainsKey(literal.GetText()))
            {
                var existing = entries[literal.GetText()];
                // The cast throws InvalidCastException if the table's value for this key is not a
                // ConformanceLevelBase.
                var replacement = (ConformanceLevelBase)table.GetElement(literal.GetText());

                // Types must match exactly, and a mismatch stops the loop, so keys replaced
                // earlier in the loop stay replaced.
                if (existing.GetType() != replacement.GetType())
                {
                    ProtocolMessage.SendError(self, new NameOnlyHandler());
                    return true;
                }

                entries[literal.GetText()] = replacement;
            }
        }

        return true;
    }
}
