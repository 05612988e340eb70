/*
 * Registers the script-visible members of vcb objects and resolves lookups on them: RegisterFields
 * declares a fixed set of names, CollectKeys adds one read-write key per named child element, and
 * ResolveMember answers one special name and prefixed child names before deferring to the base
 * class.
 */
using System;
using System.Collections.Generic;

internal sealed partial class MemberRegistry : wer
{
	/// <summary>
	/// Set once for the type; GetTargetType returns it.
	/// </summary>
	static MemberRegistry()
	{
		foli = typeof(vcb);
	}

	public override void RegisterFields()
	{
		dsjy(LocalizedStrings.zdm(1906233915));
		dsjy(LocalizedStrings.zdm(1906233879));
		dsjy(LocalizedStrings.zdm(1906233863));
		dsjy(LocalizedStrings.zdm(1906233970));
		// Every name from here on is read-write except the last, which is read-only.
		dsjz(LocalizedStrings.zdm(1905930318), qjg.ReadWrite);
		dsjz(LocalizedStrings.zdm(1905921338), qjg.ReadWrite);
		dsjz(LocalizedStrings.zdm(1905421544), qjg.ReadWrite);
		dsjz(LocalizedStrings.zdm(1905934216), qjg.ReadWrite);
		dsjz(LocalizedStrings.zdm(1905389395), qjg.ReadWrite);
		dsjz(LocalizedStrings.zdm(1905930579), qjg.ReadWrite);
		dsjz(LocalizedStrings.zdm(1905931541), qjg.ReadWrite);
		dsjz(LocalizedStrings.zdm(1905921139), qjg.ReadWrite);
		dsjz(LocalizedStrings.zdm(1905921126), qjg.ReadWrite);
		dsjz(LocalizedStrings.zdm(1905921131), qjg.ReadWrite);
		dsjz(LocalizedStrings.zdm(1905921104), qjg.ReadWrite);
		dsjz(LocalizedStrings.zdm(1905921093), qjg.ReadWrite);
		dsjz(LocalizedStrings.zdm(1905955331), qjg.ReadWrite);
		dsjz(LocalizedStrings.zdm(1905918315), qjg.ReadWrite);
		dsjz(LocalizedStrings.zdm(1905421374), qjg.ReadWrite);
		dsjz(LocalizedStrings.zdm(1905584058), qjg.ReadWrite);
		dsjz(LocalizedStrings.zdm(1905918329), qjg.ReadWrite);
		dsjz(LocalizedStrings.zdm(1905332229), qjg.ReadWrite);
		dsjz(LocalizedStrings.zdm(1905385830), qjg.ReadWrite);
		dsjz(LocalizedStrings.zdm(1905389210), qjg.ReadWrite);
		dsjz(LocalizedStrings.zdm(1905389301), qjg.ReadWrite);
		dsjz(LocalizedStrings.zdm(1905388602), qjg.ReadOnly);
	}

	public override Type GetTargetType()
	{
		return foli;
	}

	protected override Type GetElementType()
	{
		return ElementBindings.elementType;
	}

	protected override void CollectKeys(cff element, Dictionary<string, bool> props)
	{
		foreach (cff current in element.cvox().fxsy())
		{
			if (string.IsNullOrEmpty(current.cvot()))
			{
				continue;
			}
			// The prefix plus the child's cvot() becomes the key; children without a cvot() were
			// skipped above.
			string text = LocalizedStrings.zdm(1905364258) + current.cvot();
			if (element.aqrq().ContainsKey(text))
			{
				continue;
			}
			// props guards against duplicates, so two children sharing a cvot() register the key
			// only once.
			if (!props.ContainsKey(text))
			{
				dsjz(text, qjg.ReadWrite);
				props.Add(text, true);
			}
		}
		base.CollectKeys(element, props);
	}

	protected override nly ResolveMember(string name, nly which, nly[] args)
	{
		// Throws InvalidCastException if the wrapped object is not a vcb.
		vcb target = (vcb)which.Unwrap();
		if (name == LocalizedStrings.zdm(1906237422))
		{
			return duly(target.flyl());
		}

		if (name.StartsWith(LocalizedStrings.zdm(1906237406)))
		{
			// Everything after the first five characters names the child; if cvoj finds none, the
			// lookup falls through to the base resolver.
			string child = name.Substring(5);
			cff member = target.cvoj(child);
			if (member != null)
			{
				return dulv(member, member.GetType());
			}
		}
		return base.ResolveMember(name, which, args);
	}
}
