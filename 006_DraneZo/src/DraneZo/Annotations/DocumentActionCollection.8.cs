/*
 * Exposes five document-level actions, each stored under its own key in an actions dictionary
 * attached to the form dictionary of the engine document. The constructor reads whatever actions
 * already exist. Each property setter stores the field and then calls SetAction, which writes the
 * action's native object for a non-null action or removes the key for null. The actions dictionary
 * itself is created by GetActionsDictionary, only when a non-null action is set and the dictionary
 * is absent.
 */
using System.Text;

namespace DraneZo.Annotations;

public sealed class DocumentActionCollection
{
    private PdfAction beforeSaving;
    private PdfAction beforeClosing;
    private PdfAction afterSaving;
    private PdfAction beforePrinting;
    private PdfAction afterPrinting;
    /// <summary>
    /// Engine document whose form dictionary is looked up again on every write, so changes reach
    /// the dictionary current at that moment.
    /// </summary>
    internal IDocumentFile document;

    public PdfAction BeforeSaving
    {
        get
        {
            return beforeSaving;
        }
        set
        {
            beforeSaving = value;
            SetAction(ResourceStrings.GetString(644227718), beforeSaving);
        }
    }

    public PdfAction BeforeClosing
    {
        get
        {
            return beforeClosing;
        }
        set
        {
            beforeClosing = value;
            SetAction(ResourceStrings.GetString(644357301), beforeClosing);
        }
    }

    public PdfAction AfterSaving
    {
        get
        {
            return afterSaving;
        }
        set
        {
            afterSaving = value;
            SetAction(ResourceStrings.GetString(644357294), afterSaving);
        }
    }

    public PdfAction BeforePrinting
    {
        get
        {
            return beforePrinting;
        }
        set
        {
            beforePrinting = value;
            SetAction(ResourceStrings.GetString(644357287), beforePrinting);
        }
    }

    public PdfAction AfterPrinting
    {
        get
        {
            return afterPrinting;
        }
        set
        {
            afterPrinting = value;
            SetAction(ResourceStrings.GetString(644357336), afterPrinting);
        }
    }

    /// <summary>
    /// When the form dictionary has no actions entry, all five fields stay null.
    /// </summary>
    public DocumentActionCollection(Document document)
    {
        if (document.EngineDocument.GetForms().AsDictionary().ContainsKey(ResourceStrings.GetString(644134200)))
        {
            IPdfDictionary dictionary = document.EngineDocument.GetForms().AsDictionary()[ResourceStrings.GetString(644134200)].AsDictionary();
            // An entry that is not a dictionary reaches PdfAction.Create as null through the as
            // cast.
            beforeSaving = PdfAction.Create(dictionary[ResourceStrings.GetString(644227718)] as IPdfDictionary);
            beforeClosing = PdfAction.Create(dictionary[ResourceStrings.GetString(644357301)] as IPdfDictionary);
            afterSaving = PdfAction.Create(dictionary[ResourceStrings.GetString(644357294)] as IPdfDictionary);
            beforePrinting = PdfAction.Create(dictionary[ResourceStrings.GetString(644357287)] as IPdfDictionary);
            afterPrinting = PdfAction.Create(dictionary[ResourceStrings.GetString(644357336)] as IPdfDictionary);
        }
        this.document = document.EngineDocument;
    }

    /// <summary>
    /// A null action removes the entry instead of writing one, and creates no actions dictionary.
    /// </summary>
    private void SetAction(string key, PdfAction action)
    {
        if (action != null)
        {
            GetActionsDictionary().Add(key, action.ToNativeObject());
            return;
        }
        IPdfDictionary dictionary = AnnotationFactory.GetDictionary(document.GetForms().AsDictionary(), ResourceStrings.GetString(644134200));
        if (dictionary != null && dictionary.ContainsKey(key))
        {
            dictionary.Remove(key);
        }
    }

    /// <summary>
    /// Creates and attaches the actions dictionary when it is absent. It also inserts a node into
    /// the forms info under a separate key if that key is missing, so both exist before the caller
    /// adds the action.
    /// </summary>
    private IPdfDictionary GetActionsDictionary()
    {
        IPdfDictionary dictionary = AnnotationFactory.GetDictionary(document.GetForms().AsDictionary(), ResourceStrings.GetString(644134200));
        if (dictionary == null)
        {
            dictionary = new ActionDictionary(document.GetForms());
            document.GetForms().AsDictionary().Add(ResourceStrings.GetString(644134200), dictionary);
        }
        if (!document.GetForms().GetInfo().ContainsKey(ResourceStrings.GetString(644357329)))
        {
            IDomNode value = NativeConverter.CreateNode(document.GetForms());
            document.GetForms().GetInfo().Insert(ResourceStrings.GetString(644357329), value);
        }
        return dictionary;
    }
}
