/*
 * Extends TextItem with a character code, a label, a style ArrayNode, a bitmap and a transform,
 * and adds custom serialization, value equality and cloning. GetObjectData and the serialization
 * constructor must use the same keys with matching types. The transform is marked NonSerialized
 * and travels instead as its six matrix elements, or as null.
 */
using System;
using System.Runtime.Serialization;

[Serializable]
internal class SymbolItem : TextItem, ISerializable
{
	#region attributes
	private ArrayNode			style;
	private int				charCode;
	protected string		label2;
	protected System.Drawing.Bitmap	image;
	[NonSerialized]
	private System.Drawing.Drawing2D.Matrix	transform;
	#endregion

	#region constructors

	/// <summary>
	/// The base receives the code cast to char, which keeps only the low 16 bits (65601 becomes
	/// 65), while charCode keeps the full int.
	/// </summary>
	protected SymbolItem(string parent, int id, string label, string name)
		: base(parent, (char)id, name)
	{
		this.label2 = label;
		this.charCode = id;
	}

	/// <summary>
	/// Parameters land in differently named properties: left in Advance, top in Baseline, width in
	/// Left, height in Top and charsize in Bottom. Clone passes them back in the same order, so a
	/// clone keeps the same values.
	/// </summary>
	public SymbolItem(int id, string label, float left, float top, float width, float height, float boxlinewidth, float charsize, ArrayNode color)
		: base((string)null, (char)id, StringDecoder2.GetString(1580226381))
	{
		this.Advance = left;
		this.Baseline = top;
		this.Left = width;
		this.Top = height;
		this.LineWidth = boxlinewidth;
		this.Bottom = charsize;
		this.charCode = id;
		this.label2 = label;
		this.style = color;
	}

	public SymbolItem(SerializationInfo info, StreamingContext context) : base(info,context, StringDecoder2.GetString(1580226381))
	{ 
		this.charCode = (int)info.GetValue(StringDecoder2.GetString(1580226399),typeof(int));
		this.label2 = (string)info.GetValue(StringDecoder2.GetString(1580593294),typeof(string));
		this.style = (ArrayNode)info.GetValue(StringDecoder2.GetString(1580226385),typeof(ArrayNode));
		
		float[] matrix = (float[])info.GetValue(StringDecoder2.GetString(1580226410),typeof(float[]));
		// A null element array, which is written when no transform was set, leaves transform null.
		if(matrix !=null)
		{
			this.transform = new System.Drawing.Drawing2D.Matrix(matrix[0],matrix[1],matrix[2],matrix[3],matrix[4],matrix[5]);
		}
		this.image = (System.Drawing.Bitmap)info.GetValue(StringDecoder2.GetString(1580697491), typeof(System.Drawing.Bitmap));
	}

	#endregion

	#region methods

	public override string GetDescription()
	{
		return StringDecoder2.GetString(1580226381);
	}

	public int GetCharCode()
	{
		return charCode;
	}

	public void SetCharCode(int value)
	{
		this.charCode=value;
	}

	public virtual bool IsActive()
	{
		return true;
	}

	public ArrayNode GetStyle()
	{
		return style;
	}

	public void SetStyle(ArrayNode value)
	{
		style= value;
	}

	public System.Drawing.Bitmap GetImage()
	{
		return image;
	}

	public void SetImage(System.Drawing.Bitmap value)
	{
		image=value;
	}

	public System.Drawing.Drawing2D.Matrix GetTransform()
	{
		return transform;
	}

	public void SetTransform(System.Drawing.Drawing2D.Matrix value)
	{ 
		this.transform= value;
	}

	public string GetLabel()
	{
		return label2;
	}

	public void SetLabel2(string value)
	{ 
		this.label2=value;
	}

	public override bool Equals(object obj)
	{
		// Base equality is checked first, so items that differ in TextItem state are unequal even
		// when code, label and style match.
		if (!base.Equals(obj))
		{
			return false;
		}
		if (!(obj is SymbolItem))
		{
			return false;
		}
		SymbolItem other = (SymbolItem)obj;
		if ((object)this == (object)other)
		{
			return true;
		}
		// A null label2 equals only another null label2. The style check behaves the same way.
		if (!string.Equals(this.label2, other.label2))
		{
			return false;
		}
		if (!object.Equals(this.style, other.style))
		{
			return false;
		}
		if (this.charCode == other.charCode)
		{
			return true;
		}
		return false;
	}

	public override int GetHashCode()
	{
		// Adds the code's hash to the label's hash, using 0 for a null label. Items that Equals
		// treats as equal share both fields, so their hashes match.
		int num1 = this.charCode.GetHashCode() + (this.label2 == null ? 0 : this.label2.GetHashCode());
		return num1;
	}

	public override System.Object Clone()
	{
		// style is cloned, but image is shared and transform is not copied, so a clone has a null
		// transform.
		SymbolItem Share=new SymbolItem(this.charCode, this.label2, Advance, Baseline, Left, Top, LineWidth, Bottom, this.style == null ? null : (ArrayNode)this.style.Clone());
		Share.image=this.image;
		object o1 = Share;
		return o1;
	}

	protected void CopyTo(SymbolItem Share)
	{
		CopyStateTo(Share);

		Share.charCode=this.charCode;
		// Unlike Clone, this shares style and transform by reference.
		Share.style=this.style;
		Share.image=this.image;
		Share.label2=this.label2;
		Share.transform=this.transform;
	}

	public override string ToString()
	{
		// Uses the inherited label field, not label2, with the same StringDecoder2 string on both
		// sides.
		string so=StringDecoder2.GetString(1580423844) + this.label + StringDecoder2.GetString(1580423844);
		return so;
	}
    
	public override void GetObjectData(SerializationInfo info, StreamingContext context)
	{
		base.GetObjectData (info,context);
		info.AddValue(StringDecoder2.GetString(1580226399), this.charCode,typeof(int));
		info.AddValue(StringDecoder2.GetString(1580593294), this.label2,typeof(string));
		info.AddValue(StringDecoder2.GetString(1580226385), this.style,typeof(ArrayNode));

		if(this.transform!=null)
		{
			info.AddValue(StringDecoder2.GetString(1580226410), this.transform.Elements,typeof(float[]));
		}
		else
		{
			info.AddValue(StringDecoder2.GetString(1580226410), null,typeof(float[]));
		}
		info.AddValue(StringDecoder2.GetString(1580697491), this.image,typeof(System.Drawing.Bitmap));
	}
	#endregion //methods
}
