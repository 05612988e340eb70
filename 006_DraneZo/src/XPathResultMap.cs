using System;

/// <summary>
/// Exposes whh results to script as ten constants numbered 0 to 9, seven read-only properties and
/// two methods that return nodes. Only LocalName is overridden, so the namespace comes from
/// BindingBase. Scalar values are boxed and wrapped by fazb, while nodes come back as null when
/// absent or are converted through ValueConverter.
/// </summary>
internal sealed class XPathResultMap: BindingBase<whh>
{
	public override string LocalName
	{
		get
		{
			return StringTable.xmn(-74644892);
		}
	}

	protected override void DefineMappings(BindingContext<whh>.PropertyBuilder builder)
	{
		// The constants take the consecutive values 0 through 9 in order of registration, each
		// built by bokn from a double.
		builder.fazj(StringTable.xmn(-74644086), this.bokn(((double)0)));
		builder.fazj(StringTable.xmn(-74644091), this.bokn(((double)1)));
		builder.fazj(StringTable.xmn(-74644053), this.bokn(((double)2)));
		builder.fazj(StringTable.xmn(-74644007), this.bokn(((double)3)));
		builder.fazj(StringTable.xmn(-74644020), this.bokn(((double)4)));
		builder.fazj(StringTable.xmn(-74643997), this.bokn(((double)5)));
		builder.fazj(StringTable.xmn(-74644224), this.bokn(((double)6)));
		builder.fazj(StringTable.xmn(-74644185), this.bokn(((double)7)));
		builder.fazj(StringTable.xmn(-74644156), this.bokn(((double)8)));
		builder.fazj(StringTable.xmn(-74644122), this.bokn(((double)9)));
		builder.fazh(StringTable.xmn(-74644352), ValueKind.ReadOnly, delegate(whh result)
										{
											// ResultType is cast to UInt16 before boxing, so fazb
											// receives a boxed ushort.
											var resultType = ((System.UInt16)result.ResultType);
											return  fazb((object)resultType);
										}, null);
		builder.fazh(StringTable.xmn(-74644303), ValueKind.ReadOnly, delegate(whh result)
										{
											var numberValue = result.NumberValue;
											return  fazb((object)numberValue);
										}, null);
		builder.fazh(StringTable.xmn(-74644313), ValueKind.ReadOnly, delegate(whh result)
										{
											var stringValue = result.StringValue;
											return  fazb(stringValue);
										}, null);
		builder.fazh(StringTable.xmn(-74644267), ValueKind.ReadOnly, delegate(whh result)
										{
											var booleanValue = result.BooleanValue;
											return  fazb((object)booleanValue);
										}, null);
		builder.fazh(StringTable.xmn(-74644232), ValueKind.ReadOnly, delegate(whh result)
										{
											DomNode2 singleNode = result.SingleNodeValue;
											if (singleNode == null)
											return null;
											return  ValueConverter.cill(singleNode, bybm()).cilj();
										}, null);
		builder.fazh(StringTable.xmn(-74644254), ValueKind.ReadOnly, delegate(whh result)
										{
											var invalidIteratorState = result.InvalidIteratorState;
											return  fazb((object)invalidIteratorState);
										}, null);
		builder.fazh(StringTable.xmn(-74644471), ValueKind.ReadOnly, delegate(whh result)
										{
											var snapshotLength = result.SnapshotLength;
											return  fazb((object)snapshotLength);
										}, null);
		builder.fazg(StringTable.xmn(-74644430), delegate(whh result, BindingValue[] args)
										{
											// alhr is called on each invocation, and a null result
											// is passed back as null, so the caller gets null
											// whenever no node is returned.
											DomNode2 nextNode = result.alhr();
											if (nextNode == null)
											return null;
											return  ValueConverter.cill(nextNode, bybm()).cilj();
										});
		builder.fazg(StringTable.xmn(-74644448), delegate(whh result, BindingValue[] args)
										{
											// Convert.ChangeType rounds a double to the nearest
											// integer with ties to even, so 2.5 gives 2 and 3.5
											// gives 4. A null argument throws
											// InvalidCastException, and a call with no arguments
											// throws IndexOutOfRangeException.
											int index = (int)System.Convert.ChangeType(args[0].abcg(), typeof(int));
											DomNode2 item = result.alhs(index);
											if (item == null)
											return null;
											return  ValueConverter.cill(item, bybm()).cilj();
										});
	}
}
