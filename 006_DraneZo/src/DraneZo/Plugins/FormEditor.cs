/*
 * Process picks a handler by the runtime type of the options: add, remove or set form fields. Each
 * handler checks the sources, opens the source document, sets the Legacy flag, changes its form
 * fields, and saves the result. The save path is the first output's path, or the source path when
 * there are no outputs. The returned container holds one FileResult carrying the save path.
 */
using System;

namespace DraneZo.Plugins
{
	/// <summary>
	///     Form editor.
	///     <para>Adds, removes, sets various form fields.</para>
	/// </summary>
	public sealed class FormEditor : IPlugin
	{
		/// <inheritdoc />
		public ResultContainer Process(IPluginOptions options)
		{
			if (options == null)
			{
				throw new ArgumentException("no options", nameof(options));
			}

			// Options of any other type are rejected before dispatch, with the same message as the
			// final throw below.
			if (!(options is FormEditorOptions))
			{
				throw new InvalidOperationException("Unknown error");
			}

			// Checks run in the order add, remove, set, and the first type that matches handles
			// the request.
			var addOptions = options as FormEditorAddOptions;
			if (addOptions != null)
			{
				return ExecuteFormAdd(addOptions);
			}

			var removeOptions = options as FormEditorRemoveOptions;
			if (removeOptions != null)
			{
				return ExecuteFormRemove(removeOptions);
			}

			var setOptions = options as FormEditorSetOptions;
			if (setOptions != null)
			{
				return ExecuteFormSet(setOptions);
			}

			throw new InvalidOperationException("Unknown error");
		}

		private ResultContainer ExecuteFormAdd(FormEditorAddOptions options)
		{
			FileDataSource f;
			if (options.IsSourcesValid())
			{
				var sourcePath = options.GetSourcesFile();
				string savePath;
				// Only the first output is used, and it must be a FileDataSource, or an exception
				// is thrown. With no outputs, the edited document overwrites the source file.
				if (options.Outputs.Count >= 1)
				{
					if ((f = options.Outputs[0] as FileDataSource) != null)
						savePath = f.Path;
					else
					{
						throw new ArgumentException("Trying to save file to memory stream");
					}
				}
				else
				{
					savePath = sourcePath;
				}

				var doc = new Document(sourcePath);
				doc.SetFlags(DocumentFlags.Legacy);
				var fieldOptions = options.GetFieldCreateOptions();
				// Fields are added in the order of the create-options list.
				foreach (var item in fieldOptions)
				{
					FormFieldBuilder.AddField(doc, item);
				}

				doc.Save(savePath);

				return new ResultContainer {ResultCollection = {new FileResult(savePath)}};
			}

			throw new ArgumentException("Source file is not valid");
		}

		private ResultContainer ExecuteFormRemove(FormEditorRemoveOptions options)
		{
			FileDataSource f;
			if (options.IsSourcesValid())
			{
				var sourcePath = options.GetSourcesFile();
				string savePath;
				if (options.Outputs.Count >= 1)
				{
					if ((f = options.Outputs[0] as FileDataSource) != null)
						savePath = f.Path;
					else
					{
						throw new ArgumentException("Trying to save file to memory stream");
					}
				}
				else
				{
					savePath = sourcePath;
				}

				var doc = new Document(sourcePath);
				doc.SetFlags(DocumentFlags.Legacy);
				var allFields = doc.Form.Fields;

				// Remove options that are neither remove-all nor remove-selected delete nothing.
				// The appearances are still updated and the file is still saved.
				if (options is FormRemoveAllFieldsOptions)
				{
					foreach (var item in allFields)
					{
						doc.Form.Delete(item);
					}
				}
				else if (options is FormRemoveSelectedFieldsOptions removeSelectedOptions)
				{
					var checker = removeSelectedOptions.GetFieldSelector();

					foreach (var item in allFields)
					{
						// The selector decides each field by itself, so the fields it accepts are
						// deleted and the rest stay.
						if (checker(item))
						{
							doc.Form.Delete(item);
						}
					}
				}

				// Called once, after all deletions and before the save.
				doc.Form.UpdateAppearances();
				doc.Save(savePath);

				return new ResultContainer {ResultCollection = {new FileResult(savePath)}};
			}

			throw new ArgumentException("Sources are invalid");
		}

		private ResultContainer ExecuteFormSet(FormEditorSetOptions options)
		{
			FileDataSource f;
			if (options.IsSourcesValid())
			{
				var sourcePath = options.GetSourcesFile();
				string savePath;
				if (options.Outputs.Count >= 1)
				{
					if ((f = options.Outputs[0] as FileDataSource) != null)
						savePath = f.Path;
					else
					{
						throw new ArgumentException("Trying to save file to memory stream");
					}
				}
				else
				{
					savePath = sourcePath;
				}

				var doc = new Document(sourcePath);
				doc.SetFlags(DocumentFlags.Legacy);
				var allFields = doc.Form.Fields;
				// The selector and the set options are fetched once and reused for every field.
				// ApplyTo then applies the type-specific settings only to fields of the matching
				// kind.
				var checker = options.GetSelectField();
				var targetOptions = options.GetSetOptions();

				foreach (var item in allFields)
				{
					if (checker(item))
					{
						targetOptions.ApplyTo(item);
					}
				}

				doc.Save(savePath);

				return new ResultContainer {ResultCollection = {new FileResult(savePath)}};
			}

			throw new ArgumentException("Sources are invalid");
		}
	}
}
