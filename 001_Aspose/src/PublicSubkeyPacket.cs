/*
 * A key packet type whose constructors all pass the PublicSubkey tag to the base class. They
 * either wrap an existing key source, optionally with an 8-byte key id, or build from a version,
 * key, creation time and hash. The obsolete overload fills in OwnerHandle.DefaultVersion. Accept
 * only delegates to the base class.
 */
using System;

internal sealed class PublicSubkeyPacket : OwnerHandle
{
	internal PublicSubkeyPacket(BlockSource kemPub)
		: this(kemPub, false)
	{
	}

	internal PublicSubkeyPacket(BlockSource kemPub, bool use8ByteKeyId)
		: base(BlockKey.PublicSubkey, kemPub, use8ByteKeyId)
	{
	}

	[Obsolete("Use constructor with additional 'version' parameter instead")]
	public PublicSubkeyPacket(BinaryKindTag pubKey, DateTime creationTime, IDerEncodable hash)
		: this(OwnerHandle.DefaultVersion, pubKey, creationTime, hash)
	{
	}

	public PublicSubkeyPacket(byte version, BinaryKindTag pubKey, DateTime creationTime, IDerEncodable hash)
		: base(BlockKey.PublicSubkey, version, pubKey, creationTime, hash)
	{
	}

	public override void Accept(EncodingWriter outStr)
	{
		base.Accept(outStr);
	}
}
