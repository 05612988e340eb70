/*
 * Sets up a two-keyword table and copies both halves of an animated pair from a source into this
 * updater's pair.
 */
using System.Collections.Generic;
using System;

internal sealed class PairValueUpdater : AnimatedPairBase {
	static PairValueUpdater()
	{
		// Stores the table in AnimatedPairBase.KeywordValues, mapping one decoded keyword to 1 and
		// another to 0. GetKeywordValues returns that same field.
		AnimatedPairBase.KeywordValues = new Dictionary<string, ushort>() { { StringDecoder2.GetString(1580722351), (ushort)1 }, { StringDecoder2.GetString(1580336348), (ushort)0 } };
	}

	protected override Dictionary<string, ushort> GetKeywordValues()
	{
		return AnimatedPairBase.KeywordValues;
	}

	protected override void CopyFrom(Tuple<BlendMode5, SVGAnimatedAngle> source)
	{
		PairValueUpdater self = this;

		BlendMode5 target = self.GetPair().Item1;
		Tuple<BlendMode5, SVGAnimatedAngle> pair = source;
		target.BaseVal = pair.Item1.BaseVal;

		// The angle half is copied through its string form, not by reference.
		self.GetPair().Item2.BaseVal.ValueAsString = source.Item2.BaseVal.ValueAsString;
	}
}
