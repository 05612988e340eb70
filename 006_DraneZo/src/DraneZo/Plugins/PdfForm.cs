/*
 * Routes a form-plugin request to one of five handlers, chosen by the runtime type of its options
 * object. Each handler loads a PDF as a Document, switches it to form mode and works on its
 * fields. The add, remove, flatten and set handlers share one save-path rule: with no save target
 * the input file is overwritten, otherwise the first target must be a FileDataSource whose path is
 * used. Fields are picked by a predicate from the options or, for removal and flattening when no
 * predicate is set, by page numbers matched against each field's PageIndex. The CSV export reads
 * every data source and appends one delimited line per document to the target file.
 */
namespace DraneZo.Plugins
{
  using System;
  using System.IO;
  using System.Text;

  /// <summary>
  /// Represents form plugin.
  /// </summary>
  public sealed class PdfForm : IPlugin
  {
    /// <summary>
    /// Method for running the plugin. Must be implemented in the derived class.
    /// Base class method must not be called.
    /// </summary>
    /// <param name="options">The options of the executable plugin method. Must implement IPluginOptions.</param>
    /// <returns>The result of the execution. <see cref="IPluginResult"/></returns>
    public ResultContainer Process(IPluginOptions options)
    {
      // A null options value is reported as ArgumentException, not ArgumentNullException.
      if (options == null)
      {
        throw new ArgumentException("Options must not be null", nameof(options));
      }


      // The type tests run in order and the first match wins; an options type that matches none of
      // them reaches the InvalidOperationException at the end.
      if (options is PdfFormAddFieldsOptions addFieldsOptions)
      {
        return this.SetFields(addFieldsOptions);
      }

      if (options is PdfFormRemoveFieldsOptions removeFieldsOptions)
      {
        return this.RemoveFields(removeFieldsOptions);
      }

      if (options is PdfFormFlattenFieldsOptions flattenFieldsOptions)
      {
        return this.FlattenFields(flattenFieldsOptions);
      }

      if (options is PdfFormSetFieldOptions setFieldOptions)
      {
        return this.SetField(setFieldOptions);
      }

      if (options is PdfFormExportValuesToCsvOptions exportValuesToCsvOptions)
      {
        return this.ExportValuesToCsv(exportValuesToCsvOptions);
      }

      throw new InvalidOperationException("");
    }

    private ResultContainer SetFields(PdfFormAddFieldsOptions options)
    {
      if (options.RequiredOptionsAreSetted())
      {
        string loadPath = options.GetPath();
        string savePath;

        // With an empty SaveTargetsCollection the result is written back over the loaded file;
        // only the first save target is read, so any further targets are ignored.
        if (options.SaveTargetsCollection.Count < 1)
        {
          savePath = loadPath;
        }
        else
        {
          if (options.SaveTargetsCollection[0] is not FileDataSource targetFile)
            throw new ArgumentException("The save target must be a file");

          savePath = targetFile.Path;
        }

        var pdf = new Document(loadPath);
        // Every handler switches the loaded document to PluginKind.Form before it reads or changes
        // any field.
        pdf.SetPluginMode(PluginKind.Form);

        foreach (var fieldOption in options.GetFieldsCreateOptions)
        {
          // Each create option is passed to FieldOptionsProcessor together with the document, so
          // fields are added in list order.
          FieldOptionsProcessor.AddField(pdf, fieldOption);
        }

        pdf.Save(savePath);

        // The returned path equals the input path when no save target was given.
        return new ResultContainer { ResultCollection = { new FileResult(savePath) } };
      }

      throw new ArgumentException("Options must be setted");
    }

    private ResultContainer RemoveFields(PdfFormRemoveFieldsOptions options)
    {
      if (options.RequiredOptionsAreSetted())
      {
        string loadPath = options.GetPath();
        string savePath;

        if (options.SaveTargetsCollection.Count < 1)
        {
          savePath = loadPath;
        }
        else
        {
          if (options.SaveTargetsCollection[0] is not FileDataSource targetFile)
            throw new ArgumentException("The save target must be a file");

          savePath = targetFile.Path;
        }

        var pdf = new Document(loadPath);
        pdf.SetPluginMode(PluginKind.Form);

        // A selection predicate takes precedence, and the page numbers are read only when it is
        // null.
        if (options.GetSelectFieldDelegate != null)
        {
          foreach (var field in pdf.Form.Fields)
          {
            if (options.GetSelectFieldDelegate(field))
            {
              pdf.Form.Delete(field);
            }
          }
        }
        else
        {
          var pageNumbers = options.GetPageNumbers;

          foreach (var field in pdf.Form.Fields)
          {
            // For example, with page numbers {1, 3}, a field whose PageIndex is 3 is deleted and
            // one whose PageIndex is 2 is kept.
            if (pageNumbers.Contains(field.PageIndex))
            {
              pdf.Form.Delete(field);
            }
          }
        }

        // Appearances are regenerated after the deletions and before the save.
        pdf.Form.UpdateAppearance();
        pdf.Save(savePath);

        return new ResultContainer { ResultCollection = { new FileResult(savePath) } };
      }

      throw new ArgumentException("Options must be setted");
    }

    private ResultContainer FlattenFields(PdfFormFlattenFieldsOptions options)
    {
      if (options.RequiredOptionsAreSetted())
      {
        string loadPath = options.GetPath();
        string savePath;

        if (options.SaveTargetsCollection.Count < 1)
        {
          savePath = loadPath;
        }
        else
        {
          if (options.SaveTargetsCollection[0] is not FileDataSource targetFile)
            throw new ArgumentException("The save target must be a file");

          savePath = targetFile.Path;
        }

        var pdf = new Document(loadPath);
        pdf.SetPluginMode(PluginKind.Form);

        // Flattening follows the same selection rule as removal: the predicate first, page numbers
        // otherwise.
        if (options.GetSelectFieldDelegate != null)
        {
          foreach (var field in pdf.Form.Fields)
          {
            if (options.GetSelectFieldDelegate(field))
            {
              field.Flatten();
            }
          }
        }
        else
        {
          var pageNumbers = options.GetPageNumbers;

          foreach (var field in pdf.Form.Fields)
          {
            if (pageNumbers.Contains(field.PageIndex))
            {
              field.Flatten();
            }
          }
        }

        pdf.Form.UpdateAppearance();
        pdf.Save(savePath);

        return new ResultContainer { ResultCollection = { new FileResult(savePath) } };
      }

      throw new ArgumentException("Options must be setted");
    }

    private ResultContainer SetField(PdfFormSetFieldOptions options)
    {
      if (options.RequiredOptionsAreSetted())
      {
        string loadPath = options.GetPath();
        string savePath;

        if (options.SaveTargetsCollection.Count < 1)
        {
          savePath = loadPath;
        }
        else
        {
          if (options.SaveTargetsCollection[0] is not FileDataSource targetFile)
            throw new ArgumentException("The save target must be a file");

          savePath = targetFile.Path;
        }

        var pdf = new Document(loadPath);
        pdf.SetPluginMode(PluginKind.Form);

        var selectFieldDelegate = options.GetSelectFieldDelegate;
        var settedOptions = options.GetSettedOptions;

        // Unlike removal and flattening, there is no page-number fallback here, so the predicate
        // is called for every field.
        foreach (var field in pdf.Form.Fields)
        {
          if (selectFieldDelegate(field))
          {
            // Which properties change depends on the options type's ApplyTo. In
            // FieldOptions.ApplyTo only non-null values are copied, and some of them, such as
            // UseFontSubset or MaxFontSize, go to static members, so they outlast this call. The
            // check box variant applies Checked and Style only when the field is a CheckboxField.
            settedOptions.ApplyTo(field);
          }
        }

        pdf.Save(savePath);

        return new ResultContainer { ResultCollection = { new FileResult(savePath) } };
      }

      throw new ArgumentException("Options must be setted");
    }

    private ResultContainer ExportValuesToCsv(PdfFormExportValuesToCsvOptions options)
    {
      // Export uses its own check and needs a save target; it has no fallback to the input path.
      if (!options.RequiredExportOptionsAreSetted())
      {
        throw new ArgumentException("Options must be setted");
      }

      if (options.SaveTargetsCollection[0] is not FileDataSource targetFile)
        throw new ArgumentException("The save target must be a file");

      string savePath = targetFile.Path;
      // The writer opens the file in append mode, so existing content is kept and the new rows
      // follow it.
      SerializeStrings(options, savePath);

      return new ResultContainer { ResultCollection = { new FileResult(savePath) } };
    }

    private static void SerializeStrings(PdfFormExportValuesToCsvOptions options, string savePath)
    {
      using StreamWriter writer = new StreamWriter(savePath, true);

      foreach (var source in options.DataCollection)
      {
        var stringBuilder = new StringBuilder();

        // Each data source is cast to FileDataSource to get the path of the document to read.
        var doc = new Document((source as FileDataSource).Path);
        doc.SetPluginMode(PluginKind.Form);

        var selectDelegate = options.GetSelectFieldDelegate;
        var delimeter = options.GetDelimeter;

        var fields = doc.Form.Fields;

        for (int i = 0; i < fields.Length; i++)
        {
          var field = fields[i];
          
          // Rejected fields add nothing, so rows from different documents line up as columns only
          // if the predicate picks matching fields in each.
          if (!selectDelegate(field)) 
            continue;

          // Every selected value is followed by the delimiter; values "A" and "B" with ";" build
          // "A;B;".
          stringBuilder.Append(field.Value + delimeter);
        }

        if (stringBuilder.Length > 0)
        {
          // Dropping one character turns "A;B;" into "A;B" when the delimiter is a single
          // character.
          stringBuilder.Length -= 1;
        }

        // A document with no selected fields still writes an empty line, so there is one line per
        // source.
        writer.WriteLine(stringBuilder);
      }
    }
  }
}
