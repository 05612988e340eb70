/*
 * Holds a key ring as an ordered list of secret key packets plus a list of public subkeys, read
 * from a packet stream or built from existing lists. Parsing requires the first packet to be a
 * secret key or secret subkey, collects its trust, signatures and user data, then reads any
 * following run of secret or public subkeys. Lookups by id or fingerprint search the secret keys
 * first and then the public subkeys, and Encode writes them in that same order. The static editing
 * methods never change a ring; they copy its key list and return a new ring.
 */
using System;
using System.Collections.Generic;
using System.IO;

internal sealed class SecretKeyRing : SignaturePacketReader
{
	internal SecretKeyRing(IList<ValueSource> keys) : this(keys, new List<RangeSpec>())
	{
	}

	private SecretKeyRing(IList<ValueSource> keys, IList<RangeSpec> publicSubkeys)
	{
		this.keys = keys;
		this.publicSubkeys = publicSubkeys;
	}

	public SecretKeyRing(byte[] encoding) : this(new MemoryStream(encoding, false))
	{
	}

	public SecretKeyRing(Stream input)
	{
		this.keys = new List<ValueSource>();
		this.publicSubkeys = new List<RangeSpec>();
		BlockSource source = BlockSource.bxqt(input);
		BlockKey tag = source.bxra();
		switch (tag)
		{
		case BlockKey.SecretKey:
		case BlockKey.SecretSubkey:
		{
			SecretKeyPacketBase secretKey = (SecretKeyPacketBase)source.bxqz();
			// Packets of type Experimental2 after a key are read and discarded before its trust
			// packet.
			while (source.bxqy() == BlockKey.Experimental2)
			{
				source.bxqz();
			}
			KeyTrustPacket trust = SignaturePacketReader.ReadTrust(source);
			IList<SignedBlob> signatures = SignaturePacketReader.ReadSignatures(source);
			IList<UserAttribute> userIds;
			IList<KeyTrustPacket> userTrusts;
			IList<IList<SignedBlob>> userSignatures;
			SignaturePacketReader.ReadAllSignatures(source, out userIds, out userTrusts, out userSignatures);
			this.keys.Add(new ValueSource(secretKey, new RangeSpec(secretKey.GetAlgorithm(), trust, signatures, userIds, userTrusts, userSignatures)));
			// Subkeys are read until a packet of neither subkey type appears; secret ones join
			// keys with their trust and signatures, and public ones go to publicSubkeys.
			while (source.bxqy() == BlockKey.SecretSubkey || source.bxqy() == BlockKey.PublicSubkey)
			{
				if (source.bxqy() == BlockKey.SecretSubkey)
				{
					SecretSubkeyPacket secretSubkey = (SecretSubkeyPacket)source.bxqz();
					while (source.bxqy() == BlockKey.Experimental2)
					{
						source.bxqz();
					}
					KeyTrustPacket subkeyTrust = SignaturePacketReader.ReadTrust(source);
					IList<SignedBlob> subkeySignatures = SignaturePacketReader.ReadSignatures(source);
					this.keys.Add(new ValueSource(secretSubkey, new RangeSpec(secretSubkey.GetAlgorithm(), subkeyTrust, subkeySignatures)));
				}
				else
				{
					PublicSubkeyPacket publicSubkey = (PublicSubkeyPacket)source.bxqz();
					KeyTrustPacket publicTrust = SignaturePacketReader.ReadTrust(source);
					IList<SignedBlob> publicSignatures = SignaturePacketReader.ReadSignatures(source);
					this.publicSubkeys.Add(new RangeSpec(publicSubkey, publicTrust, publicSignatures));
				}
			}
			return;
		}
		}
		// Any other first packet is rejected with its tag number in the message.
		throw new IOException(StringTable.xjd(-301789226) + ((int)tag).ToString(StringTable.xjd(-301261523)));
	}

	public RangeSpec GetPrimaryKey()
	{
		// The first entry of keys is the primary key: the one parsing reads first, or the one
		// AddOrReplaceKey inserts at the front.
		return this.keys[0].wlj();
	}

	public RangeSpec GetKeyById(long keyId)
	{
		ValueSource key = this.FindKeyPacket(keyId);
		if (key != null)
		{
			return key.wlj();
		}
		foreach (RangeSpec publicSubkey in this.publicSubkeys)
		{
			if (keyId == publicSubkey.apqy())
			{
				return publicSubkey;
			}
		}
		return null;
	}

	public RangeSpec GetKeyByFingerprint(byte[] fingerprint)
	{
		ValueSource key = this.FindKeyPacketByFingerprint(fingerprint);
		if (key != null)
		{
			return key.wlj();
		}
		foreach (RangeSpec publicSubkey in this.publicSubkeys)
		{
			if (publicSubkey.apqt(fingerprint))
			{
				return publicSubkey;
			}
		}
		return null;
	}

	public ValueSource GetPrimaryKeyPacket()
	{
		return this.keys[0];
	}

	public ValueSource FindKeyPacket(long keyId)
	{
		foreach (ValueSource key in this.keys)
		{
			if (keyId == key.wlf())
			{
				return key;
			}
		}
		return null;
	}

	public ValueSource FindKeyPacketByFingerprint(byte[] fingerprint)
	{
		foreach (ValueSource key in this.keys)
		{
			if (key.wlj().apqt(fingerprint))
			{
				return key;
			}
		}
		return null;
	}

	public byte[] GetEncoded()
	{
		MemoryStream memoryStream = new MemoryStream();
		this.Encode(memoryStream);
		return memoryStream.ToArray();
	}

	public void Encode(Stream output)
	{
		if (output == null)
		{
			throw new ArgumentNullException(StringTable.xjd(-301789418));
		}
		foreach (ValueSource key in this.keys)
		{
			key.wlb(output);
		}
		foreach (RangeSpec publicSubkey in this.publicSubkeys)
		{
			publicSubkey.apqt(output);
		}
	}

	public static SecretKeyRing ReplaceKeyData(SecretKeyRing ring, KeyResolver resolver)
	{
		// Each key is paired with the public key the resolver returns for its id; the new ring has
		// no public subkeys.
		List<ValueSource> list = new List<ValueSource>(ring.keys.Count);
		foreach (ValueSource key in ring.keys)
		{
			RangeSpec publicKey = resolver.afsi(key.wlf());
			list.Add(ValueSource.wlb(key, publicKey));
		}
		return new SecretKeyRing(list);
	}

	public static SecretKeyRing ChangePassphrase(SecretKeyRing ring, char[] oldPassphrase, char[] newPassphrase, CipherAlgorithm2 algorithm, RandomSource3 random)
	{
		List<ValueSource> list = new List<ValueSource>(ring.keys.Count);
		foreach (ValueSource key in ring.keys)
		{
			// Keys with wld() true are kept as they are; only the rest are rebuilt with the new
			// passphrase.
			if (key.wld())
			{
				list.Add(key);
			}
			else
			{
				list.Add(ValueSource.wlb(key, oldPassphrase, newPassphrase, algorithm, random));
			}
		}
		return new SecretKeyRing(list, ring.publicSubkeys);
	}

	public static SecretKeyRing AddOrReplaceKey(SecretKeyRing ring, ValueSource newKey)
	{
		List<ValueSource> list = new List<ValueSource>(ring.keys);
		bool replaced = false;
		bool hasMasterKey = false;
		for (int i = 0; i != list.Count; i++)
		{
			ValueSource key = list[i];
			// A key with the same wlf() id is replaced in place, keeping its position.
			if (key.wlf() == newKey.wlf())
			{
				replaced = true;
				list[i] = newKey;
			}
			if (key.wlc())
			{
				hasMasterKey = true;
			}
		}
		// A new key with wlc() true goes to the front, but only when no existing key has wlc()
		// true; otherwise an ArgumentException is thrown. Other new keys are appended.
		if (!replaced)
		{
			if (newKey.wlc())
			{
				if (hasMasterKey)
				{
					throw new ArgumentException(StringTable.xjd(-301790252));
				}
				list.Insert(0, newKey);
			}
			else
			{
				list.Add(newKey);
			}
		}
		return new SecretKeyRing(list, ring.publicSubkeys);
	}

	public static SecretKeyRing RemoveKey(SecretKeyRing ring, ValueSource keyToRemove)
	{
		List<ValueSource> list = new List<ValueSource>(ring.keys);
		bool found = false;
		for (int i = 0; i < list.Count; i++)
		{
			if (list[i].wlf() == keyToRemove.wlf())
			{
				found = true;
				list.RemoveAt(i);
			}
		}
		// Returns null rather than an unchanged ring when no key matched.
		if (!found)
		{
			return null;
		}
		return new SecretKeyRing(list, ring.publicSubkeys);
	}

	private readonly IList<ValueSource> keys;

	private readonly IList<RangeSpec> publicSubkeys;
}
