/*
 * Builds a signed response from a request: the constructors set up a RangeContext whose signer
 * renderer is picked by algorithm identifier, and the setters store optional parts (accuracy
 * flags, basic-constraints flag, signature spec, three sets, keyed extensions, time precision).
 * GenerateWithExtensions reads all of that state together with a request, serial number and time.
 * It encodes a CertificateBody, then wraps the bytes, the stored sets and the context into a
 * BindingInfo. Setters only store values, so they must be called before generating, and one
 * configured instance can generate repeatedly.
 */
using System;
using System.Collections;
using System.Collections.Generic;

using Org.BouncyCastle.Math;

internal sealed class CertificateGenerator
{
	/// <summary>
	/// Read only by GenerateWithExtensions: when true it adds a constraints part, when false that
	/// part stays null.
	/// </summary>
	private bool includeBasicConstraints;

	private ByteBuffer7 signatureSpec;

	private ObjectIdentifier defaultPolicy;

	private IMatchEnumerable<DataSource> dataSourceSet;

	private IMatchEnumerable<CellReference2> cellReferenceSet;

	private IMatchEnumerable<CertificateWrapper2> certificateSet;

	/// <summary>
	/// One set per identifier; SetExtension replaces an existing key, and generation adds the sets
	/// in the dictionary's enumeration order.
	/// </summary>
	private Dictionary<ObjectIdentifier, IMatchEnumerable<WritableContent>> extensions = new Dictionary<ObjectIdentifier, IMatchEnumerable<WritableContent>>();

	/// <summary>
	/// The three flags start at -1, and only a value greater than zero becomes an integer in the
	/// accuracy part, so 0 or any negative value leaves that slot null.
	/// </summary>
	private int primaryFlags = -1;

	private int secondaryFlags = -1;

	private int tertiaryFlags = -1;

	/// <summary>
	/// The main constructor replaces this with a rebuilt context that carries the chosen signer
	/// renderer.
	/// </summary>
	private RangeContext context;

	/// <summary>
	/// Chooses how the generation time is truncated; AdjustPrecision accepts only four values and
	/// throws for any other.
	/// </summary>
	private egj timeZoneMode;

	/// <summary>
	/// Same as the full overload with no signed or unsigned attributes.
	/// </summary>
	public CertificateGenerator(FlagOperand operand, DataSource source, string algorithm, string policy)
		: this(operand, source, algorithm, policy, null, null)
	{
	}

	/// <summary>
	/// Requires the context to have a region, derives the signature value from the entry serialized
	/// against the region's canonical bytes, and adds algorithm parameters only when
	/// includeParameters is true.
	/// </summary>
	public CertificateGenerator(RangeContext context, IValueEntry entry, ObjectIdentifier policy, bool includeParameters)
	{
		this.context = context;
		defaultPolicy = policy;
		DataSource dataSource = context.GetRegion() ?? throw new ArgumentException(StringTable.xjd(-301655193));
		KeySizeTable.amut(dataSource);
		// This cast and the identifier lookup sit outside the try, so a value of the wrong type
		// escapes as InvalidCastException rather than the wrapped KeyNotFoundException.
		FunctionWrapper wrapper = (FunctionWrapper)entry.Value();
		ObjectIdentifier algorithmId = wrapper.GetExpression();
		try
		{
			BigIntegerValue signatureValue = BigIntegerValue.bbqz(ConversionHelper2.Serialize(entry, dataSource.CopyCanonicalBytes()));
			AlgorithmParams parameters = (includeParameters ? ConversionHelper2.ToDescriptor(dataSource) : null);
			ITemplateRenderer renderer;
			// An identifier equal to CoreMembers.bzrx selects the direct renderer holding the
			// value and parameters; any other identifier is wrapped in a new FunctionWrapper for
			// the indirect renderer.
			if (CoreMembers.bzrx.IsSameAs(algorithmId))
			{
				renderer = new DirectSignerContext(context, new CertificateHolder2(signatureValue, parameters));
			}
			else
			{
				FunctionWrapper algorithmWrapper = new FunctionWrapper(algorithmId);
				renderer = new IndirectSignerContext(context, new kcu(algorithmWrapper, signatureValue, parameters));
			}
			// Rebuilds the context from its record with the renderer attached, then re-applies the
			// original options and region.
			this.context = context.ToRecord().bwob(renderer).bwob(context.GetOptions(), context.GetRegion());
		}
		catch (Exception ex)
		{
			// Any failure while encoding or rebuilding is rethrown as KeyNotFoundException with
			// the cause kept as inner exception.
			throw new KeyNotFoundException(StringTable.xjd(-301655903), ex);
		}
	}

	/// <summary>
	/// Pairs the context with a holder of the signature value and optional parameters; chosen when
	/// the algorithm identifier matches CoreMembers.bzrx.
	/// </summary>
	private sealed class DirectSignerContext : ITemplateRenderer
	{
		private readonly RangeContext context;

		private readonly CertificateHolder2 holder;

		internal DirectSignerContext(RangeContext context, CertificateHolder2 holder)
		{
			this.context = context;
			this.holder = holder;
		}
	}

	/// <summary>
	/// Pairs the context with a kcu built from the wrapped algorithm identifier, the signature
	/// value and optional parameters; chosen for every other identifier.
	/// </summary>
	private sealed class IndirectSignerContext : ITemplateRenderer
	{
		private readonly RangeContext context;

		private readonly kcu signer;

		internal IndirectSignerContext(RangeContext context, kcu signer)
		{
			this.context = context;
			this.signer = signer;
		}
	}

	/// <summary>
	/// Parses the algorithm and policy strings into identifiers and always passes includeParameters
	/// false; a null policy leaves defaultPolicy null, so each request must then supply its own.
	/// </summary>
	public CertificateGenerator(FlagOperand operand, DataSource source, string algorithm, string policy, KeyedEntries signedAttributes, KeyedEntries unsignedAttributes)
		: this(BuildContext(operand, source, new ObjectIdentifier(algorithm), signedAttributes, unsignedAttributes), (IValueEntry)ValueSource2.FromKey(CoreMembers.bzrx), (policy != null) ? new ObjectIdentifier(policy) : null, false)
	{
	}

	public egj GetTimeZoneMode()
	{
		return timeZoneMode;
	}

	public void SetTimeZoneMode(egj mode)
	{
		timeZoneMode = mode;
	}

	/// <summary>
	/// Builds the context chain: signed attributes feed an AttributeMap, unsigned attributes a
	/// ConstantResolver, and a RefValue named from the algorithm and the key found for the operand
	/// is bound to the source.
	/// </summary>
	internal static RangeContext BuildContext(FlagOperand operand, DataSource source, ObjectIdentifier algorithm, KeyedEntries signedAttributes, KeyedEntries unsignedAttributes)
	{
		KeySizeTable.amut(source);
		IDictionary<ObjectIdentifier, object> dictionary;
		// With no signed attributes an empty dictionary is used, so the AttributeMap always gets a
		// map.
		if (signedAttributes != null)
		{
			dictionary = signedAttributes.ToDictionary();
		}
		else
		{
			dictionary = new Dictionary<ObjectIdentifier, object>();
		}
		string identifier = MemberNameMap.GetPrimaryName(algorithm);
		ObjectIdentifier key = MemberNameMap.FindKeyForSymbol(operand, algorithm.ausi());
		// The name joins the algorithm's primary name and the key's display name with a separator
		// string from the table.
		RefValue reference = new RefValue(identifier + StringTable.xjd(-301793090) + MemberNameMap.GetDisplayName(key), operand);
		AttributeMap filter = new AttributeMap(new KeyedEntries(dictionary));
		ConstantResolver filter2 = new ConstantResolver(unsignedAttributes);
		return new ConverterBuilder().bwob(filter).bwoc(filter2).bwob(reference, source);
	}

	/// <summary>
	/// Each SetCaExtension overload replaces one stored set; the data-source and certificate sets
	/// are added only when request.ryx() is true.
	/// </summary>
	public void SetCaExtension(IMatchEnumerable<CertificateWrapper2> set)
	{
		certificateSet = set;
	}

	public void SetCaExtension(IMatchEnumerable<DataSource> set)
	{
		dataSourceSet = set;
	}

	public void SetCaExtension(IMatchEnumerable<CellReference2> set)
	{
		cellReferenceSet = set;
	}

	public void SetExtension(ObjectIdentifier key, IMatchEnumerable<WritableContent> set)
	{
		extensions[key] = set;
	}

	public void SetPrimaryFlags(int value)
	{
		primaryFlags = value;
	}

	public void SetSecondaryFlags(int value)
	{
		secondaryFlags = value;
	}

	public void SetTertiaryFlags(int value)
	{
		tertiaryFlags = value;
	}

	public void SetIncludeBasicConstraints(bool value)
	{
		includeBasicConstraints = value;
	}

	public void SetSignatureSpec(ByteBuffer7 spec)
	{
		signatureSpec = spec;
	}

	/// <summary>
	/// Same as GenerateWithExtensions with no additional extensions, so only the request's own
	/// extensions are used.
	/// </summary>
	public BindingInfo Generate(CertificateValidationRequest request, BigInteger serialNumber, DateTime time)
	{
		return this.GenerateWithExtensions(request, serialNumber, time, null);
	}

	public BindingInfo GenerateWithExtensions(CertificateValidationRequest request, BigInteger serialNumber, DateTime time, OrderedKeyMap additionalExtensions)
	{
		ReferenceFormula formula = request.ryo();
		EntryCollection6 entries = new EntryCollection6();
		AlgorithmIdentifier3 algorithmIdentifier = formula.GetSource();
		RangeReference4 accuracy = null;
		// The accuracy part exists only if at least one flag is positive; for example primary 1
		// and the others -1 give RangeReference4(1, null, null), and all three at -1 leave
		// accuracy null.
		if (primaryFlags > 0 || secondaryFlags > 0 || tertiaryFlags > 0)
		{
			Asn1Integer first = null;
			if (primaryFlags > 0)
			{
				first = Asn1Integer.axft(primaryFlags);
			}
			Asn1Integer second = null;
			if (secondaryFlags > 0)
			{
				second = Asn1Integer.axft(secondaryFlags);
			}
			Asn1Integer third = null;
			if (tertiaryFlags > 0)
			{
				third = Asn1Integer.axft(tertiaryFlags);
			}
			accuracy = new RangeReference4(first, second, third);
		}
		PublicKeyInfo2 constraints = null;
		if (includeBasicConstraints)
		{
			// Within this branch the argument is always true.
			constraints = PublicKeyInfo2.upj(includeBasicConstraints);
		}
		Asn1Integer offset = formula.GetOffset();
		// The request's own policy wins, then defaultPolicy; with neither, generation fails with
		// BindingException code 256.
		ObjectIdentifier policy = formula.GetRange() ?? defaultPolicy ?? throw new BindingException(StringTable.xjd(-301655814), 256);
		OrderedKeyMap extensionMap = request.ryz();
		// With extra extensions, a new collection gets the request's entries first, then the extra
		// ones; without them the request's map is used as is, even when null.
		if (additionalExtensions != null)
		{
			PropertyCollection2 collection = new PropertyCollection2();
			if (extensionMap != null)
			{
				foreach (ObjectIdentifier item in extensionMap.xxq())
				{
					collection.bjnc(item, extensionMap.xxp(item));
				}
			}
			foreach (ObjectIdentifier item2 in additionalExtensions.xxq())
			{
				collection.bjnc(item2, additionalExtensions.xxp(item2));
			}
			extensionMap = collection.bjnd();
		}
		// For example, in a seconds mode 12:00:01.789 becomes 12:00:01.000.
		TextValueType generationTime = new TextValueType(AdjustPrecision(time, timeZoneMode));
		CertificateBody body = new CertificateBody(policy, algorithmIdentifier, new Asn1Integer(serialNumber), generationTime, accuracy, constraints, offset, signatureSpec, extensionMap);
		try
		{
			// The body is encoded before any set is added, so encoding failures surface through
			// the catches below.
			byte[] bytes = body.TryToBytes();
			if (request.ryx())
			{
				entries.aocr(dataSourceSet);
				entries.aocr(certificateSet);
			}
			// The cell-reference set and every keyed extension are added whatever ryx() returns.
			entries.aocr(cellReferenceSet);
			foreach (KeyValuePair<ObjectIdentifier, IMatchEnumerable<WritableContent>> item3 in extensions)
			{
				entries.aocr(item3.Key, item3.Value);
			}
			// The context is added last, after all the sets.
			entries.AddDescriptor(context);
			BindingInfo result = new BindingInfo(entries.Build((ContainerStream)new RsaSignerInfo(ChartRecordKeys.ChartKey097, bytes), true));
			return result;
		}
		catch (ProcessingException7 ex)
		{
			throw new KeyNotFoundException(StringTable.xjd(-301655847), ex);
		}
		catch (System.IO.IOException ex2)
		{
			throw new KeyNotFoundException(StringTable.xjd(-301656015), ex2);
		}
	}

	/// <summary>
	/// Maps each of the four precision values to the matching UnixTime truncation; any other value
	/// throws ArgumentException.
	/// </summary>
	private static DateTime AdjustPrecision(DateTime time, egj precision)
	{
		return precision switch
		{
			egj.Seconds => UnixTime.TruncateToSeconds(time), 
			egj.Deciseconds => UnixTime.TruncateToDeciseconds(time), 
			egj.Centiseconds => UnixTime.TruncateToCentiseconds(time), 
			egj.Milliseconds => UnixTime.TruncateToMilliseconds(time), 
			_ => throw new ArgumentException(StringTable.xjd(-301656045), StringTable.xjd(-301655942)), 
		};
	}
}
