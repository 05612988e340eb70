using System;

/// <summary>
/// Exposes TreeNode3 members to scripts. Two inherited names are removed before this class
/// registers its own set.
/// </summary>
internal sealed class ObjectMemberBinder : RegistryComponent {
    private static readonly Type componentType;

    static ObjectMemberBinder() {
        componentType = typeof(TreeNode3);
    }
    public override void RegisterMembers() {
        Remove(StringDecoder2.GetString(1579564188));
        Remove(StringDecoder2.GetString(1579564206));
        Set(StringDecoder2.GetString(1580467970), (AccessFlags)1);
        Set(StringDecoder2.GetString(1579564219), (AccessFlags)1);
        Set(StringDecoder2.GetString(1579564872), (AccessFlags)1);
        Set(StringDecoder2.GetString(1580710985), (AccessFlags)1);
        Set(StringDecoder2.GetString(1580696750), (AccessFlags)3);
        Set(StringDecoder2.GetString(1579564891), (AccessFlags)1);
        Set(StringDecoder2.GetString(1580690723), (AccessFlags)1);
        Set(StringDecoder2.GetString(1579564911), (AccessFlags)1);
        Set(StringDecoder2.GetString(1580891133), (AccessFlags)1);
    }
    public override Type ComponentType() {
        return componentType;
    }
    protected override Operand Create(string name, Operand target, Operand[] args) {
        TreeNode3 node = (TreeNode3)target.GetValue();
        if (name == StringDecoder2.GetString(1579564188)) {
            ElementBase8 found = node.SelectFirst(args[0].ToString());
            if (found == null) {
                // When there is no match the script gets the empty value, not a null operand.
                return GetEmptyValue();
            }
            return ConvertValue(found, found.GetType());
        }
        if (name == StringDecoder2.GetString(1579564206)) {
            ItemCollection24 matches = node.Query(args[0].ToString());
            return ConvertValue(matches, matches.GetType());
        }
        // These names are accepted but always return the empty value.
        if (name == StringDecoder2.GetString(1579564804) || name == StringDecoder2.GetString(1579564923) || name == StringDecoder2.GetString(1579564826)) {
            return GetEmptyValue();
        }
        if (name == StringDecoder2.GetString(1579564833)) {
            return ResolveByName(node.GetName4());
        }
        if (name == StringDecoder2.GetString(1579564854)) {
            return target;
        }
        if (name == StringDecoder2.GetString(1579564999)) {
            node.SetName2(args[0].ToString());
            return GetEmptyValue();
        }
        if (name == StringDecoder2.GetString(1579565012)) {
            return ResolveDouble(node.IndexAmongSiblings());
        }
        if (name == StringDecoder2.GetString(1579565028)) {
            return ConvertValue(node.GetChildren(), node.GetChildren().GetType());
        }
        // GetParent() is dereferenced for its type, so it must not be null here.
        if (name == StringDecoder2.GetString(1579565044)) {
            return ConvertValue(node.GetParent(), node.GetParent().GetType());
        }
        if (name == StringDecoder2.GetString(1579564935)) {
            return ResolveByName(node.GetPath());
        }
        throw new ScriptException(StringDecoder2.GetString(1579561816));
    }
    protected override Type ParentType() {
        return ObjectTypeDefinition.objectType;
    }
}
