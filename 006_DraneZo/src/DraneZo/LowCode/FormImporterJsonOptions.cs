/*
 * Collects PDF/JSON input pairs and their output destinations for FormImporter, which processes
 * them by matching index.
 */
using System;
using System.Collections.Generic;
using System.Text;
namespace DraneZo.LowCode;

public sealed class FormImporterJsonOptions : IPluginOptions, IOutputOptions
{
	private readonly List<FormJsonImportSource> inputs;

	private readonly List<IDataSource> outputs;

	/// <summary>
	/// Inputs is exposed read-only, so pairs can be added only through AddInput, which rejects a
	/// null PDF or JSON source. Outputs returns the list itself, so items added to it directly skip
	/// AddOutput's null check.
	/// </summary>
	public IReadOnlyList<FormJsonImportSource> Inputs => inputs;

	public List<IDataSource> Outputs => outputs;

	public FormImporterJsonOptions()
	{
		inputs = new List<FormJsonImportSource>();
		outputs = new List<IDataSource>();
	}

	public void AddInput(IDataSource pdfSource, IDataSource jsonSource)
	{
		if (pdfSource == null)
		{
			throw new ArgumentNullException(ResourceStrings.GetString(1580930604));
		}
		if (jsonSource == null)
		{
			throw new ArgumentNullException(ResourceStrings.GetString(1580930593));
		}
		inputs.Add(new FormJsonImportSource(pdfSource, jsonSource));
	}

    public void AddOutput(IDataSource saveDataSource)
    {
        if (saveDataSource == null)
        {
            throw new ArgumentNullException(ResourceStrings.GetString(1580930618));
        }
        outputs.Add(saveDataSource);
    }
}
