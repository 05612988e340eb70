/// <summary>Represents a Recipient Info.</summary>
internal sealed class EncryptedContentNode : AsnElement
{

    internal readonly int version;

    internal readonly AsnElement recipientId;

    internal readonly TaggedOperand keyAlgorithm;

    internal readonly AsnElement originator;

    internal readonly TaggedOperand publicKey;

    internal readonly byte[] contentKey;

    internal AsnElement attributes;

    internal EncryptedContentNode(AsnElement value) : base(value) {
        // version keeps only the first byte of the element's encoded content.
        version = this[StringDecoder2.GetString(1581108129)].EncodeContent()[0];
        recipientId = this[StringDecoder2.GetString(1581108152)];
        keyAlgorithm = new TaggedOperand(this[StringDecoder2.GetString(1581075949)]);

        AsnElement obj = this[StringDecoder2.GetString(1581075940)];
        // A non-zero base tag type selects the form without an originator. The element becomes the
        // key operand, the content key is decrypted with a cipher chosen by that operand's raw
        // name, and the early return leaves originator null. Otherwise the same lookup keys take
        // different roles and the content key is stored still encoded.
        if (obj.GetBaseTagType() != 0)
      {
          publicKey = new TaggedOperand(obj);
           attributes = this[StringDecoder2.GetString(1581075967)];

         ICipher rsapr = FontReaderFactory.CreateReader(publicKey.GetRawName());
         contentKey = rsapr.Decrypt(this[StringDecoder2.GetString(1581075958)].EncodeContent());
         return;
       }

        originator = obj;
        publicKey = new TaggedOperand(this[StringDecoder2.GetString(1581075958)]);
        contentKey =  this[StringDecoder2.GetString(1581075967)].EncodeContent();
        attributes = this[StringDecoder2.GetString(1581075849)];
    }

    internal EncryptedContentNode(AsnElement id, TaggedOperand info, TaggedOperand key, byte[] encKeyData, bool isAlg) {
        // Builds a SEQUENCE (tag 48) whose children are appended in a fixed order: version 1, id,
        // info, an optional [0] element when isAlg, key, the encrypted key and an empty [1]
        // attributes element. Only originator and attributes are assigned here.
        SetTagByte(48);
        
        // version
        AddChild(new AsnElement(Asn1Tag.Integer, new byte[] { (byte)1 }));
        
        // rid
        AddChild(id);

        AddChild(info);
        if (isAlg)
        {
            originator = new AsnElement((byte)0xa0);
            AddChild(originator);
        }


        AddChild(key);

        ICipher rsapr = FontReaderFactory.CreateReader(key.GetRawName());
        AddChild(rsapr.Encrypt(encKeyData));

        attributes = new AsnElement((byte)0xa1);
        AddChild(attributes);
    }

    /// <summary>
    /// Appends a SEQUENCE of the object identifier and a SET holding attrs to attributes, and
    /// returns that sequence. attributes must be non-null when this is called.
    /// </summary>
    internal AsnElement AddRecipientInfo(Attribute2 attrs, string objectId) {
        // create attribs seq
        AsnElement seq = DerHelpers.EmptySequence();
        seq.AddChild(new AsnElement(Asn1Tag.ObjectIdentifier, AsnEncoding.EncodeObjectIdentifier(objectId)));

        AsnElement asq = DerHelpers.EmptySet();
        asq.AddChild(attrs);
        seq.AddChild(asq);

        attributes.AddChild(seq);
        return seq;
    }
}
