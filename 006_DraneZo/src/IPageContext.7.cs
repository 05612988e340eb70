/*
 * COM-visible access to a document's resources, catalog, trailer and annotations, plus form fields
 * looked up, listed, added under a parent or alone, and removed.
 */
using System.Collections.Generic;
using System.Runtime.InteropServices;

[ComVisible(true)]
[Provider(ProviderKind.Com)]
internal interface IPageContext
{
	lcd GetResources();

	ayz GetCatalog();

	dzp GetTrailer();

	aaab GetAnnotations();

	rdc GetField(OperatorBase op);

	IEnumerable<rdc> GetFields();
	
	rdc GetRootField();
	
	void RemoveField(rdc field);
	
	void AddField(rdc parent, lsr field);
	
	void AddField(lsr field);
	
	IEnumerable<ikm> GetAnnotationList();
	
	IEnumerable<ValueFilter> GetFormFields();
}
