/*
 * Bundles an input path, an output path and the editor fields for saving a template.
 */
using Galnoras.Assembly.Data;

namespace Galnoras.Assembly.Contract
{
	public class TemplateSaveOptions
	{		
		/// <summary>
		/// Stores each argument as given, without null checks.
		/// </summary>
		public TemplateSaveOptions(string inputPath, string outputPath, TemplateEditorField[] fields)
		{
			Fields = fields;
			InputPath = inputPath;
			OutputPath = outputPath;
		}
		
		public string InputPath { get; set; }

		public string OutputPath { get; set; }

		public TemplateEditorField[] Fields { get; set; }
	}
}
