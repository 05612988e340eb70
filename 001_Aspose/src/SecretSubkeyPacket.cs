/// <summary>
/// Represents a secret subkey packet. Every constructor hands BlockKey.SecretSubkey to the base,
/// whether the packet is read from a BlockSource or built from an owner, cipher, algorithm, IV and
/// secret data.
/// </summary>
internal sealed class SecretSubkeyPacket : SecretKeyPacketBase {
	
	/// <summary>
	/// Reading without a flag is the same as passing false.
	/// </summary>
	internal SecretSubkeyPacket(BlockSource source) : this(source, false) {
	}
	
	internal SecretSubkeyPacket(BlockSource source, bool flag) : base(BlockKey.SecretSubkey, source, flag) {
	}
	
	public SecretSubkeyPacket(OwnerHandle owner, CipherAlgorithm2 cipher, PacketAlgorithm algorithm, byte[] iv, byte[] secretData) : base(BlockKey.SecretSubkey, owner, cipher, algorithm, iv, secretData) {
	}
	
	/// <summary>
	/// Chains with AeadMode.None, so this overload never sets an AEAD mode.
	/// </summary>
	public SecretSubkeyPacket(OwnerHandle owner, CipherAlgorithm2 cipher, int usage, PacketAlgorithm algorithm, byte[] iv, byte[] secretData) : this(owner, cipher, AeadMode.None, usage, algorithm, iv, secretData) {
	}
	
	public SecretSubkeyPacket(OwnerHandle owner, CipherAlgorithm2 cipher, AeadMode aeadMode, int usage, PacketAlgorithm algorithm, byte[] iv, byte[] secretData) : base(BlockKey.SecretSubkey, owner, cipher, aeadMode, usage, algorithm, iv, secretData) {
	}
	
	public override void WriteTo(EncodingWriter writer) {
		// Adds nothing to the base serialization.
		base.WriteTo(writer);
	}
}
