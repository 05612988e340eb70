/*
 * Describes ElementNode3 to the scripting layer. RegisterProperties lists the node's callable
 * members and its read-write or read-only properties, and InvokeElementMember runs a call by name
 * on the node held in the target. Names come from ResourceStrings.yfi and are compared with
 * ordinal string equality in a fixed order, so the first matching branch wins and any other name
 * goes to the base descriptor. The static constructor sets elementType before any instance exists,
 * and GetElementType returns it.
 */
using System.Runtime.CompilerServices;

using DraneZo;

using System.ComponentModel;


using System.Text;

using System;

internal sealed partial class ElementInvoker : ElementDescriptorBase
{
	static ElementInvoker()
	{
		elementType = typeof(ElementNode3);
	}

	/// <summary>
	/// The first seven names go through elrr and the rest through elrs with an access flag. Two of
	/// the elrr names are also handled directly in InvokeElementMember.
	/// </summary>
	public override void RegisterProperties()
	{
		this.elrr(ResourceStrings.yfi(990252898));
		this.elrr(ResourceStrings.yfi(990252880));
		this.elrr(ResourceStrings.yfi(990252864));
		this.elrr(ResourceStrings.yfi(990252977));
		this.elrr(ResourceStrings.yfi(990252973));
		this.elrr(ResourceStrings.yfi(990252957));
		this.elrr(ResourceStrings.yfi(990252938));
		this.elrs(ResourceStrings.yfi(990261335), AttributeFlags.ReadWrite);
		this.elrs(ResourceStrings.yfi(990088958), AttributeFlags.ReadWrite);
		this.elrs(ResourceStrings.yfi(990690060), AttributeFlags.ReadWrite);
		this.elrs(ResourceStrings.yfi(990107941), AttributeFlags.ReadWrite);
		this.elrs(ResourceStrings.yfi(990598924), AttributeFlags.ReadWrite);
		this.elrs(ResourceStrings.yfi(990598896), AttributeFlags.ReadWrite);
		this.elrs(ResourceStrings.yfi(990678469), AttributeFlags.ReadWrite);
		this.elrs(ResourceStrings.yfi(990857391), AttributeFlags.ReadWrite);
		this.elrs(ResourceStrings.yfi(990253029), AttributeFlags.ReadWrite);
		this.elrs(ResourceStrings.yfi(990253013), AttributeFlags.ReadWrite);
		this.elrs(ResourceStrings.yfi(990252993), AttributeFlags.ReadWrite);
		this.elrs(ResourceStrings.yfi(990437285), AttributeFlags.ReadWrite);
		this.elrs(ResourceStrings.yfi(990063975), AttributeFlags.ReadWrite);
		this.elrs(ResourceStrings.yfi(990107759), AttributeFlags.ReadWrite);
		this.elrs(ResourceStrings.yfi(990105978), AttributeFlags.ReadWrite);
		this.elrs(ResourceStrings.yfi(990252819), AttributeFlags.ReadWrite);
		this.elrs(ResourceStrings.yfi(990107740), AttributeFlags.ReadWrite);
		this.elrs(ResourceStrings.yfi(990107719), AttributeFlags.ReadWrite);
		this.elrs(ResourceStrings.yfi(990107722), AttributeFlags.ReadWrite);
		this.elrs(ResourceStrings.yfi(990107837), AttributeFlags.ReadWrite);
		this.elrs(ResourceStrings.yfi(990252606), AttributeFlags.ReadOnly);
		this.elrs(ResourceStrings.yfi(990097068), AttributeFlags.ReadWrite);
		this.elrs(ResourceStrings.yfi(990261446), AttributeFlags.ReadWrite);
		this.elrs(ResourceStrings.yfi(990109036), AttributeFlags.ReadWrite);
		this.elrs(ResourceStrings.yfi(990492677), AttributeFlags.ReadWrite);
		this.elrs(ResourceStrings.yfi(990771192), AttributeFlags.ReadWrite);
		this.elrs(ResourceStrings.yfi(990109054), AttributeFlags.ReadWrite);
		this.elrs(ResourceStrings.yfi(990252810), AttributeFlags.ReadWrite);
		this.elrs(ResourceStrings.yfi(990433282), AttributeFlags.ReadWrite);
		this.elrs(ResourceStrings.yfi(990429507), AttributeFlags.ReadWrite);
		this.elrs(ResourceStrings.yfi(990437358), AttributeFlags.ReadWrite);
		this.elrs(ResourceStrings.yfi(990437339), AttributeFlags.ReadWrite);
		this.elrs(ResourceStrings.yfi(990261446), AttributeFlags.ReadWrite);
		this.elrs(ResourceStrings.yfi(990252586), AttributeFlags.ReadOnly);
	}

	[SpecialName]
	public override Type GetElementType()
	{
		return elementType;
	}

	[SpecialName]
	protected override Type GetFactoryType()
	{
		return ElementSupport.dlbi;
	}

	protected override AttributeNode InvokeElementMember(string name, AttributeNode target, AttributeNode[] arguments)
	{
		// The cast throws InvalidCastException when the target does not hold an ElementNode3.
		ElementNode3 element = (ElementNode3)target.aalw();
		// Two names share this getter. A null result from flcp returns cqmp() instead of passing
		// null to cqmt.
		if (name == ResourceStrings.yfi(990261319) || name == ResourceStrings.yfi(990252853))
		{
			if (element.flcp() != null)
			{
				return cqmt(element.flcp());
			}
			return cqmp();
		}
		// Two names share this setter path. arguments must hold at least one entry, or indexing
		// throws IndexOutOfRangeException.
		if (name == ResourceStrings.yfi(990261427) || name == ResourceStrings.yfi(990252832))
		{
			// A null argument stores nothing new. It runs the djlq/djlr call on ezty() only when
			// flcp is not null, and otherwise does nothing.
			if (arguments[0].aalw() == null)
			{
				if (element.flcp() != null)
				{
					element.ezty().djlr(element.ezty().djlq(qln.efmy()));
				}
			}
			else
			{
				// A non-null argument first runs the same djlq/djlr call when fhsx returns a
				// value. It then stores the text through flcq, unless the text equals one
				// particular resource string, in which case only the first step happens.
				if (element.fhsx(qln.efmy()) != null)
				{
					element.ezty().djlr(element.ezty().djlq(qln.efmy()));
				}
				if (arguments[0].ToString() != ResourceStrings.yfi(990847005))
				{
					element.flcq(arguments[0].ToString());
				}
			}
			return cqmo();
		}
		if (name == ResourceStrings.yfi(990252575))
		{
			btc content = element.flcu();
			// When flcu returns null, nothing is written to a StringBuilder. In that case the
			// caller gets cqmo().
			if (content != null)
			{
				StringBuilder builder = new StringBuilder();
				ScriptObject4.eztr(content, builder);
				return cqmt(builder.ToString());
			}
			return cqmo();
		}
		if (name == ResourceStrings.yfi(990252864))
		{
			element.flcr();
			return cqmo();
		}
		if (name == ResourceStrings.yfi(990252898))
		{
			// With exactly one argument, the second value passed to flcs comes from a resource
			// string. With two or more, arguments[1] is used and any later entries are ignored. An
			// empty array throws IndexOutOfRangeException.
			element.flcs(arguments[0].ToString(), arguments.Length == 1 ? ResourceStrings.yfi(990423249) : arguments[1].ToString());
			return cqmo();
		}
		if (name == ResourceStrings.yfi(990252663))
		{
			return cqmw(element.flco());
		}
		// Names not matched above reach the base descriptor, so any new name must be tested before
		// this line.
		return base.InvokeElementMember(name, target, arguments);
	}
}
