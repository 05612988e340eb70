/*
 * Performs an elliptic-curve authenticated key agreement between two parties, each holding a
 * static and an ephemeral key pair, and derives a shared key plus optional confirmation tags.
 * Initialize must run first: it takes this side's keys, optional user ID and role, and fixes the
 * curve domain. EncryptPayload and ProcessExchange then take the other side's public keys and ID.
 * They hash each side's ID with the curve data, combine the four keys into one shared point in
 * ComputeSharedPoint and feed that point to a counter-based key derivation. Every hash goes
 * through the one digest stream passed to the constructor.
 */
using System;
using Org.BouncyCastle.Math;

internal sealed class DhKeyExchange
{
    /// <summary>
    /// Every hash in the exchange is written to and finished on this one stream; its reported
    /// length also sets the key-derivation block size.
    /// </summary>
    private readonly IByteStream digest;

    /// <summary>
    /// This side's identifier, at most 8191 bytes; empty when Initialize got no prefix.
    /// </summary>
    private byte[] userId;

    private EcDomain staticPrivateKey;

    private IPoint staticPublicPoint;

    private IPoint ephemeralPublicPoint;

    private EcDomain2 domain;

    /// <summary>
    /// Bit width used by ReduceCoordinate, taken from the curve field size: a 256-bit field gives
    /// 256 / 2 - 1 = 127.
    /// </summary>
    private int coordinateWidth;

    private EcDomain ephemeralPrivateKey;

    /// <summary>
    /// When true, this side uses the initiator ordering, putting its own hash and ephemeral point
    /// first in every derived value.
    /// </summary>
    private bool initiator;

    public DhKeyExchange()
        : this(new SecureRandom())
    {
    }

    public DhKeyExchange(IByteStream digest)
    {
        this.digest = digest;
    }

    public void Initialize(CipherParameters parameters)
    {
        // A PrefixedBuffer carries the user ID as its prefix around the key set; bare parameters
        // mean an empty ID.
        PrefixedBuffer prefixedBuffer = parameters as PrefixedBuffer;
        EndpointPair endpointPair;
        if (prefixedBuffer != null)
        {
            endpointPair = (EndpointPair)prefixedBuffer.GetInner();
            userId = CheckUserId(prefixedBuffer.GetPrefix());
        }
        else
        {
            endpointPair = (EndpointPair)parameters;
            userId = new byte[0];
        }
        initiator = endpointPair.GetIncludeEnds();
        // The start endpoint supplies the static private key and the domain, the end endpoint the
        // ephemeral one; the bounds supply the matching public points.
        staticPrivateKey = endpointPair.GetStartEndpoint();
        ephemeralPrivateKey = endpointPair.GetEndEndpoint();
        domain = staticPrivateKey.GetParameters();
        staticPublicPoint = endpointPair.GetStartBounds();
        ephemeralPublicPoint = endpointPair.GetEndBounds();
        coordinateWidth = domain.GetCurve().GetFieldSize() / 2 - 1;
    }

    /// <summary>
    /// Derives only the shared key, without confirmation tags. Both roles pass the initiator's hash
    /// first, so both sides get the same bytes.
    /// </summary>
    public byte[] EncryptPayload(int keyLength, CipherParameters parameters)
    {
        PrefixedBuffer prefixedBuffer = parameters as PrefixedBuffer;
        KeyPair3 otherKeys;
        byte[] otherUserId;
        if (prefixedBuffer != null)
        {
            otherKeys = (KeyPair3)prefixedBuffer.GetInner();
            otherUserId = CheckUserId(prefixedBuffer.GetPrefix());
        }
        else
        {
            otherKeys = (KeyPair3)parameters;
            otherUserId = new byte[0];
        }
        byte[] ownHash = ComputeUserHash(digest, userId, staticPublicPoint);
        byte[] otherHash = ComputeUserHash(digest, otherUserId, otherKeys.FirstKey().GetPoint());
        IPoint sharedPoint = ComputeSharedPoint(otherKeys);
        byte[] array = (initiator ? DeriveKeystream(sharedPoint, ownHash, otherHash, keyLength) : DeriveKeystream(sharedPoint, otherHash, ownHash, keyLength));
        return array;
    }

    public byte[][] ProcessExchange(int keyLength, byte[] confirmationTag, CipherParameters parameters)
    {
        PrefixedBuffer prefixedBuffer = parameters as PrefixedBuffer;
        KeyPair3 otherKeys;
        byte[] otherUserId;
        if (prefixedBuffer != null)
        {
            otherKeys = (KeyPair3)prefixedBuffer.GetInner();
            otherUserId = CheckUserId(prefixedBuffer.GetPrefix());
        }
        else
        {
            otherKeys = (KeyPair3)parameters;
            otherUserId = new byte[0];
        }
        // The initiator must check the responder's tag, so it has to be supplied; the responder
        // ignores this argument.
        if (initiator && confirmationTag == null)
        {
            throw new ArgumentException(StringTable.Get(-301823121));
        }
        byte[] array = ComputeUserHash(digest, userId, staticPublicPoint);
        byte[] array2 = ComputeUserHash(digest, otherUserId, otherKeys.FirstKey().GetPoint());
        IPoint sharedPoint = ComputeSharedPoint(otherKeys);
        // Initiator path: its own prefix-2 tag must match the received tag or the exchange fails;
        // it then returns the key and the prefix-3 tag for the responder to check.
        if (initiator)
        {
            byte[] array4 = DeriveKeystream(sharedPoint, array, array2, keyLength);
            byte[] array3 = ComputeInnerHash(digest, sharedPoint, array, array2, ephemeralPublicPoint, otherKeys.SecondKey().GetPoint());
            if (!ArrayCopier.AreEqual(ComputeFirstConfirmation(digest, sharedPoint, array3), confirmationTag))
            {
                throw new InvalidOperationException(StringTable.Get(-301823810));
            }
            return new byte[2][] { array4, ComputeSecondConfirmation(digest, sharedPoint, array3) };
        }
        // Responder path: arguments are swapped so the inner hash lists the initiator's hash and
        // ephemeral point first; it returns the key, the prefix-2 tag to send and the prefix-3 tag
        // to expect back.
        byte[] responderKey = DeriveKeystream(sharedPoint, array2, array, keyLength);
        byte[] input = ComputeInnerHash(digest, sharedPoint, array2, array, otherKeys.SecondKey().GetPoint(), ephemeralPublicPoint);
        return new byte[3][] { responderKey, ComputeFirstConfirmation(digest, sharedPoint, input), ComputeSecondConfirmation(digest, sharedPoint, input) };
    }

    /// <summary>
    /// With x1 the reduced x of this side's ephemeral point and x2 that of the other's, t = static
    /// + x1·ephemeral, k1 = h·t mod n and k2 = k1·x2 mod n; the result is k1·otherStatic +
    /// k2·otherEphemeral in affine form.
    /// </summary>
    protected IPoint ComputeSharedPoint(KeyPair3 otherKeys)
    {
        EcDomain2 parameters = staticPrivateKey.GetParameters();
        IPoint staticPoint = PointMath.NormalizeOnCurve(parameters.GetCurve(), otherKeys.FirstKey().GetPoint());
        IPoint ephemeralPoint = PointMath.NormalizeOnCurve(parameters.GetCurve(), otherKeys.SecondKey().GetPoint());
        BigInteger bigInteger = ReduceCoordinate(ephemeralPublicPoint.GetAffineX().ToBigInteger());
        BigInteger bigInteger2 = ReduceCoordinate(ephemeralPoint.GetAffineX().ToBigInteger());
        BigInteger bigInteger3 = staticPrivateKey.GetKeyValue().Add(bigInteger.Multiply(ephemeralPrivateKey.GetKeyValue()));
        BigInteger bigInteger4 = domain.GetH().Multiply(bigInteger3).Mod(domain.GetN());
        BigInteger bigInteger5 = bigInteger4.Multiply(bigInteger2).Mod(domain.GetN());
        return PointMath.TwinMultiply(staticPoint, bigInteger4, ephemeralPoint, bigInteger5).Normalize();
    }

    /// <summary>
    /// Output length is keyBits rounded up to whole bytes (130 bits give 17). Each block hashes the
    /// shared point's x and y, both hashes and a big-endian counter starting at 1; with a 32-byte
    /// digest and 384 bits, block 1 gives 32 bytes and block 2 the remaining 16.
    /// </summary>
    protected byte[] DeriveKeystream(IPoint sharedPoint, byte[] firstHash, byte[] secondHash, int keyBits)
    {
        int num2;
        CounterModeCipher memoable;
        int num3 = digest.Position();
        // This buffer also holds the 4-byte counter, so it needs at least four bytes even for a
        // shorter digest.
        byte[] array = new byte[Math.Max(4, num3)];
        byte[] array2 = new byte[(keyBits + 7) / 8];
        num2 = 0;
        memoable = digest as CounterModeCipher;
        CounterModeCipher savedState = null;
        // When the digest can snapshot its state, the common prefix is absorbed once and restored
        // before each block instead of being rewritten.
        if (memoable != null)
        {
            AppendFieldElement(digest, sharedPoint.GetAffineX());
            AppendFieldElement(digest, sharedPoint.GetAffineY());
            digest.WriteBytes(firstHash, 0, firstHash.Length);
            digest.WriteBytes(secondHash, 0, secondHash.Length);
            savedState = memoable.CopyState();
        }
        uint num = 0u;
        while (num2 < array2.Length)
        {
            if (memoable != null)
            {
                memoable.RestoreState(savedState);
            }
            else
            {
                AppendFieldElement(digest, sharedPoint.GetAffineX());
                AppendFieldElement(digest, sharedPoint.GetAffineY());
                digest.WriteBytes(firstHash, 0, firstHash.Length);
                digest.WriteBytes(secondHash, 0, secondHash.Length);
            }
            ByteConverter2.UInt32ToBigEndian(++num, array, 0);
            digest.WriteBytes(array, 0, 4);
            digest.ReadBytes(array, 0);
            int num4 = Math.Min(num3, array2.Length - num2);
            Array.Copy(array, 0, array2, num2, num4);
            num2 += num4;
        }
        return array2;
    }

    /// <summary>
    /// Keeps the low coordinateWidth bits and sets bit coordinateWidth, so with width 127 any x
    /// maps into [2^127, 2^128).
    /// </summary>
    private BigInteger ReduceCoordinate(BigInteger value)
    {
        return value.And(BigInteger.One.ShiftLeft(coordinateWidth).Subtract(BigInteger.One)).SetBit(coordinateWidth);
    }

    /// <summary>
    /// Prefix byte 2 separates this tag from the prefix-3 tag built from the same point and inner
    /// hash.
    /// </summary>
    private byte[] ComputeFirstConfirmation(IByteStream target, IPoint point, byte[] innerHash)
    {
        target.WriteByte(2);
        AppendFieldElement(target, point.GetAffineY());
        target.WriteBytes(innerHash, 0, innerHash.Length);
        return BinaryHelper.Finish(target);
    }

    /// <summary>
    /// Argument order changes the hash; callers pass the initiator's values first in both roles.
    /// </summary>
    private byte[] ComputeInnerHash(IByteStream target, IPoint point, byte[] firstHash, byte[] secondHash, IPoint firstPoint, IPoint secondPoint)
    {
        AppendFieldElement(target, point.GetAffineX());
        target.WriteBytes(firstHash, 0, firstHash.Length);
        target.WriteBytes(secondHash, 0, secondHash.Length);
        AppendFieldElement(target, firstPoint.GetAffineX());
        AppendFieldElement(target, firstPoint.GetAffineY());
        AppendFieldElement(target, secondPoint.GetAffineX());
        AppendFieldElement(target, secondPoint.GetAffineY());
        return BinaryHelper.Finish(target);
    }

    private byte[] ComputeSecondConfirmation(IByteStream target, IPoint point, byte[] innerHash)
    {
        target.WriteByte(3);
        AppendFieldElement(target, point.GetAffineY());
        target.WriteBytes(innerHash, 0, innerHash.Length);
        return BinaryHelper.Finish(target);
    }

    /// <summary>
    /// Binds the ID to the curve and key by hashing the ID with its bit length, coefficients a and
    /// b, the generator and the given public point.
    /// </summary>
    private byte[] ComputeUserHash(IByteStream target, byte[] id, IPoint point)
    {
        AppendUserId(target, id);
        AppendFieldElement(target, domain.GetCurve().GetA());
        AppendFieldElement(target, domain.GetCurve().GetB());
        AppendFieldElement(target, domain.GetG().GetAffineX());
        AppendFieldElement(target, domain.GetG().GetAffineY());
        AppendFieldElement(target, point.GetAffineX());
        AppendFieldElement(target, point.GetAffineY());
        return BinaryHelper.Finish(target);
    }

    /// <summary>
    /// The length is written as a 16-bit big-endian bit count: a 3-byte ID writes 0x00 then 0x18.
    /// </summary>
    private static void AppendUserId(IByteStream target, byte[] id)
    {
        uint num = (uint)(id.Length * 8);
        target.WriteByte((byte)(num >> 8));
        target.WriteByte((byte)num);
        target.WriteBytes(id, 0, id.Length);
    }

    private static void AppendFieldElement(IByteStream target, FieldElement2 element)
    {
        byte[] array = element.GetEncoded();
        target.WriteBytes(array, 0, array.Length);
    }

    /// <summary>
    /// 8192 bytes would be 65536 bits, which no longer fits the 16-bit length AppendUserId writes;
    /// 8191 bytes (65528 bits) still does.
    /// </summary>
    private static byte[] CheckUserId(byte[] id)
    {
        if (id.Length >= 8192)
        {
            throw new ArgumentException(StringTable.Get(-301823842));
        }
        return id;
    }
}
