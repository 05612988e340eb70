/// <summary>
/// Reads packets from a BlockSource in a fixed pattern. Each user id or user attribute packet is
/// followed by an optional trust packet, then by any number of signature packets, each with its own
/// optional trust packet. NextTag is checked before every ReadPacket, so reading stops at the first
/// tag that does not fit the pattern.
/// </summary>
internal abstract class SignaturePacketReader : ICustomElement {
    internal SignaturePacketReader() {
    }
    /// <summary>
    /// Returns null without calling ReadPacket when the next tag is not Trust.
    /// </summary>
    internal static KeyTrustPacket ReadTrust(BlockSource source) {
        if (source.NextTag() != BlockKey.Trust) {
            return null;
        }
        return (KeyTrustPacket)(object)source.ReadPacket();
    }
    /// <summary>
    /// Returns an empty list when no signature follows. A ComputeException raised anywhere in the
    /// loop is rethrown as an IOException, with its message appended and the original kept as the
    /// inner exception.
    /// </summary>
    internal static System.Collections.Generic.IList<SignedBlob> ReadSignatures(BlockSource source) {
        try {
            System.Collections.Generic.List<SignedBlob> signatures = new System.Collections.Generic.List<SignedBlob>();
            while (source.NextTag() == BlockKey.Signature) {
                SignaturePacket signature = (SignaturePacket)(object)source.ReadPacket();
                KeyTrustPacket trust = ReadTrust(source);
                signatures.Add(new SignedBlob(signature, trust));
            }
            return signatures;
        } catch (ComputeException ex) {
            throw new System.IO.IOException(StringTable.GetString(-301779243) + ex.Message, (System.Exception)ex);
        }
    }
    /// <summary>
    /// The three outputs run in parallel: index i holds the i-th user, that user's trust packet,
    /// and that user's signature list. The trust packet may be null and the list may be empty. A
    /// packet that is not a UserIdPacket is cast to UserAttributePacket, and its subpackets are
    /// wrapped in a StyleSetCollection to serve as the user entry.
    /// </summary>
    internal static void ReadAllSignatures(BlockSource source, out System.Collections.Generic.IList<UserAttribute> users, out System.Collections.Generic.IList<KeyTrustPacket> trusts, out System.Collections.Generic.IList<System.Collections.Generic.IList<SignedBlob>> signatures) {
        users = new System.Collections.Generic.List<UserAttribute>();
        trusts = new System.Collections.Generic.List<KeyTrustPacket>();
        signatures = new System.Collections.Generic.List<System.Collections.Generic.IList<SignedBlob>>();
        while (IsUserPacket(source.NextTag())) {
            ContextBase2 packet = source.ReadPacket();
            UserIdPacket userId = (object)packet as UserIdPacket;
            if (userId != null) {
                users.Add((UserAttribute)userId);
            } else {
                UserAttributePacket attributePacket = (UserAttributePacket)(object)packet;
                users.Add((UserAttribute)new StyleSetCollection(attributePacket.GetSubpackets()));
            }
            trusts.Add(ReadTrust(source));
            signatures.Add(ReadSignatures(source));
        }
    }
    private static bool IsUserPacket(BlockKey tag) {
        if (tag == BlockKey.UserId || tag == BlockKey.UserAttribute) {
            return true;
        }
        return false;
    }
}
