/// <summary>
/// Turns one of several key object types into an EncryptedKeyInfo, choosing by the runtime type of
/// the argument. Each branch pairs an identifier wrapped in a FunctionWrapper with encoded key
/// content and the optional chain. Some branches also pass a fourth argument. Any other type raises
/// ArgumentException.
/// </summary>
internal static class SourceFactory
{
    /// <summary>
    /// Same as the two-argument form with a null chain, which is passed straight into the result.
    /// </summary>
    public static EncryptedKeyInfo Create(FlagOperand c)
    {
        return Create(c, null);
    }

    public static EncryptedKeyInfo Create(FlagOperand c, Chain e)
    {
        // The type tests run in order and the first match returns, so an object that is an
        // instance of several of these types takes the earliest branch.
        if (c is CipherEntry)
        {
            CipherEntry kjgVar = (CipherEntry)c;
            // The entry and chain branches use the fixed identifier ChartRecordKeys.ChartKey084
            // and build both the content and the fourth argument with HashBuilder. It is seeded
            // with 1 here and with the block count in the chain branch.
            return new EncryptedKeyInfo(new FunctionWrapper(ChartRecordKeys.ChartKey084), new BigIntegerValue(HashBuilder.aujl().aujl(1).aujl((IPayloadHolder)kjgVar).aujm()), e, HashBuilder.aujl().aujl(1).aujl((IPayloadHolder)kjgVar.bylv())
                .aujm());
        }

        if (c is CipherChain)
        {
            CipherChain ffiVar = (CipherChain)c;
            int num = ffiVar.GetBlockCount();
            return new EncryptedKeyInfo(new FunctionWrapper(ChartRecordKeys.ChartKey084), new BigIntegerValue(HashBuilder.aujl().aujl(num).aujl((IPayloadHolder)ffiVar).aujm()), e, HashBuilder.aujl()
                .aujl(num)
                .aujl((IPayloadHolder)ffiVar.GetKeyInfo().boox())
                .aujm());
        }

        if (c is EncryptionKeySet)
        {
            EncryptionKeySet djjVar = (EncryptionKeySet)c;
            // From here on the identifier comes from EnumMappings.acky applied to a value the
            // object exposes, and most branches wrap a byte array as a BigIntegerValue.
            return new EncryptedKeyInfo(new FunctionWrapper(EnumMappings.acky(djjVar.GetOptions())), new BigIntegerValue(djjVar.GetAllKeys()), e);
        }

        if (c is KeyBlob2)
        {
            KeyBlob2 hcVar = (KeyBlob2)c;
            hcVar.GetPayloadClone();
            FunctionWrapper let = new FunctionWrapper(EnumMappings.acky(hcVar.GetSettings()));
            BinaryWrapper dysVar = new BinaryWrapper(hcVar.ComputeDigest());
            // A leading 0 and five parts read from the blob go in first, with the digest computed
            // above placed last.
            WritableContent things = new KeyMaterial4(0, hcVar.GetSalt(), hcVar.GetNonce(), hcVar.GetWrappedKey(), hcVar.GetCiphertext(), hcVar.GetMacTag(), dysVar);
            return new EncryptedKeyInfo(let, things, e);
        }

        if (c is PayloadMessage)
        {
            PayloadMessage bcbVar = (PayloadMessage)c;
            byte[] c2 = bcbVar.ClonePayload();
            return new EncryptedKeyInfo(new FunctionWrapper(EnumMappings.acky(bcbVar.GetOwner())), new BigIntegerValue(c2), e);
        }

        if (c is fhf)
        {
            fhf fhfVar = (fhf)c;
            byte[] c3 = fhfVar.awwl();
            return new EncryptedKeyInfo(new FunctionWrapper(EnumMappings.acky(fhfVar.bglg())), new BigIntegerValue(c3), e);
        }

        if (c is ahq)
        {
            ahq ahqVar = (ahq)c;
            byte[] array = ahqVar.thr();
            return new EncryptedKeyInfo(new FunctionWrapper(EnumMappings.acky(ahqVar.blvr())), new BigIntegerValue(array), e);
        }

        if (c is PackedDataBlock)
        {
            PackedDataBlock kmsVar = (PackedDataBlock)c;
            // A four-slot vector holds Asn1Integer.axfm followed by three integers from the block.
            // It is passed on as a DerSequence, with bziv() as the fourth argument.
            Asn1Vector cnb = new Asn1Vector(4);
            cnb.aguv((WritableContent)Asn1Integer.axfm);
            cnb.aguv((WritableContent)new BigIntegerValue(kmsVar.bzix()));
            cnb.aguv((WritableContent)new BigIntegerValue(kmsVar.bziy()));
            cnb.aguv((WritableContent)new BigIntegerValue(kmsVar.bziz()));
            return new EncryptedKeyInfo(new FunctionWrapper(EnumMappings.acky(kmsVar.GetItem())), new DerSequence(cnb), e, kmsVar.bziv());
        }

        if (c is EncryptionSegments)
        {
            EncryptionSegments cbbVar = (EncryptionSegments)c;
            FunctionWrapper let2 = new FunctionWrapper(EnumMappings.acky(cbbVar.GetOwner()));
            KeyIvPair ipmVar = cbbVar.ToKeyInfo();
            // This branch also passes the combined bytes of the derived KeyIvPair as the fourth
            // argument.
            return new EncryptedKeyInfo(let2, new BigIntegerValue(cbbVar.ConcatenateParts()), e, ipmVar.GetCombinedBytes());
        }

        if (c is TriplePayload)
        {
            TriplePayload ksh = (TriplePayload)c;
            byte[] array2 = ksh.GetConcatenatedBlocks();
            return new EncryptedKeyInfo(new FunctionWrapper(EnumMappings.acky(ksh.GetOwner())), new BigIntegerValue(array2), e);
        }

        if (c is fuy)
        {
            fuy fuyVar = (fuy)c;
            FunctionWrapper let3 = new FunctionWrapper(EnumMappings.acky(fuyVar.GetSource()));
            byte[] key = fuyVar.ReadKey();
            return new EncryptedKeyInfo(let3, new BigIntegerValue(key), e);
        }

        if (c is KeyBytesParameter)
        {
            KeyBytesParameter jnk = (KeyBytesParameter)c;
            FunctionWrapper let4 = new FunctionWrapper(EnumMappings.acky(jnk.GetParentContext()));
            byte[] bytes = jnk.ToBytes();
            return new EncryptedKeyInfo(let4, new BigIntegerValue(bytes), e);
        }

        // When no type matches, throws ArgumentException with a message ending in the argument's
        // type name.
        throw new System.ArgumentException(StringTable.xjd(-301828750) + StringHelpers.GetTypeName(c));
    }
}
