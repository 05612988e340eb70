/*
 * Signs each input PDF with the certificate held by SignOptions and collects one result per input.
 * For every input the bytes are first copied to the output stream and the document is opened on
 * that copy, so signing changes the output and not the input. ExecuteInternal reuses a named
 * signature field when one exists, or creates a new one through CreateSignField, and signs it.
 */
using System;
using System.IO;
using DraneZo.Facades;
using DraneZo.Forms;

namespace DraneZo.LowCode
{
	/// <summary>
	/// Sign plugin that provides signing with pfx file.
	/// </summary>
	public sealed class Signature : IPlugin
	{
		/// <summary>
		/// Applies one of provided action to document.
		/// </summary>
		/// <param name="options">One of possible actions</param>
		public ResultContainer Process(IPluginOptions options)
		{
			if (options == null)
				throw new ArgumentException("Pdf recoloring parameter is missing.", "Recolor filter specification");
			if (options is SignOptions)
				return ExecuteInternal(options as SignOptions);
			else
				throw new InvalidOperationException("Not supported operation requested");
		}

		private ResultContainer ExecuteInternal(SignOptions options)
		{
			var result = new ResultContainer();

			int i;
			for (i = 0; i < options.Inputs.Count; i++)
			{
				Stream inputStream = null;
				Stream outputStream = null;
				PKCS7Detached pkcs = null;
				Document image = null;
				try
				{
					inputStream = options.GetInputData(options.Inputs[i]);
					outputStream = options.SimulateSaveOption(i);
					DictionaryHelper.CopyStream(inputStream, outputStream);
					image = options.CreateDocument(outputStream, DocumentFormat.Sign, null);
					// A new PKCS7Detached is built for each input from the same pfx stream and
					// password, carrying the reason, contact and location from the options.
					pkcs = new PKCS7Detached(options.pfxStream, options.pfxPassword);
					pkcs.Reason = options.Reason;
					pkcs.ContactInfo = options.Contact;
					pkcs.Location = options.Location;

					ExecuteInternal(image, options, pkcs);

					options.AppendOutput(result, options, outputStream, i);
				}
				finally
				{
					image?.Dispose();
					if (options.CloseInputStreams)
						options.DisposeStream(inputStream);
					if (options.CloseOutputStreams)
						options.DisposeStream(outputStream);
				}
			}

			return result;
		}

		private void ExecuteInternal(Document document, SignOptions options, PKCS7Detached detachedCertificate)
		{
			DraneZo.Forms.SignatureField signatureField = null;

			// A Name that matches no field, or a field that is not a signature field, falls
			// through to creating a new field on PageNumber.
			if (options.Name != null)
			{
				signatureField = document.Form[options.Name] as DraneZo.Forms.SignatureField;
				if (signatureField != null)
				{
					// An invisible signature gets a trivial rectangle; a null Rectangle leaves the
					// existing field's rectangle unchanged.
					if (options.Visible == false)
						signatureField.Rect = Rectangle.Trivial;
					else if (options.Rectangle != null)
						signatureField.Rect = options.Rectangle;
				}
			}
			if (signatureField == null)
			{
				signatureField = CreateSignField(document, options);
			}

			signatureField.Sign(detachedCertificate);
		}

		private static DraneZo.Forms.SignatureField CreateSignField(Document document, SignOptions options)
		{
			DraneZo.Forms.SignatureField signatureField = PdfFileSignature.CreateSignatureField(document.Pages[options.PageNumber],
				options.Visible, options.Rectangle);
			// The new field gets a name not yet used in the document; after the save below, the
			// field is fetched back from the form by that name.
			string signatureFieldName = PdfFileSignature.GetUnusedSignatureName(document);
			signatureField.PartialName = signatureFieldName;
			document.Form.Add(signatureField, options.PageNumber);
			document.DocumentInfo.IsEncrypted = false;
			document.Save();

			return document.Form[signatureFieldName] as SignatureField;
		}
	}
}
