/*
 * Collects named child records of a parsed tree node into a lookup keyed by each record's
 * secondary text. ProcessFields walks the children once, registers matching records that have a
 * non-empty secondary text, reports the others, and then drops the child list. It therefore has to
 * run after the children are attached and before FindField is used.
 */
using System;
using System.Collections.Generic;

internal sealed class FormFieldRegistry : TreeNodeBase
{
	public override void ReadIdentity(ParseContext context)
	{
	}

	internal override void ValidateEntry(IViewportInfo element, string name, string value)
	{
		// Only one attribute name is acted on, and only when its value differs from a fixed
		// string; every other entry is ignored.
		if (StringDecoder2.GetString(1580666737).Equals(name) && !value.Equals(StringDecoder2.GetString(1580679896)))
		{
			this.ajwv(element, name, value);
		}
	}

	internal override void ProcessFields()
	{
		if (this.firstChild != null)
		{
			Node10.NodeEnumerator enumerator = this.GetChildCursor();
			while (enumerator.__ndbd22bb0a490819411233f26())
			{
				Node10 node = enumerator.__n184f4530c4f8db7459c1e0ae();
				if (node.ajxd().Equals(StringDecoder2.GetString(1579544521)))
				{
					TextRecord record = (TextRecord)node;
					if (!String.IsNullOrEmpty(record.GetSecondaryText()))
					{
						this.AddField(record);
					}
					else
					{
						this.ajws().__n20a83f8a8bb4198d5f979741(this, record.ajxd(), StringDecoder2.GetString(1580679908), this.ajwk);
					}
				}
			}
		}
		// Cleared even when no child matched, so a second call finds nothing to process.
		this.firstChild = null;
	}

	private void AddField(TextRecord record)
	{
		if (this.fields == null)
		{
			// Created on the first add, so fields stays null for a node with no usable records.
			this.fields = new Dictionary<string, TextRecord>();
		}
		// A duplicate key is reported and the record is not added; the first registration is kept.
		if (this.fields.ContainsKey(record.GetSecondaryText()))
		{
			this.ajws().__n1e1385c6305dc31fddb38d61(this, record.ajxd(), record.GetSecondaryText(), this.ajwk);
			return;
		}
		this.fields.Add(record.GetSecondaryText(), record);
	}

	public override string __n3fabb84777053298af0acb1f()
	{
		return StringDecoder2.GetString(1580633352);
	}

	public override int GetPriority()
	{
		return 13;
	}

	public TextRecord FindField(string name)
	{
		// Returns null while no field has been added; once the map exists, an unknown name makes
		// the indexer throw KeyNotFoundException.
		TextRecord result = null;
		if (this.fields != null)
		{
			result = this.fields[name];
		}
		return result;
	}

	private Dictionary<string, TextRecord> fields;
}
