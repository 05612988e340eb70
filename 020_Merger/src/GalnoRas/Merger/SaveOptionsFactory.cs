/*
 * Builds save-option objects for several document libraries from a format and, where used, a
 * password. The word-processing overload picks an option class for each format family and sets the
 * password only when it is non-empty, otherwise falling back to the library's own factory. The
 * diagram overload ignores its password, and the note overload always assigns it, even when it is
 * null.
 */
using System;
using ZenbeMex;
using ZenbeMex.Saving;

namespace GalnoRas.Merger
{
	class SaveOptionsFactory
	{
		public static SaveOptions Create(SaveFormat format, string password)
		{
			SaveOptions options;
			switch (format)
			{
				case SaveFormat.Docx:
				case SaveFormat.Docm:
				case SaveFormat.Dotx:
				case SaveFormat.Dotm:
					options = new OoxmlSaveOptions(format);
					if (!String.IsNullOrEmpty(password))
					{
						((OoxmlSaveOptions)options).Password = password;
					}
					break;

				case SaveFormat.Doc:
				case SaveFormat.Dot:
					options = new DocSaveOptions(format);
					if (!String.IsNullOrEmpty(password))
					{
						((DocSaveOptions)options).Password = password;
					}
					break;

				case SaveFormat.Odt:
					options = new OdtSaveOptions(format);
					if (!String.IsNullOrEmpty(password))
					{
						((OdtSaveOptions)options).Password = password;
					}

					break;

				case SaveFormat.Ott:
					options = new OdtSaveOptions(format);
					// The save format is set to Ott again after the options are constructed.
					options.SaveFormat = SaveFormat.Ott;
					if (!String.IsNullOrEmpty(password))
					{
						((OdtSaveOptions)options).Password = password;
					}

					break;

				default:
					// Formats that reach this branch get no password, even when one is supplied.
					options = SaveOptions.CreateSaveOptions(format);
					break;
			}


			return options;
		}

		public static Aspose.Diagram.Saving.SaveOptions Create(FileFormat2 format, string password)
		{
			// The password parameter is not used; only the mapped save format reaches the diagram
			// options.
			return new Aspose.Diagram.Saving.DiagramSaveOptions(FormatMapper3.ToDiagramSaveFormat(format));
		}

		public static DraneZo.SaveOptions Create(DraneZo.SaveFormat format)
		{
			switch (format)
			{
				case DraneZo.SaveFormat.TeX:
					return new DraneZo.LaTeXSaveOptions();
				case DraneZo.SaveFormat.Epub:
					return new DraneZo.EpubSaveOptions
					{
						ContentRecognitionMode = DraneZo.EpubSaveOptions.RecognitionMode.Fixed
					};
				case DraneZo.SaveFormat.Xps:
					return new DraneZo.XpsSaveOptions();
				case DraneZo.SaveFormat.Doc:
					return new DraneZo.DocSaveOptions();
			}

			// Every format without a case above, PDF included, gets PDF options.
			return new DraneZo.PdfSaveOptions();
		}

		public static Aspose.Note.Saving.SaveOptions CreateNoteSaveOptions(FileFormat2 format, string password)
		{
			return new Aspose.Note.Saving.OneSaveOptions()
			{
				DocumentPassword = password
			};
		}
	}
}
