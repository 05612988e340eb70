/*
 * Wraps one attribute dictionary for a single owner. It turns StructureAttribute objects into PDF
 * values and back. The "O" entry is always present, because the constructor adds it. Both reads
 * and writes reject keys that belong to a different owner.
 */
using DraneZo.Tagged;

namespace DraneZo.LogicalStructure
{
	public class StructureAttributes
	{
		private StructureElement element;

		private INamedObjectCollection dictionary;

		public AttributeOwnerStandard Owner
		{
			get
			{
				return (AttributeOwnerStandard)ValueConverter4.fjsx(dictionary["O"], null);
			}
		}

		/// <summary>
		/// If the supplied dictionary has no "O" entry, one is added using the element's default
		/// owner. With no dictionary, a new one is built with that owner.
		/// </summary>
		internal StructureAttributes(INamedObjectCollection source, StructureElement structureElement)
		{
			element = structureElement;
			if (source != null)
			{
				dictionary = source;
				if (!dictionary.__n2df2806579443dbb33beeca3("O"))
				{
					dictionary.__n0b2088b2941d5cfd5cadc479("O", new PdfName(element.DefaultAttributeOwner.ToString()));
				}
				return;
			}
			dictionary = new PdfDictionary(element.hhdg());
			dictionary.__n0b2088b2941d5cfd5cadc479("O", new PdfName(element.DefaultAttributeOwner.ToString()));
		}

		internal INamedObjectCollection GetDictionary()
		{
			return dictionary;
		}

		internal void SetDictionary(INamedObjectCollection value)
		{
			dictionary = value;
		}

		/// <summary>
		/// Always returns an attribute. When the key is absent, it is an uninitialized one. Unknown
		/// keys still throw from the StructureAttribute constructor.
		/// </summary>
		public StructureAttribute GetAttribute(AttributeKey key)
		{
			if (ContainsAttribute(key))
			{
				return new StructureAttribute(key, dictionary[key.Key]);
			}
			return new StructureAttribute(key, null);
		}

		/// <summary>
		/// Throws rather than returning false when the key's owner differs from this dictionary's
		/// owner.
		/// </summary>
		internal bool ContainsAttribute(AttributeKey key)
		{
			if (key.Owner == Owner)
			{
				return dictionary.__n2df2806579443dbb33beeca3(key.Key);
			}
			throw new TaggedException(ExceptionMessages.dira, new string[2] { key.Owner.Owner, Owner.Owner });
		}

		/// <summary>
		/// The value kind is chosen in the same order as StructureAttribute.ToString. Array entries
		/// that are null become PDF null, so their positions are kept. The result replaces any
		/// existing entry under the key's name.
		/// </summary>
		public void SetAttribute(StructureAttribute attribute)
		{
			if (attribute.Key.Owner != Owner)
			{
				throw new TaggedException(ExceptionMessages.dira, attribute.Key.Owner.Owner, Owner.Owner);
			}
			if (!attribute.IsInitializedValue)
			{
				throw new TaggedException(ExceptionMessages.dird);
			}
			IDocumentObject value;
			AttributeName nameValue = attribute.GetNameValue();
			string stringValue;
			double? numberValue;
			AttributeName[] arrayValue;
			double?[] arrayNumberValue;
			if (nameValue != null)
			{
				value = new PdfName(nameValue.Name);
			}
			else if ((stringValue = attribute.GetStringValue()) != null)
			{
				value = new PdfString(element.hhdg(), stringValue);
			}
			else if ((numberValue = attribute.GetNumberValue()).HasValue)
			{
				value = new PdfNumber(numberValue.Value);
			}
			else if ((arrayValue = attribute.GetArrayValue()) != null)
			{
				DirectPdfArray nameArray = new DirectPdfArray(element.hhdg());
				foreach (AttributeName attributeName in arrayValue)
				{
					if (attributeName != null)
					{
						nameArray.__n015ae0946d4d309b01699e0f(new PdfName(attributeName.Name));
					}
					else
					{
						nameArray.__n015ae0946d4d309b01699e0f(new PdfNull());
					}
				}
				value = nameArray;
			}
			else if ((arrayNumberValue = attribute.GetArrayNumberValue()) != null)
			{
				DirectPdfArray numberArray = new DirectPdfArray(element.hhdg());
				foreach (double? number in arrayNumberValue)
				{
					if (number.HasValue)
					{
						numberArray.__n015ae0946d4d309b01699e0f(new PdfNumber(number.Value));
					}
					else
					{
						numberArray.__n015ae0946d4d309b01699e0f(new PdfNull());
					}
				}
				value = numberArray;
			}
			else
			{
				value = new PdfNull();
			}
			dictionary.__n0b2088b2941d5cfd5cadc479(attribute.Key.Key, value);
		}
	}
}
