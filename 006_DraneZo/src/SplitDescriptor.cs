/// <summary>
/// Expands one non-inherited value into two dependent keys. BuildParameterMap splits the value into
/// tokens, gives the first token to the first key, and gives the second token, or the first again,
/// to the second key.
/// </summary>
internal sealed class SplitDescriptor : DependencyResolver {
    [System.Runtime.CompilerServices.SpecialName]
    public override string GetKeyName() {
        return StringDecoder2.GetString(1580380014);
    }
    [System.Runtime.CompilerServices.SpecialName]
    public override ValueKind2 GetValueType() {
        return ValueKind2.Split;
    }
    [System.Runtime.CompilerServices.SpecialName]
    public override bool IsInherited() {
        return false;
    }
    public override System.Collections.Generic.List<string> GetDependencyKeys() {
        return new System.Collections.Generic.List<string>(){StringDecoder2.GetString(1580380031), StringDecoder2.GetString(1580379318)};
    }
    protected override System.Collections.Generic.Dictionary<string, System.Collections.Generic.IList<IMeasurement>> BuildParameterMap(StyleEngine engine, IMeasurement value) {
        System.Collections.Generic.List<IMeasurement> first = new System.Collections.Generic.List<IMeasurement>();
        System.Collections.Generic.List<IMeasurement> second = new System.Collections.Generic.List<IMeasurement>();
        IMeasurement[] parts = System.Linq.Enumerable.ToArray(TokenSplitter.Split(value));
        // Zero tokens, or more than two, raise the exception from PropertyHandlerBase.CreateIdent,
        // built from the value's label.
        if (parts.Length == 0 || parts.Length > 2) {
            throw PropertyHandlerBase.CreateIdent(value.GetLabel());
        }
        first.Add(parts[0]);
        // Example: two tokens x and y give x to the first key and y to the second; a single token
        // x goes to both keys.
        if (parts.Length == 2) {
            second.Add(parts[1]);
        } else if (parts.Length == 1) {
            second.Add(parts[0]);
        }
        // The map uses the same two key strings as GetDependencyKeys, in the same order.
        return new System.Collections.Generic.Dictionary<string, System.Collections.Generic.IList<IMeasurement>>(){{ StringDecoder2.GetString(1580380031), first }, { StringDecoder2.GetString(1580379318), second }};
    }
}
