/*
 * Represents an object-reference element in the structure tree that accepts no children and
 * refuses every tagging call with a TaggedException. The referenced object is read from the
 * element's dictionary under the Obj key. ToString reports that object's number, or NULL when the
 * dictionary or the key is absent.
 */
namespace DraneZo.LogicalStructure;

using DraneZo.Annotations;
using DraneZo.Operators;
using DraneZo.Tagged;

/// <summary>
/// Standard OBJR logical element.
/// Stands for a reference to an object except a marked-content sequence.
/// </summary>
public sealed class OBJRElement : Element
{
	internal IChannelState GetReferencedObject()
	{
		IChannelState refObj = null;

		if (GetObjectInfo().GetDictionary() != null)
		{
			if (GetObjectInfo().GetDictionary().ContainsKey(Constants.Obj))
			{
				refObj = GetObjectInfo().GetDictionary()[Constants.Obj].GetWav();
			}
		}

		return refObj;
	}

	/// <summary>
	/// No child element of any kind is accepted.
	/// </summary>
	internal override bool AllowsChild(Element element)
	{
		return false;
	}

	/// <inheritdoc/>
	public override MCRElement Tag(BDC bdc)
	{
		// Every Tag overload throws the same message, which is built from this element's ToString
		// output.
		throw new TaggedException(MessageTemplate.Message05.Format(new string[] { ToString() }));
	}

	/// <inheritdoc/>
	public override OBJRElement Tag(XForm form)
	{
		throw new TaggedException(MessageTemplate.Message05.Format(new string[] { ToString() }));
	}

	/// <inheritdoc/>
	public override OBJRElement Tag(XImage image)
	{
		throw new TaggedException(MessageTemplate.Message05.Format(new string[] { ToString() }));
	}

	/// <inheritdoc/>
	public override MCRElement Tag(Artifact artifact)
	{
		throw new TaggedException(MessageTemplate.Message05.Format(new string[] { ToString() }));
	}

	/// <inheritdoc/>
	public override OBJRElement Tag(Annotation annotation)
	{
		throw new TaggedException(MessageTemplate.Message05.Format(new string[] { ToString() }));
	}

	/// <summary>
	/// Info about the element.
	/// </summary>
	/// <returns>Info.</returns>
	public override string ToString()
	{
		// The referenced object is looked up twice, once for the null test and once to read its
		// object number.
		return string.Format("OBJRElement [Reference to {0}]{1}", GetReferencedObject() == null ? "NULL" : GetReferencedObject().GetObjectNumber().ToString(), base.ToString());
	}
}
