using System;
using DraneZo.Tagged;

namespace DraneZo.LogicalStructure
{
	/// <summary>
	/// Represents attributes serving <see cref="T:DraneZo.LogicalStructure.StructureAttributeCollection" /> attachment element data.
	/// <para>Use to add or get the attribute items of the specified standard owner.</para>
	/// <para>See The ISO 32000 document: "14.8.5.5 Attributes", "14.8.5.6 Attribute owners" to get the information about attributes.</para>
	/// <para>Also, see The ISO 32000 document: "14.8.5.5.2 Layout attributes", "14.9.2 Standard structure attribute owners" and "14.8.5.5.3 Other standard attribute owners"
	/// to get the information about all standard owners and attributes that can be added to the attributes.</para>
	/// </summary>
	/// <seealso cref="T:DraneZo.LogicalStructure.StructureAttributes" />
	/// <seealso cref="T:DraneZo.LogicalStructure.StructureAttribute" />
	/// <seealso cref="T:DraneZo.LogicalStructure.AttributeKey" />
	/// <seealso cref="T:DraneZo.LogicalStructure.AttributeName" />
	public partial class StructureAttributes
	{
		private StructureElement owner;

		private INamedNodeCollection dictionary;

		/// <summary>
		/// Initializes a new instance of the <see cref="T:DraneZo.LogicalStructure.StructureAttributes" /> class.
		/// </summary>
		internal StructureAttributes(INamedNodeCollection attributes, StructureElement owner)
		{
			this.owner = owner;
			if (attributes != null)
			{
				dictionary = attributes;
				if (!dictionary.Contains(StringTable.bcuv(516134128)))
				{
					dictionary.Set(StringTable.bcuv(516134128), new PdfName(this.owner.DefaultAttributeOwner.ToString()));
				}
			}
			else
			{
				dictionary = new ExtGStateDictionary(this.owner.hgdd());
				dictionary.Set(StringTable.bcuv(516134128), new PdfName(this.owner.DefaultAttributeOwner.ToString()));
			}
		}

		internal INamedNodeCollection GetAttributeMap()
		{
			return dictionary;
		}

		internal void SetAttributeMap(INamedNodeCollection value)
		{
			dictionary = value;
		}

		/// <summary>
		/// Gets the owner standard of current attribute collection.
		/// </summary>
		/// <value>
		/// The <see cref="T:DraneZo.LogicalStructure.AttributeOwnerStandard" /> owner of current attributes.
		/// </value>
		public AttributeOwnerStandard Owner => (AttributeOwnerStandard)akg.aows(dictionary[StringTable.bcuv(516134128)], null);

		/// <summary>Get the <see cref="T:DraneZo.LogicalStructure.StructureAttribute" /> by specified key.</summary>
		/// <param name="key">The <see cref="T:DraneZo.LogicalStructure.AttributeKey" /> key of attribute.</param>
		/// <returns>The attribute found by specified key or empty attribute.</returns>
		public StructureAttribute GetAttribute(AttributeKey key)
		{
			// HasAttribute throws for a key of another owner, so a mismatched key never yields an
			// empty attribute.
			if (HasAttribute(key))
			{
				return new StructureAttribute(key, dictionary[key.Key]);
			}
			// An absent key gives an attribute without a value rather than null.
			return new StructureAttribute(key);
		}

		internal bool HasAttribute(AttributeKey key)
		{
			if (key.Owner != Owner)
			{
				throw new TaggedException(vjt.fsxs, key.Owner.Owner, Owner.Owner);
			}
			return dictionary.Contains(key.Key);
		}

		/// <summary>Set the attribute of the collection.</summary>
		/// <param name="attribute">The attribute of current collection to set.</param>
		/// <exception cref="T:DraneZo.Tagged.TaggedException"></exception>
		public void SetAttribute(StructureAttribute attribute)
		{
			AttributeName courattributename = null;
			string courstring = null;
			double? courdouble = null;
			IDocumentNode courobj;
			// Keys of one owner must not be written into another owner's dictionary.
			if (attribute.Key.Owner != Owner)
			{
				throw new TaggedException(vjt.fsxs, attribute.Key.Owner.Owner, Owner.Owner);
			}
			if (!attribute.IsInitializedValue)
			{
				throw new TaggedException(vjt.fsxv);
			}
			// Value kinds are tried in a fixed order: name, string, number, name array, number
			// array. The first one present is written, and an attribute with none of them stores a
			// null object.
			AttributeName courattributename2 = attribute.GetNameValue();
			if (courattributename2 != null)
			{
				courattributename = courattributename2;
				courobj = new PdfName(courattributename.Name);
			}
			else
			{
				string courstring2 = attribute.GetStringValue();
				if (courstring2 != null)
				{
					courstring = courstring2;
					courobj = new ContentStream2(owner.hgdd(), courstring);
				}
				else
				{
					double? numberValue = attribute.GetNumberValue();
					if (numberValue.HasValue)
					{
						courdouble = numberValue;
						courobj = new PdfNumber(courdouble.Value);
					}
					else
					{
						AttributeName[] names;
						if ((names = attribute.GetArrayValue()) != null)
						{
							PdfArray nameArray = new PdfArray(owner.hgdd());
							AttributeName[] array = names;
							foreach (AttributeName name in array)
							{
								if (name != null)
								{
									nameArray.Put(new PdfName(name.Name));
								}
								else
								{
									// Null items become null objects, so positions match the
									// source array: {A, null, B} is written as [/A null /B].
									nameArray.Put(new PdfNull());
								}
							}
							courobj = nameArray;
						}
						else
						{
							double?[] numbers;
							if ((numbers = attribute.GetArrayNumberValue()) != null)
							{
								PdfArray numberArray = new PdfArray(owner.hgdd());
								double?[] array2 = numbers;
								foreach (double? number in array2)
								{
									if (number.HasValue)
									{
										numberArray.Put(new PdfNumber(number.Value));
									}
									else
									{
										numberArray.Put(new PdfNull());
									}
								}
								courobj = numberArray;
							}
							else
							{
								courobj = new PdfNull();
							}
						}
					}
				}
			}
			// Replaces any value already stored under this key.
			dictionary.Set(attribute.Key.Key, courobj);
		}
	}
}
