internal sealed partial class TextContainer : ifm
{
	/// <summary>
	/// Marks every new container's epki as a group.
	/// </summary>
	internal TextContainer(awr owner) : base(owner)
	{
		epki = qrf.Group;
	}
	/// <summary>
	/// Reads content with the flag set to false before the base class reads its part of the
	/// element.
	/// </summary>
	internal override void __na6ff82a732567b071344b40b(System.Xml.XmlElement element) {
		content = aob.ahvj<ixe>(element, ea.zqe(-2023011365), false);
		base.__na6ff82a732567b071344b40b(element);
	}
	/// <summary>
	/// The two visitor callbacks bracket the other calls, so the visitor sees the container before
	/// and after whatever __nacd9640a890a3b406849ee94 and eplr visit.
	/// </summary>
	internal override void __ndb769d2e34980f280b43e137(kgq visitor) {
		visitor.__n4c39a69df59546a0be607691(this);
		__nacd9640a890a3b406849ee94(visitor);
		base.eplr(visitor);
		visitor.__n67f8ccd90232565c314d4c8c(this);
	}
	/// <summary>
	/// Intentionally empty override: containers take no action for this call.
	/// </summary>
	internal override void __n7a59a2c49e374e47b6533e4c(say target, bool flag = true) {
	}
	public T AddChild<T>(T child) where T : ifm {
		T added = this.epko<T>(child);
		return added;
	}
	public T InsertChild<T>(int index, T child) where T : ifm {
		T inserted = this.epks<T>(index, child);
		return inserted;
	}
	/// <summary>
	/// Creates a group for the same djhj owner and appends it as the last child.
	/// </summary>
	public TextContainer AddNewGroup() {
		TextContainer group = this.AddChild<TextContainer>(epkx(djhj));
		return group;
	}
	public TextContainer InsertNewGroup(int index) {
		TextContainer group = this.InsertChild<TextContainer>(index, epkx(djhj));
		return group;
	}
	/// <summary>
	/// Creates an item from the style and appends it as the last child.
	/// </summary>
	public tvv AddStyledItem(coa style) {
		tvv item = this.AddChild<tvv>(epky(djhj, style));
		return item;
	}
	public tvv InsertStyledItem(int index, coa style) {
		tvv item = this.InsertChild<tvv>(index, epky(djhj, style));
		return item;
	}
	/// <summary>
	/// Passes every text, font and position argument to epkz unchanged before appending the item.
	/// </summary>
	public qgf AddTextItem(string text, float fontSize, System.Drawing.FontStyle fontStyle, float horizontal, float vertical, string fontName) {
		qgf item = this.AddChild<qgf>(epkz(djhj, text, fontSize, fontStyle, horizontal, vertical, fontName));
		return item;
	}
	public qgf InsertTextItem(int index, string text, float fontSize, System.Drawing.FontStyle fontStyle, float horizontal, float vertical, string fontName) {
		qgf item = this.InsertChild<qgf>(index, epkz(djhj, text, fontSize, fontStyle, horizontal, vertical, fontName));
		return item;
	}
	public ixe GetContent() {
		ixe result = content;
		return result;
	}
	public void SetContent(ixe value) {
		content = value;
	}
	/// <summary>
	/// Passes a null parent, so the duplicate is not attached to any container.
	/// </summary>
	public TextContainer Duplicate() {
		TextContainer result = (TextContainer)__na588140585b1465abf11b4b3(true, djhj, (say)null, -1);
		return result;
	}
	/// <summary>
	/// Attaches the copy to the parent first: an index of -1 appends it, and any other index
	/// inserts it at that position. Deep selects between the two child-copy routines. The field
	/// copy and epkw follow, in that order.
	/// </summary>
	internal override say CreateCopy(bool deep, awr owner, say parent, int index = -1) {
		djhr();
		TextContainer copy = new TextContainer(owner);
		bool hasParent = (parent != null);
		if (hasParent)
		{
		    bool append = (index == -1);
		    if (append)
		    {
		        parent.epkp<TextContainer>(copy);
		    }
		    else
		    {
		        parent.epkt<TextContainer>(index, copy);
		    }
		}
		bool isDeep = deep;
		if (isDeep)
		{
		    copy.__n8e5748eb6081c343cd521828(this);
		}
		else
		{
		    copy.__n396ed2c2f30c917ea784ced2(this);
		}
		copy.__nc4744a3662b8f0d5277c7074(this);
		copy.epkw(this, true);
		say result = copy;
		return result;
	}
	/// <summary>
	/// Copies the content reference before the base class copies its state.
	/// </summary>
	internal override void __nc4744a3662b8f0d5277c7074(oew other) {
		TextContainer source = (TextContainer)other;
		content = source.content;
		base.__nc4744a3662b8f0d5277c7074(other);
	}
}
