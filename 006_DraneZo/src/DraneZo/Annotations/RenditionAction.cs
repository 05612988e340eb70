/*
 * Represents a Rendition action whose dictionary is reached through henm(). Its properties read
 * and write the R, OP and JS entries on demand, caching only the parsed Rendition. One constructor
 * wraps an existing action dictionary. The other builds a complete media-rendition chain for a
 * file tied to a screen annotation.
 */
using System;
using System.IO;

namespace DraneZo.Annotations;

public sealed class RenditionAction : PdfAction
{
	private Rendition rendition;

	public Rendition Rendition
	{
		get
		{
			// Parsed once from the R entry and then cached, so later changes to R are not seen
			// here.
			if (rendition == null && henm().ContainsKey("R"))
			{
				rendition = Annotations.Rendition.FromDictionary(henm()["R"].__na9da9eac0c02df734c1add76());
			}
			return rendition;
		}
	}

	public RenditionOperation RenditionOperation
	{
		get
		{
			// -1 stands for a missing or non-numeric OP entry.
			int operation = -1;
			if (henm() != null && henm().ContainsKey("OP") && henm()["OP"].GetSm() != null)
			{
				operation = henm()["OP"].GetSm().IntValue();
			}
			RenditionOperation result = RenditionOperation.Undefined;
			// Any number not declared in RenditionOperation, including -1, maps to Undefined
			// rather than producing an undeclared enum value.
			if (Enum.IsDefined(typeof(RenditionOperation), operation))
			{
				result = (RenditionOperation)operation;
			}
			return result;
		}
		set
		{
			if (henm() != null)
			{
				// The enum's integer value is stored as a numeric entry.
				henm().AddChild("OP", (IStreamObject)new NumericValue4((double)(int)value));
			}
		}
	}

	public string JavaScript
	{
		get
		{
			string text = null;
			if (henm() != null)
			{
				// JS may hold a string or a stream. The string form is tried first, and a stream's
				// bytes are decoded as ASCII.
				text = CommonHelpers.GetStringEntry(henm(), "JS");
				if (text == null)
				{
					Stream stream = CommonHelpers.GetStreamEntry(henm(), "JS");
					if (stream != null)
					{
						text = new string(global::System.Text.Encoding.ASCII.GetChars(CommonHelpers.ReadStreamToBytes(stream)));
					}
				}
			}
			return text;
		}
		set
		{
			if (henm() != null)
			{
				// Always writes JS as a text string, replacing any stream form.
				henm().AddChild("JS", (IStreamObject)new EncodedText2((DocumentContext)henm(), value));
			}
		}
	}

	/// <summary>
	/// Builds nested dictionaries: an action (S Rendition, AN pointing at the screen annotation, OP
	/// 0) holding a media rendition, which holds a media clip with playback criteria and the file
	/// specification. Each dictionary is created with its parent as context.
	/// </summary>
	internal RenditionAction(string fileName, ScreenAnnotation screenAnnotation)
	{
		INamedValueMap actionDictionary = PdfObjectFactory.CreateStreamDictionary((DocumentContext)screenAnnotation.heal(), null);
		actionDictionary.SetChild("S", (IStreamObject)PdfObjectFactory.CreateName("Rendition"));
		actionDictionary.SetChild("AN", (IStreamObject)screenAnnotation.heal());
		actionDictionary.SetChild("OP", (IStreamObject)PdfObjectFactory.CreateNumber(0));
		INamedValueMap renditionDictionary = PdfObjectFactory.CreateStreamDictionary((DocumentContext)actionDictionary, null);
		renditionDictionary.SetChild("S", (IStreamObject)PdfObjectFactory.CreateName("MR"));
		// Only the file name is used in the names: "media/clip.mpg" yields "clip.mpg", so N is
		// "Rclip.mpg" and the clip's N is "LRenditionclip.mpg".
		string text = System.IO.Path.GetFileName(fileName);
		renditionDictionary.SetChild("N", (IStreamObject)PdfObjectFactory.CreateStringObjectFromText("R" + text, (DocumentContext)renditionDictionary));
		INamedValueMap clipDictionary = PdfObjectFactory.CreateStreamDictionary((DocumentContext)renditionDictionary, null);
		clipDictionary.SetChild("S", (IStreamObject)PdfObjectFactory.CreateName(MessageLookup.GetString(1581209042)));
		clipDictionary.SetChild("N", (IStreamObject)PdfObjectFactory.CreateStringObjectFromText("LRendition" + text, (DocumentContext)clipDictionary));
		clipDictionary.SetChild("MH", (IStreamObject)PdfObjectFactory.CreateStringObjectFromText("U1__I1", (DocumentContext)clipDictionary));
		INamedValueMap criteriaDictionary = PdfObjectFactory.CreateStreamDictionary((DocumentContext)clipDictionary, null);
		criteriaDictionary.SetChild("CT", (IStreamObject)PdfObjectFactory.CreateName("video/mpeg"));
		criteriaDictionary.SetChild("AL", (IStreamObject)PdfObjectFactory.CreateStringObjectFromText("TH U1__I1", (DocumentContext)criteriaDictionary));
		clipDictionary.SetChild("BE", (IStreamObject)criteriaDictionary);
		FileSpecification fileSpecification = new FileSpecification(fileName, screenAnnotation);
		clipDictionary.SetChild("P", (IStreamObject)fileSpecification.hhly());
		// Each finished dictionary is wrapped by CreateDictionaryWithParent, and the wrapper, not
		// the bare dictionary, becomes the parent's entry. The action's own wrapper is passed to
		// henp.
		IChannelState clipReference = PdfObjectFactory.CreateDictionaryWithParent((DocumentContext)clipDictionary, clipDictionary.__nbf4de1c10f1baece75e16c6f().__nf1f94fae131207b915e21028(), 0, (IStreamObject)clipDictionary);
		renditionDictionary.SetChild("C", (IStreamObject)clipReference);
		IChannelState renditionReference = PdfObjectFactory.CreateDictionaryWithParent((DocumentContext)renditionDictionary, renditionDictionary.__nbf4de1c10f1baece75e16c6f().__nf1f94fae131207b915e21028(), 0, (IStreamObject)renditionDictionary);
		actionDictionary.SetChild("R", (IStreamObject)renditionReference);
		henp(PdfObjectFactory.CreateDictionaryWithParent((DocumentContext)actionDictionary, actionDictionary.__nbf4de1c10f1baece75e16c6f().__nf1f94fae131207b915e21028(), 0, (IStreamObject)actionDictionary));
	}

	internal RenditionAction(INamedValueMap actionDictionary)
	{
		// Wraps an existing action dictionary without adding any entries.
		henn(actionDictionary);
	}
}
