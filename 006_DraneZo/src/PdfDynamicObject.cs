/*
 * Exposes an XML text buffer through dynamic member lookup keyed by integer identifier. GetFlags
 * returns either the buffer itself or a binding for one of two callable members, and Invoke runs
 * the call whose identifier matches. SetValue can swap in a different buffer. AppendPair adds one
 * rdf:li field entry to the buffer, and BuildDictionaryText wraps the buffered text in an image
 * entry.
 */
using System;

using System.Text;
using System.ComponentModel.Design;


internal sealed class PdfDynamicObject : DynamicMemberBase
{
	/// <summary>
	/// AppendPair writes to this buffer's StringBuilder and BuildDictionaryText reads it; nothing
	/// here clears it.
	/// </summary>
	public TextAccumulator XmpStructure;

	/// <summary>Initializes a new instance of the
	/// <see cref="PdfDynamicObject" /> class.
	/// </summary>
	public PdfDynamicObject()
	{
		PdfDynamicObject.InitializeContent(this);
	}

	/// <summary>
	/// Ctors the helper.
	/// </summary>
	/// <param name="currentInstance">The current instance.</param>
	protected static void InitializeContent(PdfDynamicObject currentInstance)
	{
		currentInstance.XmpStructure = new TextAccumulator();
	}

	public override object SetValue(string name, int identifier, object value, bool createAtDemand)
	{
		if (identifier == 2123518136)
		{
			// Replacing the accumulator drops earlier pairs from later output, and a value of
			// another non-null type throws InvalidCastException.
			this.XmpStructure = (TextAccumulator)value;
			return value;
		}
		return base.SetValue(name, identifier, value, createAtDemand);
	}

	public override object GetFlags(string name, int identifier, bool createAtDemand, bool searchInRoot, bool isUniqueNameRequired)
	{
		if (identifier == 589990625)
		{
			// The binding carries the same identifier that Invoke switches on, which ties the
			// lookup to the call.
			return new TargetMethodBinding(this, "rdf:type", 589990625);
		}
		if (identifier == 918963578)
		{
			return new TargetMethodBinding(this, "xmlns:xmpG", 918963578);
		}
		if (identifier == 2123518136)
		{
			return this.XmpStructure;
		}
		return base.GetFlags(name, identifier, createAtDemand, searchInRoot, isUniqueNameRequired);
	}

	public override object Invoke(string name, int identifier, object[] arguments)
	{
		switch (identifier)
		{
			case 589990625:
				return this.BuildDictionaryText();
			case 918963578:
				// This case needs at least two arguments and returns null because AppendPair
				// produces no result.
				this.AppendPair(StringOps.ToStringValue(arguments[0]), StringOps.ToStringValue(arguments[1]));
				break;
			default:
				return base.Invoke(name, identifier, arguments);
		}
		return null;
	}

	public override void SetHandler(DynamicArray<string> names)
	{
		names.Add("xmpgimg:image");
		base.SetHandler(names);
	}

	/// <summary>
	/// Adds the simple field.
	/// </summary>
	/// <param name="fieldName">Name of the field.</param>
	/// <param name="fieldValue">The field value.</param>
	public void AppendPair(string fieldName, string fieldValue)
	{
		// Only the field name and value pass through DescribeValue; the surrounding markup is
		// appended as literal text.
		this.XmpStructure.StringBuilder.Append("<rdf:li rdf:parseType=\"Resource\">" + "<xmpG:fieldName>");
		this.XmpStructure.StringBuilder.Append(TextEscaper.DescribeValue(fieldName));
		this.XmpStructure.StringBuilder.Append("</xmpG:fieldName>" + "<xmpG:fieldValue>");
		this.XmpStructure.StringBuilder.Append(TextEscaper.DescribeValue(fieldValue));
		this.XmpStructure.StringBuilder.Append("</xmpG:fieldValue>" + "</rdf:li>");
	}

	/// <summary>
	/// Gets the XML string.
	/// </summary>
	/// <returns>XML String</returns>
	public string BuildDictionaryText()
	{
		return "<rdf:li rdf:parseType=\"Resource\">" + "<rdf:value parseType=\"Resource\">" + "<xmpGImg:format>image/jpeg</xmpGImg:format>" + "<xmpGImg:image>" + TextEscaper.DescribeValue(this.XmpStructure) + "</xmpGImg:image>" + "</rdf:value>" + "</rdf:li>";
	}
}
