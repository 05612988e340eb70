/*
 * Wraps one PDF attribute dictionary whose "O" entry names its owner, and reads or writes typed
 * entries in it. The constructor makes sure an "O" entry is present, falling back to the parent
 * element's default owner. GetAttribute and SetAttribute both compare the key's owner with that
 * "O" value and throw on a mismatch. SetAttribute turns the attribute's value into a PDF object by
 * trying name, string, number, name array and then number array, in that order.
 */
namespace DraneZo.LogicalStructure
{
	/// <summary>
	/// Class, which represents attributes 
	/// </summary>
	public class StructureAttributes
	{
		/// <summary>
		/// Internal field for parented element.
		/// </summary>
		private StructureElement m_parentedElement;
		/// <summary>
		/// Internal field for all the attributes in the collection.
		/// </summary>
		private INamedNodeCollection m_cosObject;



		#region Constructors

		/// <summary>
		/// Initializes a new instance of the Attribute collection class.
		/// </summary>
		/// <param name='cosObject'>Attribute dictionary</param>
		/// <param name="instanceParentElement">Element</param>

		internal StructureAttributes(INamedNodeCollection cosObject, StructureElement instanceParentElement)
		{
			this.m_parentedElement = instanceParentElement; 
 
			// With no dictionary given, a new one is created and stamped with the parent's default
			// owner, so Owner has an "O" entry to read.
			if(cosObject ==null)
			{
				this.m_cosObject = new PdfDictionary(instanceParentElement.GetContext());
				this.m_cosObject.Set("O",new PdfName(this.m_parentedElement.DefaultAttributeOwner.ToString()));
			}
			else
			{
				this.m_cosObject = cosObject;				 
				// A supplied dictionary without "O" is changed in place, so the caller's
				// dictionary gains the default owner as well.
				if( !this.m_cosObject.Contains("O"))
				{
					this.m_cosObject.Set("O",new PdfName(this.m_parentedElement.DefaultAttributeOwner.ToString()));
				}
			}
		}

		#endregion


		/// <summary>
		/// Gets attribute collection as dictionary
		/// </summary>
		internal INamedNodeCollection GetAttributeDictionary()
		{
			return this.m_cosObject;
		}


		/// <summary>
		///  Sets attribute collection as dictionary
		/// </summary>
		/// <param name='cosObject'>Attribute dictionary</param>

		internal void SetAttributeDictionary(INamedNodeCollection cosObject)
		{
			this.m_cosObject = cosObject;
		}
		#region properties

		/// <summary>
		/// Gets attribute owner
		/// </summary>
		public AttributeOwnerStandard Owner
		{
			get
			{
				return (AttributeOwnerStandard)ElementFactory.GetString(this.m_cosObject["O"], null);
			}
		}
		#endregion

		/// <summary>
		/// Gets the attribute.
		/// </summary>
		/// <param name='key'>Key.</param>


		public StructureAttribute GetAttribute(AttributeKey key)
		{
			// A missing key gives an attribute built from the key alone rather than null.
			if (this.HasAttributeKey(key))
				return new StructureAttribute(key, this.m_cosObject[key.Key]);
			else
				return new StructureAttribute(key);
		}

		internal bool HasAttributeKey(AttributeKey key)
		{
			// Keys from another owner are rejected, and the error carries both owner names, so one
			// dictionary never mixes owners.
			if (key.Owner != this.Owner)
				throw new DraneZo.Tagged.TaggedException(ErrorMessage.DifferentAttributeOwner, key.Owner.Owner, this.Owner.Owner);
			return this.m_cosObject.Contains(key.Key);
		}

		/// <summary>
		/// Sets the attribute.
		/// </summary>
		/// <param name='attribute'>Attribute.</param>

		public void SetAttribute(StructureAttribute attribute)
		{
			if (attribute.Key.Owner != this.Owner)
				throw new DraneZo.Tagged.TaggedException(ErrorMessage.DifferentAttributeOwner, attribute.Key.Owner.Owner, this.Owner.Owner);

			// An attribute whose value was never set cannot be written.
			if (!attribute.IsInitializedValue)
				throw new DraneZo.Tagged.TaggedException(ErrorMessage.AttributeMustHaveValue);

			PdfObject cosObject;
			// The first getter that returns a value decides the PDF type; for example, an
			// attribute holding only a number falls through to PdfNumber.
			var attributeNameValue = attribute.GetNameValue();
			if (attributeNameValue != null)
				cosObject = new PdfName(attributeNameValue.Name);
			else
			{
				var attributeStringValue = attribute.GetStringValue();
				if (attributeStringValue != null)
					cosObject = new PdfString(this.m_parentedElement.GetContext(), attributeStringValue);
				else
				{
					var attributeDoubleValue = attribute.GetNumberValue();
					if (attributeDoubleValue != null)
						cosObject = new PdfNumber((double)attributeDoubleValue);
					else
					{
						var attributeArrayValue = attribute.GetArrayValue();
						if (attributeArrayValue != null)
						{
							PdfArray2 array = new PdfArray2(this.m_parentedElement.GetContext());
							foreach (var attr in attributeArrayValue)
							{
								// Null items become PdfNull so positions are kept; for example,
								// [A, null, B] is written as [/A null /B].
								if (attr != null)
									array.Append(new PdfName(attr.Name));
								else
									array.Append(new PdfNull());
							}
							cosObject = array;
						}
						else
						{
							var arrayDoubleValue = attribute.GetArrayNumberValue();
							if (arrayDoubleValue != null)
							{
								PdfArray2 array = new PdfArray2(this.m_parentedElement.GetContext());
								foreach (var attr in arrayDoubleValue)
								{
									if (attr != null)
										array.Append(new PdfNumber((double)attr));
									else
										array.Append(new PdfNull());
								}
								cosObject = array;
							}
							else
							{
								// If no getter returns a value, the entry is written as PdfNull.
								cosObject = new PdfNull();
							}
						}
					}
				}
			}
			// Setting the key replaces any entry already stored under it.
			this.m_cosObject.Set(attribute.Key.Key, cosObject);
		}
	}
}
