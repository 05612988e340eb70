/*
 * Encrypts or decrypts every input PDF of the given options and collects one result per input.
 * Process picks the branch by the options' runtime type; each branch reads input i, opens it as a
 * document, applies the change, saves to the output stream for index i and appends it to the
 * result container. Cleanup in finally disposes the document and, depending on the options' flags,
 * the input and output streams.
 */
using System;
using System.IO;
using DraneZo.Facades;

namespace DraneZo.LowCode
{
	/// <summary>
	/// Security plugin that provides encription and decription of PDF documents.
	/// </summary>
	public sealed class Security : IPlugin
	{
		/// <summary>
		/// Applies one of proveded action (encription, decription) to document.
		/// </summary>
		/// <param name="options">One of possible actions</param>
		public ResultContainer Process(IPluginOptions options)
		{
			// Null throws ArgumentException; any type other than the two option classes throws
			// InvalidOperationException.
			if (options == null)
				throw new ArgumentException("Pdf recoloring parameter is missing.", "Recolor filter specification");
			if (options is EncryptionOptions)
				return ExecuteInternal(options as EncryptionOptions);
			else if (options is DecryptionOptions)
				return ExecuteInternal(options as DecryptionOptions);
			else
				throw new InvalidOperationException("Not supported operation requested");
		}

		#region Encryption processing

		private ResultContainer ExecuteInternal(EncryptionOptions options)
		{
			var result = new ResultContainer();

			// An exception on any input is raised after that input's cleanup, ending the loop, so
			// no container is returned for inputs already handled.
			for (int i = 0; i < options.Inputs.Count; i++)
			{
				Stream inputStream = null;
				Stream outputStream = null;
				Document image = null;
				try
				{
					inputStream = options.GetInputData(options.Inputs[i]);
					image = options.CreateDocument(inputStream, DocumentFormat.Security, null);
					ExecuteInternal(image, options);

					outputStream = options.SimulateSaveOption(i);
					image.Save(outputStream);

					options.AppendOutput(result, options, outputStream, i);
				}
				finally
				{
					image?.Dispose();
					// Streams are released only when the matching option flag asks for it;
					// otherwise the caller keeps ownership.
					if (options.CloseInputStreams)
						options.DisposeStream(inputStream);
					if (options.CloseOutputStreams)
						options.DisposeStream(outputStream);
				}
			}

			return result;
		}

		private void ExecuteInternal(Document document, EncryptionOptions options)
		{
			document.Encrypt(options.UserPassword, options.OwnerPassword,
				   options.DocumentPrivilege, options.CryptoAlgorithm, true);
		}

		#endregion // Encryption processing

		#region Decryption processing

		private ResultContainer ExecuteInternal(DecryptionOptions options)
		{
			var result = new ResultContainer();

			for (int i = 0; i < options.Inputs.Count; i++)
			{
				Stream inputStream = null;
				Stream outputStream = null;
				Document image = null;
				try
				{
					inputStream = options.GetInputData(options.Inputs[i]);
					// Unlike encryption, the document is opened with the owner password so that it
					// can be decrypted.
					image = options.CreateDocument(inputStream, DocumentFormat.Security, options.OwnerPassword);
					ExecuteInternal(image);

					outputStream = options.SimulateSaveOption(i);
					image.Save(outputStream);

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

		private void ExecuteInternal(Document document)
		{
			document.Decrypt();
		}

		#endregion // Decryption processing
	}
}
