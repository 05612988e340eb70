/*
 * Caches one text value and exposes it through accessors keyed by numeric ids. The text is filled
 * by ConvertToText or by setting id 4393399. ReadText returns the cached text and calls Process
 * only while it is null; the base Process always throws, so a subclass that leaves the text unset
 * must override it.
 */
using System;

internal class StringHolder : MemberAccessor
{
	public string Text;

	public StringHolder()
	{
		ClearText(this);
	}

	protected static void ClearText(StringHolder holder)
	{
		holder.Text = null;
	}

	public virtual void Process(DocumentModel3 model)
	{
		throw (Exception)ExceptionWrapper.Wrap(StringTable5.Lookup(-843931463));
	}

	public virtual string ConvertToText(object value)
	{
		string text = ValueConverter2.cpzx(value);
		Text = text;
		return text;
	}

	public virtual string ReadText(DocumentModel3 model)
	{
		if (Text == null) {
			Process(model);
		}

		return Text;
	}

	/// <summary>
	/// Id 4393399 stores the converted text but returns the original value, not the text; every
	/// other id goes to the base.
	/// </summary>
	public override object __nccbf0bf152ed9c36c4ffae95(string name, int id, object value, bool flag)
	{
		if (id == 4393399) {
			Text = ValueConverter2.cpzx(value);
			return value;
		}

		return base.__nccbf0bf152ed9c36c4ffae95(name, id, value, flag);
	}

	public override object GetField(string name, int id, bool first, bool second, bool third)
	{
		// Three ids yield PropertyAccessor objects bound to this instance; InvokeMethod dispatches
		// the same ids to ConvertToText, Process and ReadText.
		switch (id) {
		case 4393399:
			return Text;
		case 431579994:
			return new PropertyAccessor(this, StringTable5.Lookup(-843714659), 431579994);
		case 649581134:
			return new PropertyAccessor(this, StringTable5.Lookup(-843714677), 649581134);
		case 1830869467:
			return new PropertyAccessor(this, StringTable5.Lookup(-843937046), 1830869467);
		}

		return base.GetField(name, id, first, second, third);
	}

	public override object InvokeMethod(string name, int id, object[] args)
	{
		if (id == 431579994) {
			return ConvertToText(args[0]);
		}

		if (id == 1830869467) {
			// A call with no arguments passes a null model.
			Process((DocumentModel3)(args.Length > 0 ? args[0] : null));
			return null;
		}

		if (id == 649581134) {
			return ReadText((DocumentModel3)(args.Length > 0 ? args[0] : null));
		}

		return base.InvokeMethod(name, id, args);
	}

	public override void ListProperties(ElementList3<string> names)
	{
		names.Add(StringTable5.Lookup(-844165830));
		base.ListProperties(names);
	}
}
