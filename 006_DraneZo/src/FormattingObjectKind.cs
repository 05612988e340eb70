/*
 * Fixed enumeration of seven formatting-object kinds, all created in the static constructor. Each
 * kind gets a name from StringTable5 and a PropertyId stored at the same position in parallel
 * arrays. The instances array holds the seven shared objects, and FromName and FromCode scan it in
 * order. ReadResolve maps any object back to the shared instance with the same name.
 */
using System;

internal sealed partial class FormattingObjectKind : EnumerationBase
{
	/// <summary>
	/// Position i in names, in propertyIds and in instances all refer to the kind created with code
	/// i, for i from 0 to 6.
	/// </summary>
	private static string[] names;
	private static PropertyId[] propertyIds;
	public static FormattingObjectKind Float;
	public static FormattingObjectKind InlineContainer;
	public static FormattingObjectKind IndexPageCitationRangeSeparator;
	public static FormattingObjectKind KeepWithPrevious;
	public static FormattingObjectKind InstreamForeignObject;
	public static FormattingObjectKind PageSequenceWrapper;
	public static FormattingObjectKind HyphenationLadderCount;
	private static FormattingObjectKind[] instances;

	static FormattingObjectKind()
	{
		string[] nameArray = new string[7];
		nameArray[0] = StringTable5.Lookup(-844747028);
		nameArray[1] = StringTable5.Lookup(-844740331);
		nameArray[2] = StringTable5.Lookup(-844740328);
		nameArray[3] = StringTable5.Lookup(-844740309);
		nameArray[4] = StringTable5.Lookup(-844740289);
		nameArray[5] = StringTable5.Lookup(-844740158);
		nameArray[6] = StringTable5.Lookup(-844740116);
		names = nameArray;
		PropertyId[] idArray = new PropertyId[7];
		idArray[0] = PropertyId.PR_FLOAT;
		idArray[1] = PropertyId.FO_INLINE_CONTAINER;
		idArray[2] = PropertyId.FO_INDEX_PAGE_CITATION_RANGE_SEPARATOR;
		idArray[3] = PropertyId.PR_KEEP_WITH_PREVIOUS;
		idArray[4] = PropertyId.FO_INSTREAM_FOREIGN_OBJECT;
		idArray[5] = PropertyId.FO_PAGE_SEQUENCE_WRAPPER;
		idArray[6] = PropertyId.PR_HYPHENATION_LADDER_COUNT;
		propertyIds = idArray;
		Float = new FormattingObjectKind(0);
		InlineContainer = new FormattingObjectKind(1);
		IndexPageCitationRangeSeparator = new FormattingObjectKind(2);
		KeepWithPrevious = new FormattingObjectKind(3);
		InstreamForeignObject = new FormattingObjectKind(4);
		PageSequenceWrapper = new FormattingObjectKind(5);
		HyphenationLadderCount = new FormattingObjectKind(6);
		FormattingObjectKind[] kindArray = new FormattingObjectKind[7];
		kindArray[0] = Float;
		kindArray[1] = InlineContainer;
		kindArray[2] = IndexPageCitationRangeSeparator;
		kindArray[3] = KeepWithPrevious;
		kindArray[4] = InstreamForeignObject;
		kindArray[5] = PageSequenceWrapper;
		kindArray[6] = HyphenationLadderCount;
		instances = kindArray;
	}

	public static FormattingObjectKind FromName(string name)
	{
		// Matching ignores case through ToLower on both sides. A null name throws
		// NullReferenceException here, and a name with no match throws ArgumentException carrying
		// the name.
		string aLower = name.ToLower();
		for (int cnt = 0; cnt < instances.Length; ++cnt)
		{
			if (instances[cnt].getName().ToLower() == aLower)
			{
				return instances[cnt];
			}
		}
		throw new ArgumentException(StringTable5.Lookup(-843824165) + name);
	}

	/// <summary>
	/// Scans every instance for a matching getIndex(); a code with no match, such as 7, throws
	/// ArgumentException.
	/// </summary>
	public static FormattingObjectKind FromCode(int code)
	{
		for (int cnt = 0; cnt < instances.Length; ++cnt)
		{
			if (instances[cnt].getIndex() == code)
			{
				return instances[cnt];
			}
		}
		throw new ArgumentException(StringTable5.Lookup(-843824165) + code);
	}

	/// <summary>
	/// Returns the static instance whose name equals this object's name, so a separate object with
	/// an equal name resolves to the shared one.
	/// </summary>
	private object ReadResolve()
	{
		return FromName(getName());
	}

	/// <summary>
	/// The display name is a prefix from StringTable5 followed by the kind's name.
	/// </summary>
	public string GetDisplayName()
	{
		return StringTable5.Lookup(-843824144) + getName();
	}
}
