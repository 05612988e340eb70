/*
 * Models tags and their attributes for code that builds them incrementally. A TagNode keeps its
 * name in a pooled StringBuilder and a list of AttributeNodes. NewAttribute rents an attribute and
 * makes it CurrentAttribute, so later characters can be appended to its Name and Value. Tags and
 * attributes both cache a NameTable lookup of their name. IsReady returns every attribute to the
 * pool and clears the tag for reuse.
 */
using System;
using System.Text;

internal abstract partial class Node
{
	internal abstract class TagNode : Node
	{
		internal sealed class AttributeNode : Node
		{
			private PoolSet pool;

			public StringBuilder Name;

			public StringBuilder Value;

			private AttributeName2 xmlName;

			public AttributeNode(PoolSet pool)
				: base(HtmlTokenType.Attribute)
			{
				this.pool = pool;
				Name = pool.bzjq().Value();
				Value = pool.bzjq().Value();
			}

			/// <summary>
			/// Looks up Name once; the result stays cached until IsReady clears it.
			/// </summary>
			public AttributeName2 ToXmlName(NameTable nameTable)
			{
				if (xmlName == null)
				{
					xmlName = nameTable.dhpf(Name.ToString());
				}
				return xmlName;
			}

			protected override void Reset()
			{
				pool.bzjw().Value(this);
			}

			public override bool IsReady()
			{
				Name.Length = 0;
				Value.Length = 0;
				xmlName = null;
				return true;
			}

			protected override void ReleaseResources(bool disposing)
			{
				if (disposing)
				{
					pool.bzjq().Value(Name);
					pool.bzjq().Value(Value);
					Name = null;
					Value = null;
					pool = null;
					xmlName = null;
				}
				base.ReleaseResources(disposing);
			}
		}

		internal sealed class TagAttributes : System.Collections.Generic.List<AttributeNode>
		{
			/// <summary>
			/// Compares with string.Equals, so case must match exactly.
			/// </summary>
			public bool ContainsName(string name)
			{
				foreach (AttributeNode attribute in this)
				{
					if (attribute.Name.ToString().Equals(name))
					{
						return true;
					}
				}
				return false;
			}

			public bool MatchesAnyName(string[] names)
			{
				foreach (AttributeNode attribute in this)
				{
					if (ValueMatcher.ContainsIgnoreCase(attribute.Name.ToString(), names))
					{
						return true;
					}
				}
				return false;
			}

			/// <summary>
			/// Returns the value of the first attribute whose name matches exactly, or null when
			/// there is none.
			/// </summary>
			public string GetValue(string name)
			{
				foreach (AttributeNode attribute in this)
				{
					if (attribute.Name.ToString().Equals(name))
					{
						return attribute.Value.ToString();
					}
				}
				return null;
			}
		}

		protected PoolSet pool;

		protected StringBuilder text;

		private AttributeName2 xmlName;

		public AttributeNode CurrentAttribute;

		public bool IsSelfClosing;

		public TagAttributes Attributes;

		protected TagNode(PoolSet pool, HtmlTokenType type)
			: base(type)
		{
			this.pool = pool;
			text = pool.bzjq().Value();
			Attributes = new TagAttributes();
		}

		public string GetText()
		{
			return text.ToString();
		}

		public void SetText(string value)
		{
			text.Length = 0;
			text.Append(value);
			// The whole name changed, so the cached NameTable lookup must be redone.
			xmlName = null;
		}

		public AttributeName2 ToXmlName(NameTable nameTable)
		{
			if (xmlName == null)
			{
				xmlName = nameTable.dhpf(GetText());
			}
			return xmlName;
		}

		public void AppendText(string value)
		{
			text.Append(value);
		}

		/// <summary>
		/// Characters are lowercased as they are appended, e.g. 'D' becomes 'd'; the string
		/// overload appends text unchanged.
		/// </summary>
		public void AppendText(char character)
		{
			if (!char.IsLower(character))
			{
				character = char.ToLower(character);
			}
			text.Append(character);
		}

		public void RemoveDuplicateAttributes(ValidatorBase validator)
		{
			// Keeps the first attribute of each name and removes later ones; names compare
			// case-sensitively.
			System.Collections.Generic.List<string> list = new System.Collections.Generic.List<string>();
			for (int i = 0; i < Attributes.Count; i++)
			{
				string name = Attributes[i].Name.ToString();
				if (list.Contains(name))
				{
					if (validator != null)
					{
						validator.__nd5628ed826273a0f999eade7(new ParseError(2, string.Format(StringTable2.ezih(936515102), name), string.Empty, null, null, new SourceSpan(-1L, -1L, 0L, -1L, null, null)));
					}
					Attributes.RemoveAt(i);
					// Steps back so the element shifted into slot i is examined. Example with
					// names a, b, a: at i=2 the second a is removed and i becomes 1, then the loop
					// ends because Count is now 2.
					i--;
				}
				else
				{
					list.Add(name);
				}
			}
		}

		public AttributeNode NewAttribute()
		{
			// Becomes CurrentAttribute so callers can append to the newest attribute's Name and
			// Value.
			CurrentAttribute = pool.bzjw().Value();
			Attributes.Add(CurrentAttribute);
			return CurrentAttribute;
		}

		public void AddAttribute(string name, string value)
		{
			AttributeNode attribute = NewAttribute();
			attribute.Name.Append(name);
			attribute.Value.Append(value);
		}

		protected override void Reset()
		{
		}

		public override bool IsReady()
		{
			// Each attribute goes back to the pool through its own Reset before the list is
			// cleared.
			foreach (AttributeNode item in Attributes)
			{
				item.Reset();
			}
			Attributes.Clear();
			text.Length = 0;
			CurrentAttribute = null;
			xmlName = null;
			IsSelfClosing = false;
			return true;
		}

		protected override void ReleaseResources(bool disposing)
		{
			if (disposing)
			{
				pool.bzjq().Value(text);
				CurrentAttribute = null;
				xmlName = null;
				pool = null;
			}
		}
	}
}
