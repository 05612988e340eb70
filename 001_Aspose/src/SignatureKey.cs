/*
 * Key made of two byte parts held in a CipherStream2, used to check tree-based signatures.
 * FromBytes accepts only an encoding of exactly aepj() bytes and splits it at aepk(), and ToBytes
 * joins the two parts again. VerifySignature gets a digest plus tree and leaf indexes from the
 * engine, computes a root into a buffer through CipherEngine3.actn, and lets
 * HashTreeBuilder.VerifyPath check it against bawm().
 */
using System;

internal sealed class SignatureKey : SignatureBase
{
    private readonly CipherStream2 keyPair;

    internal SignatureKey(ExtendedFormatTable parameters, CipherStream2 keyPair) : base(false, parameters)
    {
        this.keyPair = keyPair;
    }

    public static SignatureKey FromBytes(ExtendedFormatTable parameters, byte[] encoding)
    {
        if (parameters == null)
            throw new ArgumentNullException(StringTable.xjd(-301845629));
        if (encoding == null)
            throw new ArgumentNullException(StringTable.xjd(-301845512));
        // The length must equal aepj() exactly, so a shorter or longer encoding throws before any
        // copying.
        if (encoding.Length != parameters.bpia().aepj())
            throw new ArgumentException(StringTable.xjd(-301848807), StringTable.xjd(-301845515));
        int size = parameters.bpia().aepk();
        // The first part is read from offset 0 and the second from offset size.
        CipherStream2 pair = new CipherStream2(ArrayCopier.acrq(encoding, 0, size), ArrayCopier.acrq(encoding, size, 2 * size));
        return new SignatureKey(parameters, pair);
    }

    public byte[] ToBytes() => ArrayCopier.acrt(this.keyPair.bawn(), this.keyPair.bawm());

    internal CipherStream2 GetKeyPair() => this.keyPair;

    internal bool VerifySignature(byte[] message, int offset, int length, byte[] signature)
    {
        CipherCore engine = this.axen().bpia().aepl();
        // A signature of the wrong length gives false before any hashing.
        if (engine.workingSize != signature.Length)
            return false;
        engine.arwd(this.GetKeyPair().bawn());
        RawRecord record = engine.arwd(signature, 0, this.GetKeyPair().bawn(), this.GetKeyPair().bawm(), message, offset, length);
        byte[] digest = record.GetData();
        ulong treeIndex = record.GetKey();
        uint leafIndex = record.GetFlags();
        // The address gets the tree and leaf indexes for computing the root, then is reset with
        // seed 2 and refilled with the same indexes for the path check.
        StateBlock address = new StateBlock(3u);
        address.SetFirstWord(0u);
        address.SetLongField(treeIndex);
        address.SetCounter(leafIndex);
        // The root buffer is arvr bytes long and is filled in place by actn.
        byte[] root = new byte[engine.arvr];
        CipherEngine3.actn(engine, signature, digest, address, root, 0);
        address.ResetWithSeed(2u);
        address.SetFirstWord(0u);
        address.SetLongField(treeIndex);
        address.SetCounter(leafIndex);
        HashTreeBuilder tree = new HashTreeBuilder(engine, null, this.GetKeyPair().bawn());
        return tree.VerifyPath(root, signature, this.GetKeyPair().bawn(), treeIndex, leafIndex, this.GetKeyPair().bawm());
    }
}
