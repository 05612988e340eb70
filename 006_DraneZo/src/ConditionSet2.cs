/*
 * Reads a set of condition rules from XML in three stages: the first Parse opens the named entry
 * and hands its stream to the second, which finds the root element and hands it to the third,
 * which collects the rule children through ReadChildren. A missing entry or root yields null
 * rather than an exception.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Xml;

internal sealed class ConditionSet2
{
	private ConditionRule[] rules;

	internal ConditionRule[] GetRules()
	{
		return this.rules;
	}

	internal void SetRules(ConditionRule[] rules)
	{
		this.rules = rules;
	}

	internal static ConditionSet2 Parse(ItemSequence items, string name, string[] paths)
	{
		CipherHeader header = ChildParser.OpenEntry(items, name, paths);
		ConditionSet2 result;
		bool flag = header == null;
		if (flag)
		{
			result = null;
		}
		else
		{
			// The stream is disposed once parsing ends, whether or not it throws.
			using (ResourceStream stream = header.OpenStream())
			{
				ConditionSet2 conditionSet = ConditionSet2.Parse(stream);
				result = conditionSet;
			}
		}
		return result;
	}

	internal static ConditionSet2 Parse(Stream stream)
	{
		XmlDocument xmlDocument = new XmlDocument();
		// With XmlResolver null, Load resolves no external entities or DTDs.
		xmlDocument.XmlResolver = null;
		xmlDocument.Load(stream);
		foreach (object obj in xmlDocument.ChildNodes)
		{
			XmlNode xmlNode = (XmlNode)obj;
			// Matching uses the local name and ignores case and prefix; the first matching
			// top-level node wins.
			bool flag = !xmlNode.LocalName.Equals(StringTable5.Lookup(-844361586), StringComparison.OrdinalIgnoreCase);
			if (!flag)
			{
				ConditionSet2 conditionSet = ConditionSet2.Parse(xmlNode);
				return conditionSet;
			}
		}
		return null;
	}

	internal static ConditionSet2 Parse(XmlNode node)
	{
		ConditionSet2 conditionSet = new ConditionSet2();
		ConditionSet2.ReadChildren(node, conditionSet);
		return conditionSet;
	}

	private static void ReadChildren(XmlNode node, ConditionSet2 target)
	{
		List<ConditionRule> list = new List<ConditionRule>();
		foreach (object obj in ((IEnumerable)node.ChildNodes))
		{
			XmlNode xmlNode = (XmlNode)obj;
			// Other children are skipped; when none match, Rules becomes an empty array rather
			// than null.
			bool flag = !xmlNode.LocalName.Equals(StringTable5.Lookup(-844734266), StringComparison.OrdinalIgnoreCase);
			if (!flag)
			{
				ConditionRule item = ConditionRule.FromXml(xmlNode);
				list.Add(item);
			}
		}
		target.SetRules(list.ToArray());
	}
}
