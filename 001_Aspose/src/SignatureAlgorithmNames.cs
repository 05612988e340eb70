/// <summary>
/// Turns an algorithm's object identifier into a name string. GetSignatureName first handles two
/// identifiers whose non-default parameters carry a nested digest identifier, naming them by that
/// digest plus a fixed suffix; everything else goes to NamespaceLookup.anhz, with oid.aush() when
/// that returns null. GetAlgorithmName checks a fixed list of identifiers in order, the first match
/// winning, and likewise falls back to aush.
/// </summary>
internal sealed class SignatureAlgorithmNames
{
	private static string GetAlgorithmName(ObjectIdentifier oid)
	{
		if (ChartRecordKeys.mix.IsSameAs(oid))
		{
			return StringTable.xjd(-301380335);
		}
		if (CoreMembers.bzrx.IsSameAs(oid))
		{
			return StringTable.xjd(-301380311);
		}
		if (BinaryKeyProvider.bmmw.IsSameAs(oid))
		{
			return StringTable.xjd(-301777323);
		}
		if (BinaryKeyProvider.bmmt.IsSameAs(oid))
		{
			return StringTable.xjd(-301380314);
		}
		if (BinaryKeyProvider.bmmu.IsSameAs(oid))
		{
			return StringTable.xjd(-301777318);
		}
		if (BinaryKeyProvider.bmmv.IsSameAs(oid))
		{
			return StringTable.xjd(-301426882);
		}
		if (BinaryKeyProvider.bmmx.IsSameAs(oid))
		{
			return StringTable.xjd(-301764802);
		}
		if (BinaryKeyProvider.bmmy.IsSameAs(oid))
		{
			return StringTable.xjd(-301764820);
		}
		if (ShapeKeyTree.SecondGroupSecondKey.IsSameAs(oid))
		{
			return StringTable.xjd(-301764851);
		}
		if (ShapeKeyTree.SecondGroupFirstKey.IsSameAs(oid))
		{
			return StringTable.xjd(-301777284);
		}
		if (ShapeKeyTree.SecondGroupThirdKey.IsSameAs(oid))
		{
			return StringTable.xjd(-301764739);
		}
		if (PropertyKeys.bysa.IsSameAs(oid))
		{
			return StringTable.xjd(-301764772);
		}
		if (FontFormat.bybv.IsSameAs(oid))
		{
			return StringTable.xjd(-301765459);
		}
		if (FontFormat.bybw.IsSameAs(oid))
		{
			return StringTable.xjd(-301765389);
		}
		return oid.aush();
	}

	internal static string GetSignatureName(FunctionWrapper algorithm)
	{
		ObjectIdentifier oid = algorithm.GetExpression();
		WritableContent parameters = algorithm.GetParent();
		// With null or default parameters even the two special identifiers skip the digest naming
		// and take the general lookup below.
		if (!ConversionHelper2.IsNullOrDefault(parameters))
		{
			if (ChartRecordKeys.ChartKey011.IsSameAs(oid))
			{
				FunctionWrapper digest = BorderSpec.FromObject(parameters).GetLineStyle();
				return GetAlgorithmName(digest.GetExpression()) + StringTable.xjd(-301857818);
			}
			if (AttributeKeyProvider.aavp.IsSameAs(oid))
			{
				// Here the parameters themselves are wrapped as the digest, whereas the branch
				// above reads it out of a BorderSpec.
				FunctionWrapper digest = FunctionWrapper.Wrap((object)parameters);
				return GetAlgorithmName(digest.GetExpression()) + StringTable.xjd(-301380410);
			}
		}
		return NamespaceLookup.anhz(oid) ?? oid.aush();
	}
}
