/// <summary>
/// Render target exposing a session, resources, five bounds values, six dictionaries, five numbers,
/// labels and page lists, with setters for the form, the first page list and the first label. Draw
/// and DrawAt take an INodeLink2, DrawAt adding an index, while Translate, TransformBy, Save and
/// Restore act on the surface.
/// </summary>
internal interface IRenderSurface2
{
	ITimedSession GetSession();

	IMultiStyleMap Resources();

	IBoundedValues GetBounds1();

	IBoundedValues GetBounds2();

	IBoundedValues GetBounds3();

	IBoundedValues GetBounds4();

	IBoundedValues GetBounds5();

	IPdfDictionary GetDictionary1();

	IPage GetPage();

	INumericValue GetNumber1();

	IPdfDictionary GetDictionary2();

	IDictionaryResource GetResource1();

	IPageList Calculations();

	INumericValue GetNumber2();

	IFormDictionary GetForm();

	void SetForm(IFormDictionary form);

	IPageList GetPageList();

	void SetPageList(IPageList pages);

	IPdfDictionary GetDictionary3();

	IDictionaryResource GetResource2();

	IPdfDictionary GetDictionary4();

	INumericValue GetNumber3();

	ITextFragment GetTextFragment();

	INumericValue GetNumber4();

	IPdfDictionary GetDictionary5();

	ILabeledText GetLabel();

	void SetLabel(ILabeledText label);

	ILabeledText GetLabel2();

	IPdfDictionary GetDictionary6();

	INumericValue GetNumber5();

	IPageList GetPageList2();

	void Draw(INodeLink2 link);

	void DrawAt(int index, INodeLink2 link);

	void Translate(double x, double y);

	void TransformBy(wpz matrix);

	void Save();

	void Restore();
}
