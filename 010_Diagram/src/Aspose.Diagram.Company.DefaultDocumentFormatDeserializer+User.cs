/*
 * Reads and writes a user-defined cell: its Del, Name, NameU and ID attributes and its Value and
 * Prompt children. OnLoad and WriteHeader handle the four attributes in the same order. OnFinish
 * walks the child tokens and routes them to the no-argument EditValue and ShowPrompt. WriteFooter
 * writes the children back through the named overloads, with Value first.
 */
using Aspose.Diagram;

using System.Xml.XPath;

internal sealed class UserRecordWriter : ElementBase
{
	private Aspose.Diagram.User user;

	private DisposableBase2 context;

	public UserRecordWriter(Aspose.Diagram.User user, DisposableBase2 context)
		: base(user.agda(), context)
	{
		this.user = user;
		this.context = context;
	}

	protected override void OnInitialize()
	{
		this.GetProperties().Register(StringTable.GetString2(-231412614), new MethodInvoker[] { new MethodInvoker(this, StringTable.GetString2(-231454791)), new MethodInvoker(this, StringTable.GetString2(-231454839)) });
		this.GetProperties().Register(StringTable.GetString2(-231412635), new MethodInvoker[] { new MethodInvoker(this, StringTable.GetString2(-231413525)), new MethodInvoker(this, StringTable.GetString2(-231413516)) });
	}

	protected override void OnFinish()
	{
		TokenReader reader = new TokenReader();
		// The loop runs until the sheet reports no further token, and null or unrecognised token
		// names are skipped.
		while (this.GetSheet().eyo(reader, StringTable.GetString2(-231413214)))
		{
			string text = reader.ooh();
			if (text != null)
			{
				if (text == StringTable.GetString2(-231412614))
				{
					this.EditValue();
				}
				else if (text == StringTable.GetString2(-231412635))
				{
					this.ShowPrompt();
				}
			}
		}
	}

	protected override void WriteFooter()
	{
		this.EditValue(StringTable.GetString2(-231412614));
		this.ShowPrompt(StringTable.GetString2(-231412635));
	}

	protected override void OnLoad()
	{
		// Each attribute read passes the current value of the property along with its name.
		this.user.Del = this.GetSheet().eyo(StringTable.GetString2(-231419205), this.user.Del);
		this.user.Name = this.GetSheet().eyo(StringTable.GetString2(-231419173), this.user.Name);
		this.user.NameU = this.GetSheet().eyo(StringTable.GetString2(-231419218), this.user.NameU);
		this.user.ID = this.GetSheet().eyo(StringTable.GetString2(-231419230), this.user.ID);
	}

	protected override void WriteHeader()
	{
		this.GetList().snw(StringTable.GetString2(-231419205), this.user.Del);
		this.GetList().snw(StringTable.GetString2(-231419173), this.user.Name);
		this.GetList().snw(StringTable.GetString2(-231419218), this.user.NameU);
		this.GetList().snw(StringTable.GetString2(-231419230), this.user.ID);
	}

	public void EditValue()
	{
		// Reading is delegated to a new SolutionValueHandler over the user's Value and the stored
		// context. The named overload calls ApplyChanges on a fresh handler instead of Execute.
		new SolutionValueHandler(this.user.Value, this.context).Execute();
	}

	public void ShowPrompt()
	{
		this.Write(this.user.Prompt);
	}

	public void EditValue(string name)
	{
		new SolutionValueHandler(this.user.Value, this.context).ApplyChanges();
	}

	public void ShowPrompt(string name)
	{
		this.Write(name, this.user.Prompt);
	}
}
