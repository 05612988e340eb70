/*
 * Represents a CSS rule as a selector group plus a declaration collection and writes it out as
 * text. Any selector is normalised through SelectorGroup.Convert, and null selectors or
 * declarations are rejected. Serialization writes the indentation, the selector, an opening
 * resolved string, each declaration, and a closing resolved string. Equality compares selectors
 * through StyleValueComparer and declarations with Equals.
 */
using System;
using System.IO;
using System.Text;

/// <summary>
/// A CSS rule: a selector with its declarations.
/// </summary>
internal sealed class StyleBlock : ChainNodeBase, Element2, IStringSerializable, IEquatable<StyleBlock>
{
	private SelectorGroup selectors;
	private DeclarationCollection declarations;

	public StyleBlock(ISelector selector, DeclarationCollection declarations)
	{
		if (selector == null)
		{
			throw new ArgumentNullException(StringResolver.bsm(-1069124421));
		}
		if (declarations == null)
		{
			throw new ArgumentNullException(StringResolver.bsm(-1069124432));
		}
		selectors = SelectorGroup.Convert(selector);
		this.declarations = declarations;
	}

	/// <summary>
	/// Gets the selector.
	/// </summary>
	public ISelector GetSource()
	{
		return selectors;
	}

	/// <summary>
	/// Sets the selector.
	/// </summary>
	public void SetSource(ISelector selector)
	{
		if (selector == null)
		{
			throw new ArgumentNullException(StringResolver.bsm(-1069124531));
		}
		selectors = SelectorGroup.Convert(selector);
	}

	/// <summary>
	/// Gets the declarations.
	/// </summary>
	public DeclarationCollection GetContents()
	{
		return declarations;
	}

	/// <summary>
	/// Sets the declarations.
	/// </summary>
	public void SetContents(DeclarationCollection value)
	{
		if (value == null)
		{
			throw new ArgumentNullException(StringResolver.bsm(-1069124518));
		}
		declarations = value;
	}

	public string Serialize(ISerializationOptions options)
	{
		// The builder comes from a shared pool. The writer is disposed before the builder is
		// released, and Release returns the text.
		StringBuilder builder = StringBuilderPool.Acquire();
		using (StringWriter writer = new StringWriter(builder))
		{
			SerializeTo(options, writer);
		}
		return StringBuilderPool.Release(builder);
	}

	public void SerializeTo(ISerializationOptions options, TextWriter writer)
	{
		// Pretty printing indents with one tab fewer than the depth the inherited method reports;
		// otherwise the indent is empty.
		string indent = options.IsPrettyPrint() ? new string('\t', __n7276834438d2e80284304dbc() - 1) : string.Empty;
		writer.Write(indent);
		writer.Write(GetSource().ToString());
		writer.Write(StringResolver.bsm(-1069069167));
		// An empty rule writes a bare '}' straight after the opening text, with no line break and
		// no closing string.
		if (declarations.IsEmpty())
		{
			writer.Write('}');
			return;
		}
		if (options.IsPrettyPrint())
		{
			writer.WriteLine();
		}
		// Each declaration is preceded by the same indent and serializes itself into the same
		// writer.
		foreach (IOptionalValue declaration in declarations)
		{
			writer.Write(indent);
			((IStringSerializable)declaration).SerializeTo(options, writer);
		}
		writer.Write(indent);
		writer.Write(StringResolver.bsm(-1069069123));
	}

	internal static bool AreEqual(StyleBlock first, StyleBlock second)
	{
		// The same reference, including two nulls, counts as equal; exactly one null does not.
		if (ReferenceEquals(first, second))
		{
			return true;
		}
		if (first == null || second == null)
		{
			return false;
		}
		if (!StyleValueComparer.AreEqual(first.GetSource(), second.GetSource()))
		{
			return false;
		}
		if (!first.GetContents().Equals(second.GetContents()))
		{
			return false;
		}
		return true;
	}

	public bool Equals(StyleBlock other)
	{
		return AreEqual(this, other);
	}

	public override bool Equals(object obj)
	{
		if (obj == null)
		{
			return false;
		}
		if (ReferenceEquals(this, obj))
		{
			return true;
		}
		return obj is StyleBlock && Equals((StyleBlock)obj);
	}
}
