using System.Runtime.CompilerServices;

namespace DraneZo.Annotations;

/// <summary>
/// Provides access to various actions to be performed on the document when opened.
/// </summary>
/// <remarks>
/// <para>Refer to Document Actions Sample for samples on how to work with this class.</para>
/// </remarks>
public sealed class DocumentActionCollection
{
	private PdfAction beforeSaving;

	private PdfAction beforeClosing;

	private PdfAction afterSaving;

	private PdfAction beforePrinting;

	private PdfAction afterPrinting;

	internal IPdfDocument document;

	/// <summary>
	/// Initializes a new instance of the DocumentActionCollection class.
	/// </summary>
	/// <param name="document">Container document.</param>
	public DocumentActionCollection(Document document)
	{
		// Actions are read once here. If the forms dictionary has no actions entry, all five stay
		// null.
		if (document.rawDocument.GetForms().GetDictionary().ContainsKey(StringDecoder2.GetString(1580446593)))
		{
			INamedValueMap dictionary = document.rawDocument.GetForms().GetDictionary()[StringDecoder2.GetString(1580446593)].GetDictionary();
			beforeSaving = PdfAction.FromDictionary(dictionary[StringDecoder2.GetString(1580271850)] as INamedValueMap);
			beforeClosing = PdfAction.FromDictionary(dictionary[StringDecoder2.GetString(1581218458)] as INamedValueMap);
			afterSaving = PdfAction.FromDictionary(dictionary[StringDecoder2.GetString(1581218477)] as INamedValueMap);
			beforePrinting = PdfAction.FromDictionary(dictionary[StringDecoder2.GetString(1581218468)] as INamedValueMap);
			afterPrinting = PdfAction.FromDictionary(dictionary[StringDecoder2.GetString(1581218495)] as INamedValueMap);
		}
		this.document = document.rawDocument;
	}

	/// <summary>
	/// Creates and attaches the actions dictionary on first use. It also makes sure the root object
	/// has a fixed entry, creating an outline root when it is absent. This runs on every set,
	/// removals included.
	/// </summary>
	private INamedValueMap GetActionsDictionary()
	{
		INamedValueMap actions = CommonHelpers.GetChildNode(document.GetForms().GetDictionary(), StringDecoder2.GetString(1580446593));
		if (actions == null)
		{
			actions = new DictionaryNode(document.GetForms());
			document.GetForms().GetDictionary().AddChild(StringDecoder2.GetString(1580446593), actions);
		}
		if (!((INamedValueMap)document.GetForms().GetRootObject()).ContainsKey(StringDecoder2.GetString(1581218486)))
		{
			ITreeNode2 outlines = PdfObjectFactory.CreateOutlineRoot(document.GetForms());
			((INamedValueMap)document.GetForms().GetRootObject()).SetChild(StringDecoder2.GetString(1581218486), outlines);
		}
		return actions;
	}

	/// <summary>
	/// Gets or sets the action to be performed before the document is saved.
	/// </summary>
	public PdfAction BeforeSaving
	{
		get
		{
			return beforeSaving;
		}
		set
		{
			// The getters return these cached fields, not a fresh read of the dictionary, so each
			// field must be updated together with the entry.
			beforeSaving = value;
			SetAction(StringDecoder2.GetString(1580271850), value);
		}
	}

	/// <summary>
	/// Gets or sets the action to be performed before the document is closed.
	/// </summary>
	public PdfAction BeforeClosing
	{
		get
		{
			return beforeClosing;
		}
		set
		{
			beforeClosing = value;
			SetAction(StringDecoder2.GetString(1581218458), value);
		}
	}

	/// <summary>
	/// Gets or sets the action to be performed after the document is saved.
	/// </summary>
	public PdfAction AfterSaving
	{
		get
		{
			return afterSaving;
		}
		set
		{
			afterSaving = value;
			SetAction(StringDecoder2.GetString(1581218477), value);
		}
	}

	/// <summary>
	/// Gets or sets the action to be performed before the document is printed.
	/// </summary>
	public PdfAction BeforePrinting
	{
		get
		{
			return beforePrinting;
		}
		set
		{
			beforePrinting = value;
			SetAction(StringDecoder2.GetString(1581218468), value);
		}
	}

	/// <summary>
	/// Gets or sets the action to be performed after the document is printed.
	/// </summary>
	public PdfAction AfterPrinting
	{
		get
		{
			return afterPrinting;
		}
		set
		{
			afterPrinting = value;
			SetAction(StringDecoder2.GetString(1581218495), value);
		}
	}

	/// <summary>
	/// A null action removes the entry. Any other action replaces it. Removing can still create an
	/// empty actions dictionary, because it goes through GetActionsDictionary.
	/// </summary>
	private void SetAction(string actionName, PdfAction action)
	{
		if (action == null)
		{
			GetActionsDictionary().RemoveChild(actionName);
		}
		else
		{
			GetActionsDictionary().AddChild(actionName, action.ToPdfObject());
		}
	}
}
