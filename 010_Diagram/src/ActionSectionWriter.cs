/*
 * Walks the child elements of an Act section from the source reader and turns them into Act
 * objects in the supplied ActCollection. OnEnd reads each element name and maps it through a
 * lazily built name-to-index table, then dispatches on the index. Index 0 creates a new Act and
 * adds it to the collection; every other index hands one cell of the current Act to ApplyValue.
 * The current Act is held in a field, so the cell elements must come after the element that
 * creates their Act; a cell read before any Act exists would dereference a null field.
 * AddActionFields separately registers handler method names with the options registry.
 */
using System;
using System.Collections.Generic;
using Aspose.Diagram;

/// <summary>
/// Reads an Act section and its cells.
/// </summary>
internal sealed class ActionSectionWriter : TextSheetWriter
{
	#region field ActionSectionWriter.elementKeys

	/// <summary>
	/// Cache that maps element names to dispatch indices for OnEnd. It is null until the first
	/// GetElementKeys call and is then shared by every instance.
	/// </summary>
	private static Dictionary<string, int> elementKeys;

	#endregion

	#region field ActionSectionWriter.Act

	/// <summary>
	/// The Act most recently created by CreateAct. Every Write method stores its cell into this
	/// object.
	/// </summary>
	private Act act;

	#endregion

	#region field ActionSectionWriter.Acts

	private ActCollection acts;

	#endregion

	#region constructor ActionSectionWriter.ActionSectionWriter

	/// <summary>
	/// Create a new ActionSectionWriter instance
	/// </summary>
	/// <param name="context">A <see cref="ParentContext">ParentContext</see></param>
	/// <param name="acts">An <see cref="ActCollection">ActCollection</see></param>
	/// <param name="scope">A <see cref="DisposableBase">DisposableBase</see></param>
	public ActionSectionWriter(ParentContext context, ActCollection acts, DisposableBase scope)
		:base(context, scope)
	{
		this.acts = acts;
	}

	#endregion

	#region method ActionSectionWriter.GetElementKeys

	/// <summary>
	/// Builds the twelve-entry table on first use and returns the same dictionary after that. The
	/// indices 0 to 11 match the case labels in OnEnd, so adding a key also means adding a matching
	/// case.
	/// </summary>
	private static Dictionary<string, int> GetElementKeys()
	{
		if (elementKeys == null)
		{
			Dictionary<string, int> keys = new Dictionary<string, int>(12);
			keys.Add(StringTable.GetString2(-231419251), 0);
			keys.Add(StringTable.GetString2(-231418630), 1);
			keys.Add(StringTable.GetString2(-231418669), 2);
			keys.Add(StringTable.GetString2(-231418750), 3);
			keys.Add(StringTable.GetString2(-231419060), 4);
			keys.Add(StringTable.GetString2(-231419079), 5);
			keys.Add(StringTable.GetString2(-231418906), 6);
			keys.Add(StringTable.GetString2(-231418962), 7);
			keys.Add(StringTable.GetString2(-231419152), 8);
			keys.Add(StringTable.GetString2(-231418991), 9);
			keys.Add(StringTable.GetString2(-231419325), 10);
			keys.Add(StringTable.GetString2(-231419386), 11);
			elementKeys = keys;
		}

		return elementKeys;
	}

	#endregion

	#region method ActionSectionWriter.OnEnd

	protected override void OnEnd()
	{
		TokenReader token = new TokenReader();
		token.SetName(string.Empty);

		// Keeps reading while the source yields another element. Each pass leaves that element's
		// name in token.
		while(this.source.ReadElement(token, StringTable.GetString2(-231419257)))
		{
			string name = token.GetName();

			// Null names are skipped before the lookup because Dictionary.TryGetValue throws
			// ArgumentNullException for a null key.
			if (name == null)
			{
				continue;
			}

			int index;

			// Names that are not in the table are ignored rather than treated as errors. The
			// lookup uses the dictionary's default string comparison, which is case-sensitive.
			if (!GetElementKeys().TryGetValue(name, out index))
			{
				continue;
			}

			switch(index)
			{
				case 0:
					this.CreateAct();
					break;
				case 1:
					this.WriteMenu();
					break;
				case 2:
					this.WriteAction();
					break;
				case 3:
					this.WriteChecked();
					break;
				case 4:
					this.WriteDisabled();
					break;
				case 5:
					this.WriteReadOnly();
					break;
				case 6:
					this.WriteInvisible();
					break;
				case 7:
					this.WriteBeginGroup();
					break;
				case 8:
					this.WriteFlyoutChild();
					break;
				case 9:
					this.WriteTagName();
					break;
				case 10:
					this.WriteButtonFace();
					break;
				case 11:
					this.WriteSortKey();
					break;
			}
		}
	}

	#endregion

	#region method ActionSectionWriter.AddActionFields

	/// <summary>
	/// Pairs each element key string with the name of a handler method and registers the pair with
	/// the registry returned by GetOptions.
	/// </summary>
	protected void AddActionFields()
	{
		this.RegisterHandler(-231419251, -231419243);
		this.RegisterHandler(-231418630, -231418675);
		this.RegisterHandler(-231418669, -231418720);
		this.RegisterHandler(-231418750, -231418736);
		this.RegisterHandler(-231419060, -231419069);
		this.RegisterHandler(-231419079, -231419128);
		this.RegisterHandler(-231418906, -231418890);
		this.RegisterHandler(-231418962, -231418945);
		this.RegisterHandler(-231418991, -231419289);
		this.RegisterHandler(-231419325, -231419348);
		this.RegisterHandler(-231419386, -231419372);
	}

	private void RegisterHandler(int keyId, int methodId)
	{
		HandlerRegistry registry = this.GetOptions();
		MethodInvoker[] invokers = new MethodInvoker[1];
		// Each registration holds a single MethodInvoker on this instance, named by the string
		// stored under methodId.
		invokers[0] = new MethodInvoker(this, StringTable.GetString2(methodId));
		registry.Register(StringTable.GetString2(keyId), invokers);
	}

	#endregion

	#region method ActionSectionWriter.OnProcess

	/// <summary>
	/// Does nothing; all of the reading happens in OnEnd.
	/// </summary>
	protected override void OnProcess()
	{
	}

	#endregion

	#region method ActionSectionWriter.CreateAct

	/// <summary>
	/// Start to read an Act element
	/// </summary>
	public void CreateAct()
	{
		// Replaces the current Act, so cells read after this point go to the new one.
		this.act = new Act(this.GetOwner());

		// Each ReadAttribute call passes the property's present value as the fallback, so a
		// missing attribute keeps whatever the new Act already holds.
		this.act.Name = this.GetSource().ReadAttribute(StringTable.GetString2(-231419542), this.act.Name);
		this.act.NameU = this.GetSource().ReadAttribute(StringTable.GetString2(-231419542), this.act.NameU);
		this.act.Del = this.GetSource().ReadAttribute(StringTable.GetString2(-231419205), this.act.Del);

		// The ID is one more than the value returned by acts.Add. For example, a return of 0 gives
		// ID 1 and a return of 4 gives ID 5.
		this.act.ID = this.acts.Add(this.act) + 1;
	}

	#endregion

	#region method ActionSectionWriter.WriteMenu

	public void WriteMenu()
	{
		this.ApplyValue(this.act.Menu);
	}

	#endregion

	#region method ActionSectionWriter.WriteAction

	public void WriteAction()
	{
		// Any exception raised while applying the Action cell is swallowed, so the loop in OnEnd
		// goes on with the next element.
		try
		{
			this.ApplyValue(this.act.Action);
		}
		catch
		{

		}

	}

	#endregion

	#region method ActionSectionWriter.WriteChecked

	public void WriteChecked()
	{
		this.ApplyValue(this.act.Checked);
	}

	#endregion

	#region method ActionSectionWriter.WriteDisabled

	public void WriteDisabled()
	{
		this.ApplyValue(this.act.Disabled);
	}

	#endregion

	#region method ActionSectionWriter.WriteReadOnly

	public void WriteReadOnly()
	{
		this.ApplyValue(this.act.ReadOnly);
	}

	#endregion

	#region method ActionSectionWriter.WriteInvisible

	public void WriteInvisible()
	{
		this.ApplyValue(this.act.Invisible);
	}

	#endregion

	#region method ActionSectionWriter.WriteBeginGroup

	public void WriteBeginGroup()
	{
		this.ApplyValue(this.act.BeginGroup);
	}

	#endregion

	#region method ActionSectionWriter.WriteFlyoutChild

	public void WriteFlyoutChild()
	{
		this.ApplyValue(this.act.FlyoutChild);
	}

	#endregion

	#region method ActionSectionWriter.WriteTagName

	public void WriteTagName()
	{
		this.ApplyValue(this.act.TagName);
	}

	#endregion

	#region method ActionSectionWriter.WriteButtonFace

	public void WriteButtonFace()
	{
		this.ApplyValue(this.act.ButtonFace);
	}

	#endregion

	#region method ActionSectionWriter.WriteSortKey

	public void WriteSortKey()
	{
		this.ApplyValue(this.act.SortKey);
	}

	#endregion

}//class ActionSectionWriter
