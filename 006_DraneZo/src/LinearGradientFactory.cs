/*
 * Claims attributes that begin with a decoded keyword, registers itself under that same keyword,
 * and hands the text after the first ten characters to ParseDefinition, then returns null.
 */
using System;
using System.Collections.Generic;

internal sealed partial class LinearGradientFactory : LocalizedParser
{
	public override ParseResult Parse(string attribute_)
	{
		this.ParseDefinition(attribute_.Substring(10));
		return null;
	}

	public override bool CanParse(string attribute_)
	{
		return attribute_.StartsWith(StringDecoder2.DecodeString(1579454262));
	}

	internal override void Register(Dictionary<string, LocalizedParser> gradients)
	{
		gradients.Add(StringDecoder2.DecodeString(1579454262), this);
	}
}
