/*
 * Binds script calls on an ElementNode. RegisterEntries adds four read-write names, and
 * InvokeMethod maps a method name to an ElementNode call. Dispatch first hashes the name with
 * HashCalculator.bbda to pick a case, then compares the full string. An unknown name, or a
 * different name with a matching hash, therefore throws LookupException.
 */
using System;

internal sealed class ElementMethodBinder : AttributeBinderBase
{
	private static readonly Type targetType;

	static ElementMethodBinder()
	{
		targetType = typeof(ElementNode);
	}

	public override void RegisterEntries()
	{
		elrs(ResourceStrings.yfi(990261335), AttributeFlags.ReadWrite);
		elrs(ResourceStrings.yfi(990771192), AttributeFlags.ReadWrite);
		elrs(ResourceStrings.yfi(990109054), AttributeFlags.ReadWrite);
		elrs(ResourceStrings.yfi(990425675), AttributeFlags.ReadWrite);
	}

	public override Type TargetType()
	{
		return targetType;
	}

	protected override Type ProviderType()
	{
		return ElementSupport.dlbi;
	}

	protected override AttributeNode InvokeMethod(string methodName, AttributeNode target, AttributeNode[] arguments)
	{
		ElementNode element = (ElementNode)target.aalw();
		switch (HashCalculator.bbda(methodName))
		{
		case 1004589009u:
			if (!(methodName == ResourceStrings.yfi(990261427)))
			{
				throw new LookupException(ResourceStrings.yfi(990261487));
			}
			// buqy takes the first argument through afll, while bura and burc take the argument's
			// ToString text.
			element.buqy(arguments[0].afll());
			break;
		case 2435123967u:
			if (!(methodName == ResourceStrings.yfi(990261405)))
			{
				throw new LookupException(ResourceStrings.yfi(990261487));
			}
			element.bura(arguments[0].ToString());
			break;
		case 3118792910u:
			if (!(methodName == ResourceStrings.yfi(990261379)))
			{
				throw new LookupException(ResourceStrings.yfi(990261487));
			}
			return cqmt(element.burb());
		case 1457600882u:
			if (!(methodName == ResourceStrings.yfi(990261501)))
			{
				throw new LookupException(ResourceStrings.yfi(990261487));
			}
			element.burc(arguments[0].ToString());
			break;
		case 3584675115u:
			if (!(methodName == ResourceStrings.yfi(990261423)))
			{
				throw new LookupException(ResourceStrings.yfi(990261487));
			}
			return cqmt(element.buqz());
		case 2288413965u:
			if (!(methodName == ResourceStrings.yfi(990857262)))
			{
				throw new LookupException(ResourceStrings.yfi(990261487));
			}
			// This name and the one in the first case both call buqy with the converted first
			// argument, so either name has the same effect.
			element.buqy(arguments[0].afll());
			break;
		case 3844420137u:
			if (!(methodName == ResourceStrings.yfi(990857278)))
			{
				throw new LookupException(ResourceStrings.yfi(990261487));
			}
			return cqmw(element.buqx());
		case 1465882933u:
			if (!(methodName == ResourceStrings.yfi(990261319)))
			{
				throw new LookupException(ResourceStrings.yfi(990261487));
			}
			// Like the case above, this name returns cqmw of buqx, so two names read the same
			// value.
			return cqmw(element.buqx());
		default:
			throw new LookupException(ResourceStrings.yfi(990261487));
		}
		// Cases that call a void member break out to here instead of returning. The script then
		// receives the result of base.InvokeMethod for the same name and arguments.
		return base.InvokeMethod(methodName, target, arguments);
	}
}
