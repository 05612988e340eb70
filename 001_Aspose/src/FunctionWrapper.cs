/*
 * Holds a required ObjectIdentifier and an optional parent WritableContent, and Open encodes them
 * as a DerSequence of one or two elements. The static Wrap methods return an existing
 * FunctionWrapper unchanged, or build a new one around what Asn1Collection produces from an
 * object, a stream or an item.
 */
using System;

internal class FunctionWrapper : WritableContent
{
	private readonly ObjectIdentifier identifier;

	private readonly WritableContent parent;

	public FunctionWrapper(ObjectIdentifier x) : this(x, null)
	{
	}

	public FunctionWrapper(ObjectIdentifier x, WritableContent parent)
	{
	  if (x == null)
	  {
		throw new ArgumentNullException("select");
	  }
	  identifier = x;
	  this.parent = parent;
	}

	public static FunctionWrapper Wrap(object value)
	{
	  // A null value gives null, whereas the WritableContent overload throws on null.
	  if (value == null)
	  {
		return null;
	  }
	  FunctionWrapper wrapper = value as FunctionWrapper;
	  if (wrapper != null)
	  {
		return wrapper;
	  }
	  return new FunctionWrapper(Asn1Collection.FromObject(value));
	}

	public static FunctionWrapper Wrap(CellRangeExpression expression, bool explicitly)
	{
	  return new FunctionWrapper(Asn1Collection.FromStream(expression, explicitly));
	}

	public static FunctionWrapper Wrap(WritableContent obj)
	{
	  if (obj == null)
	  {
		throw new ArgumentNullException("obj");
	  }
	  FunctionWrapper wrapper = obj as FunctionWrapper;
	  if (wrapper != null)
	  {
		return wrapper;
	  }
	  Asn1Collection collection = Asn1Collection.FromItem(obj);
	  if (collection != null)
	  {
		return new FunctionWrapper(collection);
	  }
	  // Null when Asn1Collection.FromItem returns null, so callers must check the result.
	  return null;
	}

	public static FunctionWrapper WrapRaw(CellRangeExpression expression, bool explicitly)
	{
	  return new FunctionWrapper(Asn1Collection.FromStreamOptional(expression, explicitly));
	}

	public virtual ObjectIdentifier GetExpression()
	{
	  return identifier;
	}

	public virtual WritableContent GetParent()
	{
	  return parent;
	}

	public override BinaryObject Open()
	{
	  if (parent != null)
	  {
		// A null parent is simply left out of the sequence.
		return new DerSequence(identifier, parent);
	  }
	  return new DerSequence(identifier);
	}
}
