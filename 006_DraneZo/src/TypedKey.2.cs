/// <summary>
/// KeyInfo converts the string to a KeyName and parses a descriptor from it. IsSpecial is set for
/// the Symbol and Reserved keys, and Fallback is KeyBase.Default only for the Inherited key; for
/// any other key it stays null.
/// </summary>
internal abstract class TypedKey : KeyBase
{
	internal sealed class KeyInfo
	{
		public readonly KeyName Name;

		public readonly KeyDescriptor Descriptor;

		public readonly bool IsSpecial;

		public readonly KeyBase Fallback;

		public KeyInfo(string s)
		{
			KeyName name = (KeyName)s;
			Name = name;
			Descriptor = KeyDescriptor.Parse(s);
			IsSpecial = name == KnownKeys.Symbol || name == KnownKeys.Reserved;
			if (name == KnownKeys.Inherited)
			{
				Fallback = KeyBase.Default;
			}
		}
	}
}
