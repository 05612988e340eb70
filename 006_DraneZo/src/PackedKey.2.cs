using System;
using System.Linq;
using System.Text;

internal sealed class PackedKey : System.IComparable<PackedKey>
{
	protected int Kind;
	protected int Group;
	protected int Index;
	protected int Flags;
	internal PackedKey(int kind, int group, int index, int flags)
	{
		this.Kind  = kind;
		this.Group = group;
		this.Index = index;
		this.Flags = flags;
	}
	internal int GetKind()
	{
		return Kind;
	}
	internal int GetGroup()
	{
		return Group;
	}
	internal int GetIndex()
	{
		return Index;
	}
	internal int GetFlags()
	{
		return Flags;
	}
	public string Describe()
	{
		StringBuilder builder 
			= new StringBuilder("Type: ");
		builder.Append((NumericConstants.KeyKind)Kind);
		builder.Append(", X: ");
		builder.Append(String.Format("{0:X4}",Group));
		builder.Append(", Y: ");
		builder.Append(String.Format("{0:X4}",Index));
		builder.Append(", Index: ");
		builder.Append(Flags);
		return builder.ToString();
	}
	/// <summary>
	/// Orders by Kind, then Group, Index and Flags. The argument must not be null, because its
	/// fields are read directly.
	/// </summary>
	public int CompareTo(PackedKey t)
	{
		if (Kind != t.Kind) 
		{
			return Kind - t.Kind;
		}
		if (Group != t.Group) 
		{
			return Group - t.Group;
		}
		if (Index != t.Index) 
		{
			return Index - t.Index;
		}
		return Flags - t.Flags;
	}
	public bool EqualsKey(PackedKey obj)
	{
		if (ReferenceEquals(obj, null)) 
		{
			return false;
		}
		if (ReferenceEquals(this, obj)) 
		{
			return true;
		}
		return ((((obj.Kind == Kind) 
			&& (obj.Group == Group)) 
			&& (obj.Index == Index)) 
			&& (obj.Flags == Flags));
	}
	public override bool Equals(object obj)
	{
		return EqualsKey(obj as PackedKey);
	}
	/// <summary>
	/// Only the low bits count: 6 of Group and Flags, 4 of Kind and 8 of Index. Index 1 and 257
	/// hash alike, which is allowed because equality compares the full fields.
	/// </summary>
	public override int GetHashCode()
	{
		return (Group & 63) << 26
			| (Flags & 63) << 16
			| (Kind & 15) << 12
			| Index & 255;
	}
	/// <summary>
	/// Object.Equals handles the null cases first, so two nulls compare equal without throwing.
	/// </summary>
	public static bool operator ==(PackedKey c1, 
	PackedKey c2)
	{
		return Object.Equals(c1,c2);
	}
	public static bool operator != (PackedKey c1, 
	PackedKey c2)
	{
		return !Object.Equals(c1,c2);
	}
}
