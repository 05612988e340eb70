/*
 * Builds a Rendition action for a screen annotation as a chain of nested dictionaries. The action
 * points back to the annotation through AN and holds a media rendition (MR), which holds a media
 * clip (MCD) with MediaPermissions and a file specification. The clip and the rendition are each
 * wrapped by PdfObjectFactory.smethod_14 before being stored under C and R. The action is wrapped
 * the same way and passed to method_3. The second constructor adopts an existing dictionary
 * instead.
 */
using System.IO;
using DraneZo.InteractiveFeatures.Annotations;
using DorroNix;
using PdfModel;

namespace DraneZo.InteractiveFeatures
{
	public sealed class RenditionAction : PdfAction
	{
		internal RenditionAction(string filePath, ScreenAnnotation screenAnnotation)
		{
			IPdfDictionary action = PdfObjectFactory.smethod_20(screenAnnotation.GetEngineObject());
			action.imethod_50("S", PdfObjectFactory.smethod_8("Rendition"));
			action.imethod_50("AN", screenAnnotation.GetEngineObject());
			action.imethod_50("OP", PdfObjectFactory.smethod_24(0));
			IPdfDictionary rendition = PdfObjectFactory.smethod_20(action);
			rendition.imethod_50("S", PdfObjectFactory.smethod_8("MR"));
			// Only the file name appears in the descriptive names, so "clips/intro.swf" gives
			// "Rendition from intro.swf".
			string fileName = Path.GetFileName(filePath);
			rendition.imethod_50("N", PdfObjectFactory.smethod_17("Rendition from " + fileName, rendition));
			IPdfDictionary mediaClip = PdfObjectFactory.smethod_20(rendition);
			mediaClip.imethod_50("S", PdfObjectFactory.smethod_8("MCD"));
			mediaClip.imethod_50("N", PdfObjectFactory.smethod_17("Media clip from " + fileName, mediaClip));
			// The content type is fixed whatever the file's extension.
			mediaClip.imethod_50("CT", PdfObjectFactory.smethod_17("application/x-shockwave-flash", mediaClip));
			IPdfDictionary permissions = PdfObjectFactory.smethod_20(mediaClip);
			permissions.imethod_50("Type", PdfObjectFactory.smethod_8("MediaPermissions"));
			permissions.imethod_50("TF", PdfObjectFactory.smethod_17("TEMPACCESS", permissions));
			mediaClip.imethod_50("P", permissions);
			FileSpecification fileSpecification = new FileSpecification(filePath, screenAnnotation);
			mediaClip.imethod_50("D", fileSpecification.method_2());
			IAnnotationDictionary mediaClipReference = PdfObjectFactory.smethod_14(mediaClip, mediaClip.imethod_28().imethod_10(), 0, mediaClip);
			rendition.imethod_50("C", mediaClipReference);
			IAnnotationDictionary renditionReference = PdfObjectFactory.smethod_14(rendition, rendition.imethod_28().imethod_10(), 0, rendition);
			action.imethod_50("R", renditionReference);
			method_3(PdfObjectFactory.smethod_14(action, action.imethod_28().imethod_10(), 0, action));
		}

		internal RenditionAction(IPdfDictionary dictionary)
		{
			method_1(dictionary);
		}
	}
}
