/*
 * Static helpers for identifier membership tests, byte serialization, and assembling lists of
 * WritableContent items. The static constructor fills four identifier sets once, and the IsIn
 * methods test against them. The Add helpers append items to a caller's list, wrapping some of
 * them in a TaggedObject with a fixed tag. SelectGey chooses one of three Chain builders from two
 * flags. The parsing and invoking helpers rethrow ProcessingException7 unchanged and wrap any
 * other exception in one.
 */
using System;
using System.Collections.Generic;
using System.IO;
using Aspose.Cells;

internal static class ConversionHelpers
{
	/// <summary>
	/// The four sets are filled only in the static constructor, and in this class they are only
	/// read after that.
	/// </summary>
	private static readonly HashSet<ObjectIdentifier> firstTypeSet;

	private static readonly HashSet<ObjectIdentifier> secondTypeSet;

	private static readonly HashSet<ObjectIdentifier> thirdTypeSet;

	private static readonly HashSet<ObjectIdentifier> fourthTypeSet;

	static ConversionHelpers()
	{
		firstTypeSet = new HashSet<ObjectIdentifier>();
		secondTypeSet = new HashSet<ObjectIdentifier>();
		thirdTypeSet = new HashSet<ObjectIdentifier>();
		fourthTypeSet = new HashSet<ObjectIdentifier>();
		firstTypeSet.Add(CoreMembers.bzrt);
		firstTypeSet.Add(ChartRecordKeys.ChartKey031);
		firstTypeSet.Add(ChartRecordKeys.ChartKey077);
		secondTypeSet.Add(AttributeKeyProvider.aaxb);
		secondTypeSet.Add(OidRegistry.RegistryOid44);
		secondTypeSet.Add(OidRegistry.RegistryOid45);
		secondTypeSet.Add(OidRegistry.RegistryOid46);
		secondTypeSet.Add(OidRegistry.ajgr);
		secondTypeSet.Add(AttributeKeyProvider.aaxc);
		secondTypeSet.Add(OidRegistry.RegistryOid51);
		secondTypeSet.Add(OidRegistry.RegistryOid52);
		secondTypeSet.Add(OidRegistry.RegistryOid53);
		secondTypeSet.Add(OidRegistry.RegistryOid54);
		thirdTypeSet.Add(PropertyKeys.ChildKey31);
		thirdTypeSet.Add(FontFormat.byce);
		thirdTypeSet.Add(FontFormat.bycf);
		fourthTypeSet.Add(AttributeKeyProvider.aaxd);
		fourthTypeSet.Add(OidRegistry.RegistryOid56);
		fourthTypeSet.Add(OidRegistry.RegistryOid57);
		fourthTypeSet.Add(OidRegistry.RegistryOid58);
		fourthTypeSet.Add(OidRegistry.RegistryOid59);
	}

	/// <summary>
	/// A null consumer gives an empty array. A bex returns its own ysl() bytes. Any other consumer
	/// writes into a MemoryStream through yso, and those bytes are copied out.
	/// </summary>
	internal static byte[] SerializeToBytes(IStreamConsumer consumer)
	{
		if (consumer == null)
		{
			return Array.Empty<byte>();
		}
		if (!(consumer is bex buffered))
		{
			using (MemoryStream memoryStream = new MemoryStream())
			{
				consumer.yso(memoryStream);
				return memoryStream.ToArray();
			}
		}
		return buffered.ysl();
	}

	internal static bool IsInFirstTypeSet(ObjectIdentifier oid)
	{
		return firstTypeSet.Contains(oid);
	}

	internal static bool IsInSecondTypeSet(ObjectIdentifier oid)
	{
		return secondTypeSet.Contains(oid);
	}

	internal static bool IsInThirdTypeSet(ObjectIdentifier oid)
	{
		return thirdTypeSet.Contains(oid);
	}

	internal static bool IsInFourthTypeSet(ObjectIdentifier oid)
	{
		return fourthTypeSet.Contains(oid);
	}

	/// <summary>
	/// Returns false if either argument is null, even when both are null, so
	/// ConversionHelper2.AreEqual never receives a null.
	/// </summary>
	internal static bool AreEquivalent(FunctionWrapper first, FunctionWrapper second)
	{
		if (first == null || second == null)
		{
			return false;
		}
		return ConversionHelper2.AreEqual(first, second);
	}

	internal static byte[] ReadAllBytes(Stream stream)
	{
		return StreamUtil.axgf(stream);
	}

	internal static byte[] ReadBytes(Stream stream, int count)
	{
		return StreamUtil.axge(stream, count);
	}

	/// <summary>
	/// Passes the node's own lim() value to AddIfNew first, then each child's value from liz(), in
	/// enumeration order.
	/// </summary>
	internal static void WriteTreeNodes(UniqueItemCollection collection, BindingSource node)
	{
		collection.AddIfNew(node.lim());
		foreach (BindingSource item in node.liz())
		{
			collection.AddIfNew(item.lim());
		}
	}

	internal static ByteStreamSource ToAdkFromPair(TaggedSequence2 sequence)
	{
		return new ByteStreamSource(sequence.GetIssuer(), sequence.GetSerialNumber());
	}

	internal static ByteStreamSource ConvertEsToAdk(BoundRangeWrapper wrapper)
	{
		return ToAdkFromPair(wrapper.GetSource());
	}

	internal static ByteStreamSource ConvertAzxToAdk(DataSource source)
	{
		return ToAdkFromPair(source.xlo());
	}

	internal static ByteSource WrapAzx(DataSource source)
	{
		return new ByteSource(ConvertAzxToAdk(source));
	}

	internal static ByteSource WrapBytes(byte[] data)
	{
		return new ByteSource(new ByteReader(data));
	}

	/// <summary>
	/// Reads until aidf() returns null. Every item must be an AlgorithmInfo, or the cast throws
	/// InvalidCastException.
	/// </summary>
	internal static KeyedEntries ReadCollection(cvz source)
	{
		Asn1Vector vector = new Asn1Vector();
		IStreamBase item;
		while ((item = source.aidf()) != null)
		{
			AlgorithmInfo info = (AlgorithmInfo)item;
			vector.aguv((WritableContent)info.Open());
		}
		return new KeyedEntries(vector);
	}

	internal static void AddAtwItem(List<WritableContent> items, CertificateWrapper2 certificate)
	{
		// The holder is wrapped with tag 2. The certificate helpers are the only ones here that
		// use that tag.
		items.Add(new TaggedObject(false, 2, (WritableContent)certificate.GetHolder()));
	}

	/// <summary>
	/// A null sequence adds nothing. The other collection helpers below follow the same rule.
	/// </summary>
	internal static void AddAtwCollection(List<WritableContent> items, IMatchEnumerable<CertificateWrapper2> certificates)
	{
		if (certificates != null)
		{
			foreach (CertificateWrapper2 current in certificates.EnumerateMatches(null))
			{
				AddAtwItem(items, current);
			}
		}
	}

	internal static void AddAzxItem(List<WritableContent> items, DataSource source)
	{
		items.Add((WritableContent)source.xlf());
	}

	internal static void AddAzxCollection(List<WritableContent> items, IMatchEnumerable<DataSource> sources)
	{
		if (sources != null)
		{
			foreach (DataSource current in sources.EnumerateMatches(null))
			{
				AddAzxItem(items, current);
			}
		}
	}

	internal static void AddAqfItem(List<WritableContent> items, CellReference2 reference)
	{
		items.Add((WritableContent)reference.veh());
	}

	internal static void AddAqfCollection(List<WritableContent> items, IMatchEnumerable<CellReference2> references)
	{
		if (references != null)
		{
			foreach (CellReference2 current in references.EnumerateMatches(null))
			{
				AddAqfItem(items, current);
			}
		}
	}

	/// <summary>
	/// Validation runs before the add, so an item that fails ValidateKcl throws and leaves the list
	/// unchanged.
	/// </summary>
	internal static void AddKclItem(List<WritableContent> items, ShapeItem item)
	{
		ValidateKcl(item);
		items.Add((WritableContent)new TaggedObject(false, 1, (WritableContent)item));
	}

	internal static void AddKclFromPair(List<WritableContent> items, ObjectIdentifier oid, WritableContent content)
	{
		AddKclItem(items, new ShapeItem(oid, content));
	}

	internal static void AddKclCollection(List<WritableContent> items, IMatchEnumerable<ShapeItem> shapes)
	{
		if (shapes != null)
		{
			foreach (ShapeItem current in shapes.EnumerateMatches(null))
			{
				AddKclItem(items, current);
			}
		}
	}

	/// <summary>
	/// Adds nothing if either the contents or the identifier is null. Each content is paired with
	/// the same identifier.
	/// </summary>
	internal static void AddKclFromPairs(List<WritableContent> items, ObjectIdentifier oid, IMatchEnumerable<WritableContent> contents)
	{
		if (contents != null && oid != null)
		{
			foreach (WritableContent current in contents.EnumerateMatches(null))
			{
				AddKclFromPair(items, oid, current);
			}
		}
	}

	/// <summary>
	/// When alternate is true, ToGeyAlternate is used whatever legacy is. Otherwise legacy chooses
	/// ToGeyLegacy when true and ToGeyDefault when false.
	/// </summary>
	internal static Chain SelectGey(this IReadOnlyCollection<WritableContent> col, bool alternate, bool legacy)
	{
		if (!alternate)
		{
			if (!legacy)
			{
				return col.ToGeyDefault();
			}
			return col.ToGeyLegacy();
		}
		return col.ToGeyAlternate();
	}

	/// <summary>
	/// An empty collection gives null rather than an empty Chain, so callers must check the result.
	/// </summary>
	internal static Chain SelectGeyIfAny(this IReadOnlyCollection<WritableContent> col, bool alternate, bool legacy)
	{
		if (col.Count >= 1)
		{
			return col.SelectGey(alternate, legacy);
		}
		return null;
	}

	internal static Chain ToGeyDefault(this IReadOnlyCollection<WritableContent> col)
	{
		return Converter2.bywz(col);
	}

	internal static Chain ToGeyAlternate(this IReadOnlyCollection<WritableContent> col)
	{
		return ElementGroup.FromCollection(col);
	}

	internal static Chain ToGeyLegacy(this IReadOnlyCollection<WritableContent> col)
	{
		return PointSeries.Create(col);
	}

	internal static void ValidateKcl(ShapeItem item)
	{
		// Throws only when the item's bxfj() matches busv and the bgzg(0) test on its primary
		// value fails. Every other identifier passes unchecked.
		if (Defaults.busv.IsSameAs(item.bxfj()) && !EncodableWrapper2.FromObject(item.bxfk()).GetPrimary().bgzg(0))
		{
			throw new ArgumentException(StringTable.xjd(-301768031));
		}
	}

	/// <summary>
	/// A null consumer gives an EmptySqlScriptSink of the given type. An existing ContainerStream
	/// is reused only when its yah() matches the type. Anything else is wrapped in a
	/// ForwardingWriter.
	/// </summary>
	internal static ContainerStream CreateBce(ObjectIdentifier type, IStreamConsumer consumer)
	{
		if (consumer == null)
		{
			return new EmptySqlScriptSink(type);
		}
		if (consumer is ContainerStream container && container.yah().IsSameAs(type))
		{
			return container;
		}
		return new ForwardingWriter(type, consumer);
	}

	internal static ContainerStream WrapBce(IStreamConsumer consumer)
	{
		return WrapBceWithType(consumer, Defaults.busj);
	}

	/// <summary>
	/// Unlike CreateBce, this reuses any ContainerStream without comparing its type, so the type
	/// argument applies only to newly created wrappers.
	/// </summary>
	internal static ContainerStream WrapBceWithType(IStreamConsumer consumer, ObjectIdentifier type)
	{
		if (consumer == null)
		{
			return new EmptySqlScriptSink(type);
		}
		if (consumer is ContainerStream result)
		{
			return result;
		}
		return new ForwardingWriter(type, consumer);
	}

	/// <summary>
	/// A null item writes nothing. Any other item is written wrapped with tag 0.
	/// </summary>
	internal static void AddDntItem(PrefetchStream stream, PairExpression item)
	{
		if (item != null)
		{
			stream.WriteTo((BinaryObject)new TaggedObject(false, 0, (WritableContent)item));
		}
	}

	internal static void AddCnbItems(PrefetchStream stream, Asn1Vector items, bool flag)
	{
		// The flag is inverted and legacy is fixed at false: flag true selects ToGeyDefault, and
		// flag false selects ToGeyAlternate.
		SelectGey(items, !flag, false).WriteToStream(stream.GetStream());
	}

	internal static BinaryObject ParseKtvBytes(byte[] data)
	{
		try
		{
			return BinaryObject.FromBytes(data);
		}
		catch (ProcessingException7)
		{
			// Rethrowing ProcessingException7 as it is keeps it from being wrapped a second time.
			// The catch below wraps any other exception and keeps the original as the inner
			// exception.
			throw;
		}
		catch (Exception innerException)
		{
			throw new ProcessingException7(StringTable.xjd(-301767965), innerException);
		}
	}

	internal static BinaryObject ParseKtvStream(Stream stream)
	{
		try
		{
			return BinaryObject.ReadFrom(stream);
		}
		catch (ProcessingException7)
		{
			throw;
		}
		catch (Exception innerException)
		{
			throw new ProcessingException7(StringTable.xjd(-301767965), innerException);
		}
	}

	internal static BodyBlock RequireDqm(FormulaContext context)
	{
		// Throws instead of returning null when the context has no vch() value.
		return context.vch() ?? throw new ProcessingException7(StringTable.xjd(-301767998));
	}

	internal static TResult InvokeSafely<T, TResult>(T value, Func<T, TResult> func)
	{
		try
		{
			return func(value);
		}
		catch (ProcessingException7)
		{
			throw;
		}
		catch (Exception innerException)
		{
			throw new ProcessingException7(StringTable.xjd(-301768149), innerException);
		}
	}

	/// <summary>
	/// RequireDqm runs first, so a context without a body throws before a bex is built.
	/// </summary>
	internal static bex CreateBex(FormulaContext context)
	{
		BodyBlock body = RequireDqm(context);
		return new bex(context.vcf(), body.annh());
	}

	/// <summary>
	/// The atof test runs first, so it wins if both tests would match. An identifier matching
	/// neither gives -1.
	/// </summary>
	internal static int GetIntegerValue(FunctionWrapper wrapper)
	{
		ObjectIdentifier oid = wrapper.GetExpression();
		if (ern.atof(oid))
		{
			return knk.bzmq((object)wrapper.GetParent()).bzmr();
		}
		if (ern.atoe(oid))
		{
			return SymmetricKeyInfo.FromObject(wrapper.GetParent()).GetKeySize();
		}
		return -1;
	}
}
