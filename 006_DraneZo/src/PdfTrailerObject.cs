/*
 * Represents a trailer that carries a dictionary of entries and is recognised by a fixed leading
 * marker in either text or bytes. Its nested serializer writes an opening marker, records the
 * stream position, writes a second marker, hands the dictionary to the factory's shared serializer
 * and closes with a third marker. Reading hands the existing dictionary to that same shared
 * serializer.
 */
using System;

internal sealed class PdfTrailerObject : PdfArrayElement, ICodec3
{
	private INamedNodeCollection trailer;
	public PdfTrailerObject(INodeContainer container) : base(container)
	{
		// Each instance starts with a new dictionary parented to the given container; SetTrailer
		// can swap it out afterwards.
		trailer = new PdfDictionary(container);
	}
	public INamedNodeCollection GetTrailerWriter()
	{
		return trailer;
	}
	[System.Runtime.CompilerServices.SpecialName]
	public PdfObjectType GetFilter()
	{
		return PdfObjectType.FdfTrailer;
	}
	public bool Contains(ITextReader reader)
	{
		return reader.StartsWith(StringTable5.Lookup(-845084802), false);
	}
	public bool Contains(byte[] data)
	{
		return MathHelper.StartsWith(data, StringTable5.Lookup(-845084802));
	}
	public bool Accept(IBinaryStream stream)
	{
		// Accepts every stream without reading from it.
		return true;
	}
	public INamedNodeCollection GetTrailer()
	{
		return trailer;
	}
	public void SetTrailer(INamedNodeCollection value)
	{
		trailer = value;
	}
	[System.Runtime.CompilerServices.SpecialName]
	public override PdfObjectType Kind()
	{
		return PdfObjectType.Trailer;
	}
	protected override PdfObject CloneValue()
	{
		// Passing this as the container gives the copy a new dictionary, which is then replaced by
		// this object's trailer entries.
		PdfTrailerObject result = new PdfTrailerObject(this);
		// The copy and this object then share one dictionary instance, so entries changed through
		// either one show up in both.
		result.SetTrailer(trailer);
		return result;
	}
	public override IResolver3 CreateSerializer()
	{
		return new PdfTrailerObject.TrailerSerializer();
	}
	private sealed class TrailerSerializer : IResolver3
	{
		public long Write(IBinaryStream stream, PdfObject value)
		{
			PdfTrailerObject trailerObject = (PdfTrailerObject)value;
			stream.WriteText(StringTable5.Lookup(-844702103));
			// The position is taken after the first marker and before the dictionary is written,
			// and it is what Write returns.
			long result = stream.GetPosition();
			stream.WriteText(StringTable5.Lookup(-844124343));
			PdfObjectFactory.GetSerializer().Write(stream, trailerObject.GetTrailerWriter());
			stream.WriteText(StringTable5.Lookup(-844124326));
			return result;
		}
		public void Resolve(ITextReader reader, ref PdfObject value)
		{
			PdfTrailerObject trailerObject = (PdfTrailerObject)value;
			IResolver3 resolver = PdfObjectFactory.GetSerializer();
			// Resolves into the collection returned by GetTrailerWriter, which is the same object
			// GetTrailer returns.
			PdfObject trailerValue = trailerObject.GetTrailerWriter();
			resolver.Resolve(reader, ref trailerValue);
		}
	}
}
