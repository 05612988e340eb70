/*
 * Signs every input document of a signature request and collects the outputs. Build accepts only
 * an ISignatureRequest. For each input, SignDocuments copies it through AnnotationFactory.dako
 * into the output stream, loads that stream as a Document and builds a PKCS7Detached signature
 * with reason, contact and location. ApplySignature then signs a named field or a newly created
 * one, and ctrq records the output.
 */
using System;
using System.IO;
using DraneZo;
using DraneZo.Forms;

internal sealed class DocumentSigner : IPathBuilder5
{
	public OutputFileList Build(ConversionBase conversion)
	{
		if (conversion == null)
		{
			throw new ArgumentException(StringTable.bjbg(391249386), StringTable.bjbg(390543226));
		}
		if (conversion is ISignatureRequest)
		{
			return SignDocuments(conversion as ISignatureRequest);
		}
		throw new InvalidOperationException(StringTable.bjbg(390543217));
	}

	private OutputFileList SignDocuments(ISignatureRequest request)
	{
		OutputFileList result = new OutputFileList();
		for (int i = 0; i < request.__na59980b5e2e52082ab04d23b().Count; i++)
		{
			Stream input = null;
			Stream output = null;
			try
			{
				input = request.ctrp(request.__na59980b5e2e52082ab04d23b()[i]);
				output = request.ctrs(i);
				AnnotationFactory.dako(input, output);
				Document document = request.ctrl(output, HashAlgorithmKind2.Pdf, null);
				PKCS7Detached signature = new PKCS7Detached(request.dfew, request.dfex);
				signature.Reason = request.dffl();
				signature.ContactInfo = request.dffn();
				signature.Location = request.dffp();
				ApplySignature(document, request, signature);
				request.ctrq(result, request, output, i);
			}
			finally
			{
				// Runs even when signing throws; the request's flags decide whether each stream is
				// closed here or left to the caller.
				if (request.ctrh())
				{
					request.ctro(input);
				}
				if (request.ctrj())
				{
					request.ctro(output);
				}
			}
		}
		return result;
	}

	private void ApplySignature(Document document, ISignatureRequest request, PKCS7Detached signature)
	{
		SignatureField field;
		if (request.dffr() != null)
		{
			field = document.Form[request.dffr()] as SignatureField;
			if (field != null)
			{
				// For an existing field, dffh false collapses its rectangle to Rectangle.Trivial;
				// true keeps it unless dffj supplies a new one.
				if (!request.dffh())
				{
					field.Rect = Rectangle.Trivial;
				}
				else
				{
					if (request.dffj() != null)
					{
						field.Rect = request.dffj();
					}
				}
			}
		}
		else
		{
			field = CreateField(document, request);
		}
		field.Sign(signature);
	}

	private static SignatureField CreateField(Document document, ISignatureRequest request)
	{
		SignatureField field = DraneZo.Facades.PdfFileSignature.CreateSignatureField(document.Pages[request.dfff()], request.dffh(), request.dffj());
		string name = DraneZo.Facades.PdfFileSignature.GenerateFieldName(document);
		field.PartialName = name;
		// The field is added on page dfff and the document saved before the field is fetched back
		// by its generated name.
		document.Form.Add(field, request.dfff());
		document.gwah.__n788bc2452962b8cfb8026df4(false);
		document.Save();
		return document.Form[name] as SignatureField;
	}
}
