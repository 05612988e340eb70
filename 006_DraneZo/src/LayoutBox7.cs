/*
 * A layout box that holds its content width and height, a parent link, a context, a state code, an
 * ordering index and a sparse property map keyed by integer slots. Total sizes add insets and
 * spacings, read from fixed slots, around the content size. MeasureChildren combines child sizes
 * by taking the largest width and the largest height separately. Property lookups treat a missing
 * map, a missing key and a stored null all as absent.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Text;

internal class LayoutBox7 : MetadataCollection
{
    /// <summary>
    /// These hold the content size only; ComputeTotalWidth and ComputeTotalHeight add insets and
    /// spacings around it.
    /// </summary>
    protected int Width;
    protected int Height;
    /// <summary>
    /// Created on the first SetProperty call; while it is null, every lookup returns null.
    /// </summary>
    protected Dictionary<int, object> properties;
    private LayoutBox7 parent;
    private ColumnSpan context;
    internal bool IsHidden = false;
    /// <summary>
    /// Holds one of the State constants, although SetState stores any integer without checking the
    /// range.
    /// </summary>
    private int state = StateInitial;
    /// <summary>
    /// -1 marks an unset order and is the value ResetOrder restores.
    /// </summary>
    protected int Order = -1;

    public static int FlagNone = 0;
    public static int FlagFirst = 1;
    public static int FlagSecond = 2;
    public static int FlagThird = 3;
    public static int StateInitial = 0;
    public static int StateActive = 1;
    public static int StateSuspended = 2;
    public static int StateClosed = 3;
    public static int StateFailed = 4;
    public static int StateReleased = 5;
    /// <summary>
    /// Evaluates to 6, one more than the highest state code.
    /// </summary>
    public static int StateCount = StateReleased + 1;

    public ColumnSpan GetContext()
    {
        return this.context;
    }

    public void SetContext(ColumnSpan value)
    {
        this.context = value;
    }

    public int GetState()
    {
        return this.state;
    }

    /// <summary>
    /// The copy gets its own dictionary, so later SetProperty calls on either box do not reach the
    /// other, but the stored values themselves are shared.
    /// </summary>
    public override Object CopyInto(MetadataCollection _param_1)
    {
        var obj = (LayoutBox7)base.CopyInto(_param_1);

        if (properties != null)
        {
            obj.properties = new Dictionary<int, object>(properties);
        }

        return obj;
    }

    public void SetState(int value)
    {
        this.state = value;
    }

    public void SetWidth(int value)
    {
        this.Width = value;
    }

    public int GetWidth()
    {
        return this.Width;
    }

    public void SetHeight(int value)
    {
        this.Height = value;
    }

    public virtual int GetHeight()
    {
        return this.Height;
    }

    /// <summary>
    /// Example: a leading inset of 2, start spacing of 4, width of 100, end spacing of 4 and
    /// trailing inset of 2 give 112.
    /// </summary>
    public int ComputeTotalWidth()
    {
        int x = GetLeadingInset() + GetStartSpacing() + GetWidth() + GetEndSpacing() + GetTrailingInset();
        return x;
    }

    /// <summary>
    /// Same sum on the vertical axis, from header extent through footer extent around the content
    /// height.
    /// </summary>
    public int ComputeTotalHeight()
    {
        int x = GetHeaderExtent() + GetOuterSpacing() + this.GetHeight() + GetSecondarySpacing() + GetFooterExtent();
        return x;
    }

    public void SetOrder(int value)
    {
        this.Order = value;
    }

    public void ResetOrder()
    {
        SetOrder(-1);
    }

    public int GetOrder()
    {
        return this.Order;
    }

    /// <summary>
    /// Reads only the size stored in Slot17, unlike GetOuterSpacing, which also adds Slot21.
    /// </summary>
    public int GetPrimarySpacing()
    {
        var att = (TextStyleKey)GetProperty(TypeRegistry5.Slot17);
        if (att == null)
        {
            return 0;
        }

        return att.Size;
    }

    /// <summary>
    /// Sums the TextStyleKey size from Slot17 and the int in Slot21. A missing slot adds 0, while a
    /// value of another type makes the cast throw.
    /// </summary>
    public int GetOuterSpacing()
    {
        int n = 0;
        var att = (TextStyleKey)GetProperty(TypeRegistry5.Slot17);
        if (att != null)
        {
            n = att.Size;
        }

        var att2 = GetProperty(TypeRegistry5.Slot21);
        if (att2 != null)
        {
            n += (int)att2;
        }

        return n;
    }

    /// <summary>
    /// When present, Slot27 must hold a boxed int; when absent, the inset is 0.
    /// </summary>
    public int GetLeadingInset()
    {
        if (!HasProperty(TypeRegistry5.Slot27))
        {
            return 0;
        }

        return (int)GetProperty(TypeRegistry5.Slot27);
    }

    public int GetTrailingInset()
    {
        if (!HasProperty(TypeRegistry5.Slot28))
        {
            return 0;
        }

        return (int)GetProperty(TypeRegistry5.Slot28);
    }

    /// <summary>
    /// Slot18 and Slot22 combine here the way Slot17 and Slot21 do in GetOuterSpacing.
    /// </summary>
    public int GetSecondarySpacing()
    {
        int n = 0;
        var att = (TextStyleKey)GetProperty(TypeRegistry5.Slot18);
        if (att != null)
        {
            n = att.Size;
        }

        var att2 = GetProperty(TypeRegistry5.Slot22);
        if (att2 != null)
        {
            n += (int)att2;
        }

        return n;
    }

    /// <summary>
    /// Start spacing pairs Slot15 with Slot19, and end spacing below pairs Slot16 with Slot20, each
    /// as a size plus an int.
    /// </summary>
    public int GetStartSpacing()
    {
        int n = 0;
        var att = (TextStyleKey)GetProperty(TypeRegistry5.Slot15);
        if (att != null)
        {
            n = att.Size;
        }

        var att2 = GetProperty(TypeRegistry5.Slot19);
        if (att2 != null)
        {
            n += (int)att2;
        }

        return n;
    }

    public int GetEndSpacing()
    {
        int n = 0;
        var att = (TextStyleKey)GetProperty(TypeRegistry5.Slot16);
        if (att != null)
        {
            n = att.Size;
        }

        var att2 = GetProperty(TypeRegistry5.Slot20);
        if (att2 != null)
        {
            n += (int)att2;
        }

        return n;
    }

    public int GetHeaderExtent()
    {
        int n = 0;
        var att = GetProperty(TypeRegistry5.Slot29);
        if (att != null)
        {
            n = (int)att;
        }

        return n;
    }

    public int GetFooterExtent()
    {
        int n = 0;
        var att = GetProperty(TypeRegistry5.Slot30);
        if (att != null)
        {
            n = (int)att;
        }

        return n;
    }

    public int GetAlternateValue()
    {
        int n = 0;
        var att = GetProperty(TypeRegistry5.Slot23);
        if (att != null)
        {
            n = (int)att;
        }

        return n;
    }

    public int GetAlternateCount()
    {
        int n = 0;
        var att = GetProperty(TypeRegistry5.Slot26);
        if (att != null)
        {
            n = (int)att;
        }

        return n;
    }

    /// <summary>
    /// Uses as, so a value that is not an EnumValue reads as 0 instead of throwing.
    /// </summary>
    public int GetFrameCount()
    {
        int n = 0;
        var zoom = GetProperty(TypeRegistry5.Slot45) as EnumValue;
        if (zoom != null)
        {
            n = zoom.GetIndex();
        }

        return n;
    }

    public virtual void OnAttached(LayoutBox7 drawable)
    {
    }

    public virtual void SetParent(LayoutBox7 p)
    {
        parent = p;
    }

    public LayoutBox7 GetParent()
    {
        return this.parent;
    }

    /// <summary>
    /// Replaces any earlier value stored under the same key.
    /// </summary>
    public void SetProperty(int key, Object _val)
    {
        if (properties == null)
        {
            properties = new Dictionary<int, Object>();
        }

        properties[key] = _val;
    }

    /// <summary>
    /// Stores null under the key instead of deleting it, so the key stays in GetProperties2 while
    /// GetProperty and HasProperty treat it as absent.
    /// </summary>
    public void RemoveProperty(int key)
    {
        if (properties == null)
        {
            return;
        }

        if (!properties.ContainsKey(key))
        {
            return;
        }

        properties[key] = null;
    }

    /// <summary>
    /// Copies the given map so the caller's later changes are not seen; null clears all properties.
    /// </summary>
    public void SetProperties(Dictionary<int, Object> attrs)
    {
        if (attrs != null)
        {
            properties = new Dictionary<int, Object>(attrs);
        }
        else
        {
            properties = null;
        }
    }

    /// <summary>
    /// Returns the live dictionary, not a copy, and the result may be null.
    /// </summary>
    public Dictionary<int, object> GetProperties2()
    {
        return this.properties;
    }

    public bool HasProperties()
    {
        return this.properties != null;
    }

    /// <summary>
    /// Returns null for a missing map, a missing key or a stored null alike.
    /// </summary>
    public Object GetProperty(int key)
    {
        if (properties == null)
        {
            return null;
        }

        if (properties.ContainsKey(key))
        {
            return properties[key];
        }

        return null;
    }

    public bool HasProperty(int key)
    {
        return this.GetProperty(key) != null;
    }

    /// <summary>
    /// A missing, null or non-bool value reads as false.
    /// </summary>
    public bool GetBoolProperty(int key)
    {
        var v = GetProperty(key);
        if (v is bool)
        {
            if ((bool)v)
            {
                return true;
            }
            else
            {
                return false;
            }
        }

        return false;
    }

    /// <summary>
    /// Only a boxed int is accepted; null reads as 0, and any other type, even long or short,
    /// raises ArgumentException naming that type.
    /// </summary>
    public int GetIntProperty(int key)
    {
        var v = GetProperty(key);
        if (v == null)
        {
            return 0;
        }

        if (v is int)
        {
            return (int)v;
        }

        throw new ArgumentException(StringDecoder2.GetString(1579568295) + v.GetType().Name + StringDecoder2.GetString(1579568314));
    }

    public virtual void OnRender(ILayoutSource sspp)
    {
    }

    /// <summary>
    /// The default measure is the total size including insets and spacings.
    /// </summary>
    internal virtual Size MeasureSize(bool pure)
    {
        return new Size(ComputeTotalWidth(), this.ComputeTotalHeight());
    }

    /// <summary>
    /// Width and height are maxima taken separately, so children of 30x10 and 20x40 give 30x40,
    /// larger than any one child.
    /// </summary>
    protected Size MeasureChildren(List<LayoutBox7> comps, bool pure)
    {
        var result = Size.Empty;
        if (comps != null)
        {
            foreach (var comp in comps)
            {
                var size = comp.MeasureSize(pure);

                result.Width = Math.Max(size.Width, result.Width);
                result.Height = Math.Max(size.Height, result.Height);
            }
        }

        // Without pure, the raw maximum is returned, which is 0x0 for a null or empty list.
        if (!pure)
        {
            return result;
        }

        // With pure, a zero dimension falls back to this box's content size, not its total size.
        if (result.Width == 0)
        {
            result.Width = GetWidth();
        }

        if (result.Height == 0)
        {
            result.Height = this.GetHeight();
        }

        return result;
    }

    /// <summary>
    /// Appends the base text, the width and the height between separator strings and closes with a
    /// brace.
    /// </summary>
    public override String ToString()
    {
        var sb = new StringBuilder(base.ToString());
        sb.Append(StringDecoder2.GetString(1579568978));
        sb.Append(GetWidth());

        sb.Append(StringDecoder2.GetString(1579568993))
        .Append(this.GetHeight());
        sb.Append('}');
        return sb.ToString();
    }
}
