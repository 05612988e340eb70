/// <summary>
/// Reads or builds an ASN.1 node for one recipient's encrypted key. Parsing takes the version from
/// the first content byte of "version", then the method and a tagged "keyLength", and branches on
/// "trailer". If the trailer's ebgh() is nonzero, the trailer becomes the wrapper, attributes come
/// from "encryptedDataInfo", and the key bytes pass through the codec chosen by the wrapper's
/// label. Otherwise the trailer becomes optionalTag and the key is read raw. Building appends
/// version 1, the method, the key length, an optional 160-tagged node, the key node with its codec
/// output, and an empty 161-tagged attributes node that AddAttribute fills.
/// </summary>
internal sealed class RecipientInfo : Asn1Node
{
	internal readonly int version;

	internal readonly Asn1Node identifier;

	internal readonly TaggedNode keyAgreement;

	internal readonly Asn1Node optionalTag;

	internal readonly TaggedNode wrapper;

	internal readonly byte[] encryptedKey;

	internal Asn1Node attributes;

	internal RecipientInfo(Asn1Node all)
		: base(all)
	{
		version = this["version"].ebfw()[0];
		identifier = this["encryptionMethod"];
		keyAgreement = new TaggedNode(this["keyLength"]);
		Asn1Node trailer = this["trailer"];
		if (trailer.ebgh() != 0)
		{
			wrapper = new TaggedNode(trailer);
			attributes = this["encryptedDataInfo"];
			IBinaryCodec codec = ParserFactory.CreateParser(wrapper.GetLabel());
			encryptedKey = codec.__n93c5e44cbdffc0575d1ffed2(this["encryptedEncryptionKey"].ebfw());
			return;
		}
		optionalTag = trailer;
		wrapper = new TaggedNode(this["encryptedEncryptionKey"]);
		encryptedKey = this["encryptedDataInfo"].ebfw();
		attributes = this["dataIdentifier"];
	}

	internal RecipientInfo(Asn1Node encryptionMethod, TaggedNode keyLength, TaggedNode encryptedEncryptionKey, byte[] key, bool isTrailerExists)
	{
		ebgf(48);
		ebhb(new Asn1Node(Asn1Tag.Integer, new byte[] { 1 }));
		ebhb(encryptionMethod);
		ebhb(keyLength);
		if (isTrailerExists)
		{
			optionalTag = new Asn1Node((byte)160);
			ebhb(optionalTag);
		}
		ebhb(encryptedEncryptionKey);
		IBinaryCodec codec = ParserFactory.CreateParser(encryptedEncryptionKey.GetLabel());
		ebhb(codec.Decode(key));
		attributes = new Asn1Node((byte)161);
		ebhb(attributes);
	}

	internal Asn1Node AddAttribute(yav authenticationData, string aes128Selector)
	{
		Asn1Node sequence = DerHelper.EmptySequence();
		sequence.ebhb(new Asn1Node(Asn1Tag.ObjectIdentifier, PdfTextEncoder.fjnx(aes128Selector)));
		Asn1Node set = DerHelper.EmptySet();
		set.ebhb(authenticationData);
		sequence.ebhb(set);
		attributes.ebhb(sequence);
		return sequence;
	}
}
