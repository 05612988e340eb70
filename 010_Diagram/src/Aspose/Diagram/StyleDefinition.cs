/*
 * Data holder for one style entry: font, margin, alignment, color, language and descriptive
 * strings, plus a kind, a tag, and two lazily created Hashtables of attributes and properties.
 * HasData reports whether the tag or either table carries anything.
 */
using System.Collections;

namespace Aspose.Diagram
{
	internal sealed class StyleDefinition
	{
		internal DocumentNode2 Owner;
		/// <summary>
		/// Starts at -1000 until a caller assigns it.
		/// </summary>
		internal double Threshold = -1000;
		internal string FontName;
		internal string FontFamily;
		internal double[] Margins;
		internal string Alignment;
		internal string Color;
		internal string Language;
		internal string Fallback;
		internal string Label;
		internal string Description;
		internal string Comment;
		internal bool IsDefault;
		internal Aspose.Diagram.Style Style;
		private string kind;
		internal string Reference;
		internal string Tag;
		internal System.Collections.Hashtable Attributes;
		internal System.Collections.Hashtable Properties;

		internal StyleDefinition(DocumentNode2 owner)
		{
			this.Owner = owner;
		}

		internal string GetKind()
		{
			return this.kind;
		}

		internal void SetKind(string value)
		{
			this.kind = value;
			// A kind matching one string-table entry sets IsDefault. Any other kind leaves
			// IsDefault as it was, so this method never clears it.
			if (value == StringTable.GetString2(-231427594))
			{
				this.IsDefault = true;
			}
		}

		internal System.Collections.Hashtable EnsureAttributes()
		{
			if (this.Attributes == null)
			{
				this.Attributes = new System.Collections.Hashtable();
			}
			return this.Attributes;
		}

		internal void AssignProperties(System.Collections.Hashtable value)
		{
			this.Properties = value;
		}

		internal System.Collections.Hashtable EnsureProperties()
		{
			if (this.Properties == null)
			{
				this.Properties = new System.Collections.Hashtable();
			}
			return this.Properties;
		}

		internal void ReplaceProperties(System.Collections.Hashtable value)
		{
			this.Properties = value;
		}

		/// <summary>
		/// Adds the key or overwrites its value, so each key holds only the latest value.
		/// </summary>
		internal void SetProperty(string key, string value)
		{
			if (this.EnsureProperties().ContainsKey(key))
			{
				this.EnsureProperties()[key] = value;
			}
			else
			{
				this.EnsureProperties().Add(key, value);
			}
		}

		internal bool HasData()
		{
			// Only the tag, properties and attributes count; the font, color and other fields are
			// ignored.
			return !string.IsNullOrEmpty(this.Tag) || (this.Properties != null && this.Properties.Count > 0) || (this.Attributes != null && this.Attributes.Count > 0);
		}
	}
}
