internal sealed partial class RefExpression : WritableContent
{
	/// <summary>
	/// Used when the constructor receives a null provider; Open writes the provider only when it
	/// differs from this default.
	/// </summary>
	private static readonly Asn1Integer DefaultProvider = global::Asn1Integer.axfl;

	private readonly global::Asn1Integer provider;

	private readonly bool forceProvider;

	private readonly global::ExpressionNode first;

	private readonly global::ArgsContext second;

	private readonly global::Asn1Collection third;

	private readonly global::OrderedKeyMap options;

	public RefExpression(ExpressionNode first, ArgsContext second, Asn1Collection third, OrderedKeyMap options)
		: this(DefaultProvider, first, second, third, options)
	{
	}

	/// <summary>
	/// first, second and third are required and throw ArgumentNullException when null, while
	/// options may be null.
	/// </summary>
	public RefExpression(Asn1Integer provider, ExpressionNode first, ArgsContext second, Asn1Collection third, OrderedKeyMap options)
	{
		this.provider = provider ?? DefaultProvider;
		forceProvider = false;
		this.first = first ?? throw new global::System.ArgumentNullException(StringTable.xjd(-301972478));
		this.second = second ?? throw new global::System.ArgumentNullException(StringTable.xjd(-301972353));
		this.third = third ?? throw new global::System.ArgumentNullException(StringTable.xjd(-301972364));
		this.options = options;
	}

	/// <summary>
	/// Null yields null and an existing RefExpression is returned as is. Anything else is converted
	/// with Asn1Collection.FromObject and passed to the single-argument constructor.
	/// </summary>
	public static RefExpression WrapObject(object source)
	{
		if (source == null)
		{
			return null;
		}
		if (!(source is RefExpression result))
		{
			return new RefExpression(global::Asn1Collection.FromObject(source));
		}
		return result;
	}

	public static RefExpression WrapWithFlag(CellRangeExpression source, bool flag)
	{
		return new RefExpression(global::Asn1Collection.FromStream(source, flag));
	}

	public static RefExpression WrapWithMode(CellRangeExpression source, bool flag)
	{
		return new RefExpression(global::Asn1Collection.FromStreamOptional(source, flag));
	}

	public Asn1Integer GetProvider()
	{
		return provider;
	}

	public ExpressionNode GetFirst()
	{
		return first;
	}

	public ArgsContext GetSecond()
	{
		return second;
	}

	public Asn1Collection GetThird()
	{
		return third;
	}

	public OrderedKeyMap GetOptions()
	{
		return options;
	}

	/// <summary>
	/// Builds a DER sequence in this order: the provider as tagged object 0, written only when it
	/// differs from the default; then first, second and third; then options under tag 1 through
	/// aguv.
	/// </summary>
	public override BinaryObject Open()
	{
		Asn1Vector vector = new Asn1Vector(5);
		if (forceProvider || !DefaultProvider.IsSameAs(provider))
		{
			global::WritableContent tagged = new global::TaggedObject(true, 0, provider);
			vector.aguv(tagged);
		}
		vector.aguv(new global::WritableContent[3] { first, second, third });
		vector.aguv(true, 1, options);
		return new global::DerSequence(vector);
	}
}
