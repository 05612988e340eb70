/*
 * Turns an index, with optional extra arguments, into a FactoryProduct by overriding methods of
 * UnsupportedOperationBase. Each override builds a new object on every call and keeps no state.
 * Paired overloads share a product type and differ only in which constructor they reach, so the
 * extra argument types pick the constructor.
 */
using Aspose.Cells.Charts;
using Aspose.Cells.Drawing;

namespace Aspose.Cells;

internal sealed class ObjectFactory : UnsupportedOperationBase
{
	public override FactoryProduct ResolveIndex(int index)
	{
		return new ExternalNameReference(index);
	}

	/// <summary>
	/// Header5 here and ObjectReference in ResolveIndexWithKtw both lead to KeyEncodingWrapper;
	/// CryptoContainer follows the same split in the two Locate overloads.
	/// </summary>
	public override FactoryProduct ResolveIndexWithIh(int index, Header5 header)
	{
		return new KeyEncodingWrapper(index, header);
	}

	public override FactoryProduct ResolveIndexWithKtw(int index, ObjectReference reference)
	{
		return new KeyEncodingWrapper(index, reference);
	}

	public override FactoryProduct LocateIndexWithIh(int index, Header5 header)
	{
		return new CryptoContainer(index, header);
	}

	public override FactoryProduct LocateIndexWithKtw(int index, ObjectReference reference)
	{
		return new CryptoContainer(index, reference);
	}

	public override FactoryProduct LocateIndex(int index)
	{
		return new FixedKeyCipher(index);
	}

	public override FactoryProduct FetchIndex(int index)
	{
		return new FetchedObject(index);
	}

	public override FactoryProduct ResolveIndexWithGqb(int index, IdBox idBox)
	{
		return new FetchedObject(index, idBox);
	}

	public override FactoryProduct LookupIndex(int index)
	{
		return new EncodedDataRecord(index);
	}

	public override FactoryProduct LocateIndexWithGqb(int index, IdBox idBox)
	{
		return new EncodedDataRecord(index, idBox);
	}

	/// <summary>
	/// The two EmbeddedObjectStorage routes take different inputs: either a buffer with a Header5,
	/// or a hash provider, a reference and an IdBox.
	/// </summary>
	public override FactoryProduct ResolveIndexWithKhuIh(int index, IByteBuffer buffer, Header5 header)
	{
		return new EmbeddedObjectStorage(index, buffer, header);
	}

	public override FactoryProduct ResolveIndexWithKgdKtwGqb(int index, IHashProvider hashProvider, ObjectReference reference, IdBox idBox)
	{
		return new EmbeddedObjectStorage(index, hashProvider, reference, idBox);
	}

	public override FactoryProduct FindIndex(int index)
	{
		return new FoundObject(index);
	}

	/// <summary>
	/// KeyExchange is built either from domain parameters with derivation data, or from a single
	/// KeyMaterial2.
	/// </summary>
	public override FactoryProduct ResolveIndexWithGlrJkd(int index, DomainParameters parameters, DerivationData data)
	{
		return new KeyExchange(index, parameters, data);
	}

	public override FactoryProduct ResolveIndexWithEqp(int index, KeyMaterial2 keyMaterial)
	{
		return new KeyExchange(index, keyMaterial);
	}
}
