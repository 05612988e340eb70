/*
 * Wraps one of three forms behind a single choice type: a ByteStreamSource kept as is, or a
 * ByteReader or TaggedValue4 placed in a TaggedObject numbered 0 or 1. FromAsn1Object reverses
 * this, and Open delegates to the wrapped object.
 */
using System;

internal sealed partial class CipherStream3 : WritableContent, IAsn1Choice
   {
   	private readonly WritableContent inner;

   	public CipherStream3(ByteStreamSource sequence)
   	{
   		inner = sequence ?? throw new ArgumentNullException("sequence");
   	}

   	public CipherStream3(ByteReader name)
   	{
   		inner = new TaggedObject(false, 0, name);
   	}

   	public CipherStream3(TaggedValue4 time)
   	{
   		inner = new TaggedObject(false, 1, time);
   	}

   	public static CipherStream3 FromAsn1Object(WritableContent obj)
   	{
   		if (obj == null)
   		{
   			throw new ArgumentNullException("obj");
   		}
   		// The checks run in order: an existing instance, then a ByteStreamSource, then a strict
   		// tagged form matched on 0 or 1.
   		CipherStream3 result = obj as CipherStream3;
   		if (result != null)
   		{
   			return result;
   		}
   		ByteStreamSource tsInstance = ByteStreamSource.GetInstance(obj);
   		if (tsInstance != null)
   		{
   			return new CipherStream3(tsInstance);
   		}
   		CellRangeExpression taggedObject = CellRangeExpression.FromSourceStrict(obj);
   		if (taggedObject != null)
   		{
   			if (taggedObject.MatchesColumn(0))
   			{
   				return new CipherStream3(ByteReader.FromTagged(taggedObject, false));
   			}
   			if (taggedObject.MatchesColumn(1))
   			{
   				return new CipherStream3(TaggedValue4.FromTagged(taggedObject, false));
   			}
   		}
   		// Any other number, or an object of no recognized form, yields null rather than an
   		// exception.
   		return null;
   	}

   	public WritableContent GetInner()
   	{
   		return inner;
   	}

   	public ByteStreamSource AsSequence()
   	{
   		return ByteStreamSource.GetInstance(inner);
   	}

   	public TaggedValue4 AsContentInfo()
   	{
   		return AsTaggedValue();
   	}

   	public override BinaryObject Open()
   	{
   		return inner.Open();
   	}
   }
