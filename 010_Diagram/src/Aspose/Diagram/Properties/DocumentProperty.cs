using System;

namespace Aspose.Diagram.Properties
{
	/// <summary> A document metadata property.
	/// </summary>
	public class DocumentProperty
	{
		/// <summary>
		/// Gets the property name.
		/// </summary>
		public string Name
		{
			get
			{
				return propName;
			}
		}
		/// <summary>
		/// Gets or sets the property value.
		/// </summary>
		public object Value
		{
			get
			{
				return propValue;
			}
			
			set
			{
				// Null is rejected here, but the constructor stores its value without this check.
				if (value == null)
				{
					throw new System.ArgumentNullException(StringTable.GetString2(-231396445));
				}
				this.propValue = value;
			}
			
		}
		/// <summary>
		/// Determines whether this value is linked to content
		///</summary>
		public bool IsLinkedToContent
		{
			get
			{
				return Source != null;
			}
		}
		/// <summary>
		/// Gets the property source.
		///</summary>
		public string Source
		{
			get
			{
				// Scans the owning collection for a linked entry whose base id equals this id;
				// that entry's value is taken as the source name, so it must be a string.
				for (int k = 0; k < owner.Count; k++)
				{
					DocumentProperty v = owner[k];
					if (v.IsLinked() && v.GetBaseId() == GetId())
						return (string) v.Value;
				}
				
				// Null when nothing links here, which makes IsLinkedToContent false.
				return null;
			}
		}
		/// <summary>
		/// Determines whether the property name was generated.
		/// </summary>
		public bool IsGeneratedName
		{
			get
			{
				return isGeneralName;
			}
		}
		
		internal int GetId()
		{
			return indexValue;
		}
		
		internal int GetBaseId()
		{
			// Clears the link flag (bit 24, value 16777216) and keeps every other bit, so a linked
			// entry's id maps back to the id of the entry it links to.
			return indexValue & - 16777217;
		}
		
		internal bool IsLinked()
		{
			// Bit 24 marks an entry that holds the link to another entry, rather than a value of
			// its own.
			return !((indexValue & 16777216) == 0);
		}

		[System.Diagnostics.DebuggerBrowsable((System.Diagnostics.DebuggerBrowsableState.Never))]
		private DocumentPropertyCollection owner;
		
		internal PropertyOwner GetPropertyOwner()
		{
			return propertyOwner;
		}
		
		[System.Diagnostics.DebuggerBrowsable((System.Diagnostics.DebuggerBrowsableState.Never))]
		private PropertyOwner propertyOwner;
		
		[System.Diagnostics.DebuggerBrowsable((System.Diagnostics.DebuggerBrowsableState.Never))]
		private int indexValue;
		
		[System.Diagnostics.DebuggerBrowsable((System.Diagnostics.DebuggerBrowsableState.Never))]
		private string propName;
		
		[System.Diagnostics.DebuggerBrowsable((System.Diagnostics.DebuggerBrowsableState.Never))]
		private object propValue;
		
		[System.Diagnostics.DebuggerBrowsable((System.Diagnostics.DebuggerBrowsableState.Never))]
		private bool isGeneralName;
		
		internal DocumentProperty(DocumentPropertyCollection owner, PropertyOwner propertyOwner, int index, string name, object value, bool name_generated)
		{
			this.owner = owner;
			this.propertyOwner = propertyOwner;
			this.indexValue = index;
			this.propName = name;
			this.propValue = value;
			this.isGeneralName = name_generated;
		}
		
		/// <summary> Converts the value to an integer.
		/// </summary>
		public int ToInt()
		{
			// A UInt32 is unboxed first, because unboxing straight to int would throw; values
			// above int.MaxValue wrap to negative.
			if (this.Value is System.UInt32)
				return (int)(System.UInt32) this.Value;

			// Any other boxed type but Int32 throws InvalidCastException.
			return (int) this.Value;
		}
		
		internal long ToLong()
		{
			// UInt32 widens to long without loss.
			if (this.Value is System.UInt32)
				return (long)(System.UInt32) this.Value;

			return (long) ((System.Int32) this.Value);
		}
		
		/// <summary> Converts the value to a floating point double.
		/// </summary>
		public double ToDouble()
		{
			// Unboxing needs an exact Double; a boxed int or float throws.
			return (double) this.Value;
		}
		
		/// <summary> Converts the value to a date.
		/// </summary>
		public System.DateTime ToDateTime()
		{
			if (this.Value is System.DateTime)
				return (System.DateTime) this.Value;
			
			// A non-date value yields the current time instead of throwing.
			return System.DateTime.Now;
		}
		
		/// <summary> Converts the value to a boolean.
		/// </summary>
		public bool ToBool()
		{
			return (bool) this.Value;
		}
	}
}
