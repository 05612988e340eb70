/*
 * Exposes an XPathResult to a script as ten named constants numbered 0 to 9, seven read-only
 * properties and two methods that return result nodes. Scalar properties are passed straight to
 * elfy. Node-valued properties and both methods return null for a missing node and otherwise wrap
 * the FormInfo through CollectionWrapperFactory. IterateNext calls cohk on each invocation, and
 * SnapshotItem fetches a node by position with cohl.
 */
using System;

internal sealed class XPathResultColumns : StylePropertyGroupBase<XPathResult>
{
	public override string DisplayName()
	{
		return ResourceStrings.yfi(990704842);
	}

	protected override void BuildColumns(PropertyCollectionBase<XPathResult>.PropertyRegistrar registrar)
	{
		// As in the other constant tables, each value is the literal given to ecta, so these lines
		// alone fix which name maps to which of 0 to 9.
		registrar.elge(ResourceStrings.yfi(990704420), ecta(0.0));
		registrar.elge(ResourceStrings.yfi(990704427), ecta(1.0));
		registrar.elge(ResourceStrings.yfi(990704389), ecta(2.0));
		registrar.elge(ResourceStrings.yfi(990704503), ecta(3.0));
		registrar.elge(ResourceStrings.yfi(990704482), ecta(4.0));
		registrar.elge(ResourceStrings.yfi(990704461), ecta(5.0));
		registrar.elge(ResourceStrings.yfi(990704558), ecta(6.0));
		registrar.elge(ResourceStrings.yfi(990704521), ecta(7.0));
		registrar.elge(ResourceStrings.yfi(990704618), ecta(8.0));
		registrar.elge(ResourceStrings.yfi(990704584), ecta(9.0));
		registrar.elgc(ResourceStrings.yfi(990704174), ValueKind.ReadOnly, new PropertyGetter<XPathResult, CssValue>(GetResultType), null);
		registrar.elgc(ResourceStrings.yfi(990704159), ValueKind.ReadOnly, new PropertyGetter<XPathResult, CssValue>(GetNumberValue), null);
		registrar.elgc(ResourceStrings.yfi(990704137), ValueKind.ReadOnly, new PropertyGetter<XPathResult, CssValue>(GetStringValue), null);
		registrar.elgc(ResourceStrings.yfi(990704251), ValueKind.ReadOnly, new PropertyGetter<XPathResult, CssValue>(GetBooleanValue), null);
		registrar.elgc(ResourceStrings.yfi(990704214), ValueKind.ReadOnly, new PropertyGetter<XPathResult, CssValue>(GetSingleNodeValue), null);
		registrar.elgc(ResourceStrings.yfi(990704204), ValueKind.ReadOnly, new PropertyGetter<XPathResult, CssValue>(GetInvalidIteratorState), null);
		registrar.elgc(ResourceStrings.yfi(990704295), ValueKind.ReadOnly, new PropertyGetter<XPathResult, CssValue>(GetSnapshotLength), null);
		registrar.elgb(ResourceStrings.yfi(990704284), new MethodDelegate<XPathResult, CssValue[], CssValue>(IterateNext));
		registrar.elgb(ResourceStrings.yfi(990704270), new MethodDelegate<XPathResult, CssValue[], CssValue>(SnapshotItem));
	}

	private CssValue GetResultType(XPathResult result)
	{
		// ResultType is cast to ushort before elfy, so the script receives its numeric value
		// rather than the enum.
		return elfy((ushort)result.ResultType);
	}

	private CssValue GetNumberValue(XPathResult result)
	{
		return elfy(result.NumberValue);
	}

	private CssValue GetStringValue(XPathResult result)
	{
		return elfy(result.StringValue);
	}

	private CssValue GetBooleanValue(XPathResult result)
	{
		return elfy(result.BooleanValue);
	}

	private CssValue GetSingleNodeValue(XPathResult result)
	{
		FormInfo value = result.SingleNodeValue;
		if (value == null)
		{
			return null;
		}
		return CollectionWrapperFactory.eyxp(value, eeiq()).eyxn();
	}

	private CssValue GetInvalidIteratorState(XPathResult result)
	{
		return elfy(result.InvalidIteratorState);
	}

	private CssValue GetSnapshotLength(XPathResult result)
	{
		return elfy(result.SnapshotLength);
	}

	private CssValue IterateNext(XPathResult result, CssValue[] arguments)
	{
		// IterateNext ignores its arguments and calls cohk again on every invocation. A null from
		// cohk goes back to the script as null.
		FormInfo value = result.cohk();
		if (value == null)
		{
			return null;
		}
		return CollectionWrapperFactory.eyxp(value, eeiq()).eyxn();
	}

	private CssValue SnapshotItem(XPathResult result, CssValue[] arguments)
	{
		// Convert.ChangeType to int rounds to the nearest integer with ties to even, so 1.5 and
		// 2.5 both become 2. It throws OverflowException outside the int range, and a missing
		// argument throws IndexOutOfRangeException.
		int index = (int)Convert.ChangeType(arguments[0].aalw(), typeof(int));
		FormInfo value = result.cohl(index);
		if (value == null)
		{
			return null;
		}
		return CollectionWrapperFactory.eyxp(value, eeiq()).eyxn();
	}
}
