/*
 * Address2 holds three strings and a DynamicValue. Equality and hashing use only the three
 * strings. GetKind reads the DynamicValue's shape to decide whether GetChildren and GetChildParts
 * return data or null. Two shared instances come from GetEmpty and GetDefault.
 */
using System.Runtime.CompilerServices;

internal sealed class Address2
{
    private string code;

    private string label;

    private string detail;

    private DynamicValue ownerInfo;

    /// <summary>
    /// The parameters map fontName to code, name to detail and family to label; descriptor is kept
    /// as the owner info.
    /// </summary>
    internal Address2(string fontName, string name, string family, DynamicValue descriptor)
    {
        InitCode(fontName);
        InitDetail(name);
        InitLabel(family);
        SetOwnerInfo(descriptor);
    }

    /// <summary>
    /// GetEmpty and GetDefault return these same objects on every call, and the setters change them
    /// in place, so a change made through one caller is seen by all callers.
    /// </summary>
    private static readonly Address2 empty = new Address2(string.Empty, string.Empty, string.Empty, null);

    private static readonly Address2 defaultValue = new Address2(StringDecoder2.GetString(1580712225), StringDecoder2.GetString(1580674059), StringDecoder2.GetString(1580375901), new DynamicValue(StringDecoder2.GetString(1580696624)));

    public static Address2 GetEmpty()
    {
        return empty;
    }

    public static Address2 GetDefault()
    {
        return defaultValue;
    }

    public string GetCode()
    {
        return code;
    }

    public void SetCode(string value)
    {
        code = value;
    }

    private void InitCode(string value)
    {
        code = value;
    }

    public string GetLabel()
    {
        return label;
    }

    public void SetLabel(string value)
    {
        label = value;
    }

    private void InitLabel(string value)
    {
        label = value;
    }

    public string GetDetail()
    {
        return detail;
    }

    public void SetDetail(string value)
    {
        detail = value;
    }

    private void InitDetail(string value)
    {
        detail = value;
    }

    public string Describe()
    {
        return string.Format(StringDecoder2.GetString(1580289442), new object[2]
        {
            GetCode(),
            GetDetail()
        });
    }

    public DynamicValue GetOwnerInfo()
    {
        return ownerInfo;
    }

    internal void SetOwnerInfo(DynamicValue value)
    {
        ownerInfo = value;
    }

    public NodeKind4 GetKind()
    {
        // The array check runs first, so a value that has both an array and a map counts as
        // Strict, not Loose.
        if (GetOwnerInfo().HasArray())
        {
            return NodeKind4.Strict;
        }
        if (GetOwnerInfo().HasNodeArray() || GetOwnerInfo().HasMap())
        {
            return NodeKind4.Loose;
        }
        return NodeKind4.None;
    }

    public bool IsEmpty()
    {
        // This compares by value through ==, so any instance whose code, label and detail are all
        // empty counts as empty, whatever its owner info is.
        return GetEmpty() == this;
    }

    public override bool Equals(object obj)
    {
        if (obj is Address2 other)
        {
            if (other.GetDetail() == GetDetail() && other.GetLabel() == GetLabel())
            {
                return other.GetCode() == GetCode();
            }
            return false;
        }
        return false;
    }

    public override int GetHashCode()
    {
        // All three strings that Equals compares feed into this sum, so instances that are equal
        // also get equal hash codes.
        return Describe().GetHashCode() + GetLabel().GetHashCode();
    }

    public static bool operator ==(Address2 left, Address2 right)
    {
        return left.Equals(right);
    }

    public static bool operator !=(Address2 left, Address2 right)
    {
        return !(left == right);
    }

    public Address2[] GetChildren()
    {
        // Only Loose values return their node array; Strict and None values return null.
        if (GetKind() == NodeKind4.Loose)
        {
            return GetOwnerInfo().GetNodeArray();
        }
        return null;
    }

    public DynamicValue[] GetChildParts()
    {
        if (GetKind() == NodeKind4.Strict || GetKind() == NodeKind4.Loose)
        {
            DynamicValue[] array = GetOwnerInfo().GetArray();
            int Length = array.Length;
            // The parts are copied into a new array, so callers can replace entries without
            // changing the owner's array; the elements themselves are still shared.
            DynamicValue[] array2 = new DynamicValue[Length];
            for (int i = 0; i < Length; i++)
            {
                array2[i] = array[i];
            }
            return array2;
        }
        return null;
    }
}
