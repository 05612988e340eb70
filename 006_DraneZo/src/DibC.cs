/*
 * SignatureValue splits an Asn1Node sequence into a tagged first element, a second element and an
 * optional third one, while FileCollection is a plain Collection of IFileInfo that also reports
 * its count as a long.
 */
using System.Collections;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Runtime.CompilerServices;

internal sealed class SignatureValue
{
	private readonly TaggedNode firstValue;

	private readonly Asn1Node secondValue;

	private readonly Asn1Node thirdValue;

	public SignatureValue(Asn1Node valueArray)
	{
		firstValue = new TaggedNode(valueArray[0]);
		secondValue = valueArray[1];
		// Only an exact count of 3 sets thirdValue; with two elements it stays null.
		if (valueArray.GetCount() == 3L)
		{
			thirdValue = valueArray[2];
		}
	}

	public TaggedNode GetFirstValue()
	{
		return firstValue;
	}

	public Asn1Node GetSecondValue()
	{
		return secondValue;
	}
}
internal sealed class FileCollection : Collection<IFileInfo>, IFileList, IEnumerable<IFileInfo>, IEnumerable
{
	[SpecialName]
	public long GetItemCountLong()
	{
		return Count;
	}
}
