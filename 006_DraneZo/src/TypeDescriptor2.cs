/// <summary>
/// Config node named by GetDisplayName whose only allowed child is the simple tag type; ParentNode
/// returns a new instance.
/// </summary>
internal sealed class TypeDescriptor2 : ContainerNode2 {
	internal override ConfigNode ParentNode() {
		return new TypeDescriptor2();
	}
	internal static string GetDisplayName() {
		return StringDecoder2.DecodeString(1580921988);
	}
	internal override string GetName() { return GetDisplayName(); }

	internal override string[] GetChildNames() {
		return new[] {SimpleTagType.GetTypeName()};
	}
}
