/*
 * Gives access to per-page document parts: resources, contents, annotations, the page, the model,
 * images and form fields. It also looks up an annotation target by object reference.
 */
using DraneZo;

using System.Collections.Generic;

internal interface IDocumentContext3
{
	IElementContainer GetResources();

	ContentCollection GetContents();

	IComparableBase GetAnnotations();

	Page GetPage();

	IDocumentModel2 GetModel();

	ImageCollection GetImages();

	IAnnotationTarget GetObject(ObjectReference A_0);

	List<IOperatorInfo> GetFormFields();
}
