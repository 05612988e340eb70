/*
 * Holds a character string as raw bytes, taken from a string through TextCodec2.ncm or from a byte
 * array, and derives its encoded forms, equality and hash from those bytes. GetInstance and the
 * Read methods turn other objects or streams into instances through the nested factory. The
 * factory is built with this type and the value 22, which OpenStream and GetEncodedStream also
 * use.
 */
using System;
using System.IO;

internal class GroupInfo : StringValueBase
{
	private readonly byte[] contents;

	public GroupInfo(string tag) : this(tag, false)
	{
	}

	/// <summary>
	/// With strictCheck true, a string that holds any character above U+007F is rejected before
	/// encoding.
	/// </summary>
	public GroupInfo(string tag, bool strictCheck)
	{
		if (tag == null)
		{
			throw new ArgumentNullException("tag");
		}
		if (strictCheck && !GroupInfo.IsIa5String(tag))
		{
			throw new ArgumentException("string contains illegal characters", "tag");
		}
		contents = TextCodec2.ncm(tag);
	}

	public GroupInfo(byte[] tag) : this(tag, true)
	{
	}

	/// <summary>
	/// With clone false the caller's array itself is kept, so later changes to that array show in
	/// this object; WrapBytes uses this path.
	/// </summary>
	internal GroupInfo(byte[] tag, bool clone)
	{
		if (tag == null)
		{
			throw new ArgumentNullException("tag");
		}
		contents = (clone ? ArrayCopier.acrp(tag) : tag);
	}

	/// <summary>
	/// Returns null for null and the same object for a GroupInfo. An IStreamBase that is not a
	/// BinaryObject is accepted only when Open() yields a GroupInfo. A byte array goes through the
	/// factory, with an IOException turned into an ArgumentException, and anything else throws an
	/// ArgumentException.
	/// </summary>
	public static GroupInfo GetInstance(object obj)
	{
		if (obj == null)
		{
			return null;
		}
		GroupInfo text = obj as GroupInfo;
		if (text != null)
		{
			return text;
		}
		IStreamBase wrapper = obj as IStreamBase;
		if (wrapper != null)
		{
			if (!(obj is BinaryObject))
			{
				GroupInfo inner = wrapper.Open() as GroupInfo;
				if (inner != null)
				{
					return inner;
				}
			}
		}
		else
		{
			byte[] array = obj as byte[];
			if (array != null)
			{
				try
				{
					return (GroupInfo)Ia5StringTypeFactory.Instance.CoerceValue(array);
				}
				catch (IOException ex)
				{
					string message = "failed to construct boolean from byte[]: ";
					throw new ArgumentException(message, "obj", ex);
				}
			}
		}
		string unknownMessage = "unknown object in factory: " + StringHelpers.GetTypeName(obj);
		throw new ArgumentException(unknownMessage, "obj");
	}

	public static GroupInfo ReadInstance(CellRangeExpression obj, bool isExplicit)
	{
		return (GroupInfo)Ia5StringTypeFactory.Instance.CoerceExpression(obj, isExplicit);
	}

	/// <summary>
	/// Unlike GetInstance, null throws here, and a value of another type returns null instead of
	/// throwing.
	/// </summary>
	public static GroupInfo GetOptional(WritableContent obj)
	{
		if (obj == null)
		{
			throw new ArgumentNullException("obj");
		}
		GroupInfo result;
		if ((object)(result = (obj as GroupInfo)) != null)
		{
			return result;
		}
		return null;
	}

	public static GroupInfo ReadTolerantInstance(CellRangeExpression obj, bool isExplicit)
	{
		return (GroupInfo)Ia5StringTypeFactory.Instance.RequireExpression(obj, isExplicit);
	}

	public override string GetString()
	{
		return TextCodec2.ncm(contents);
	}

	public byte[] GetOctets()
	{
		return ArrayCopier.acrp(contents);
	}

	internal override IAppendable OpenStream(int index)
	{
		return new ByteBlockRecord(0, 22, contents);
	}

	internal override IAppendable OpenRangeStream(int index, int length, int pad)
	{
		return new ByteBlockRecord(length, pad, contents);
	}

	internal sealed override ComparableEntry GetEncodedStream()
	{
		return new ByteArrayValue(0, 22, contents);
	}

	internal sealed override ComparableEntry GetEncodedRangeStream(int index, int length)
	{
		return new ByteArrayValue(index, length, contents);
	}

	protected override bool AsnEquals(BinaryObject other)
	{
		GroupInfo text = other as GroupInfo;
		return text != null && ArrayCopier.acro(contents, text.contents);
	}

	protected override int AsnHashCode()
	{
		return ArrayCopier.acro(contents);
	}

	/// <summary>
	/// An empty string passes, since no character is checked.
	/// </summary>
	public static bool IsIa5String(string str)
	{
		foreach (char c in str)
		{
			if (c > '\u007f')
			{
				return false;
			}
		}
		return true;
	}

	internal static GroupInfo WrapBytes(byte[] bytes)
	{
		return new GroupInfo(bytes, false);
	}

	internal sealed class Ia5StringTypeFactory : ValueAdapter
	{
		private Ia5StringTypeFactory() : base(typeof(GroupInfo), 22)
		{
		}

		internal static readonly ValueAdapter Instance = new GroupInfo.Ia5StringTypeFactory();
	}
}
