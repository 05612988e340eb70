/*
 * Property map that is also a node collection and a string-keyed PdfObject enumeration, adding
 * eleven numbered INumericValue slots, each with its own getter and setter.
 */
using System.Collections.Generic;

namespace DraneZo
{
	internal interface IPropertyMap : Appearance, INamedNodeCollection, PdfObject, INodeContainer, IEnumerable<KeyValuePair<string, PdfObject>>, System.Collections.IEnumerable
	{
		/// <summary>
		/// The slots are separate named method pairs rather than an indexer, so adding a slot means
		/// adding both a getter and a setter to every implementation of this interface.
		/// </summary>
		INumericValue GetSlot1();

		void SetSlot1(INumericValue p0);

		INumericValue GetSlot2();

		void SetSlot2(INumericValue p0);

		INumericValue GetSlot3();

		void SetSlot3(INumericValue p0);

		INumericValue GetSlot4();

		void SetSlot4(INumericValue p0);

		INumericValue GetSlot5();

		void SetSlot5(INumericValue p0);

		INumericValue GetSlot6();

		void SetSlot6(INumericValue p0);

		INumericValue GetSlot7();

		void SetSlot7(INumericValue p0);

		INumericValue GetSlot8();

		void SetSlot8(INumericValue p0);

		INumericValue GetSlot9();

		void SetSlot9(INumericValue p0);

		INumericValue GetSlot10();

		void SetSlot10(INumericValue p0);

		INumericValue GetSlot11();

		void SetSlot11(INumericValue p0);
	}
}
