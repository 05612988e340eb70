/*
 * Builds a diagnostic report from config entries only when a trigger entry equals a true flag. If
 * a second flag is also true, the report becomes the context output, or is thrown when the host is
 * not ready. Afterwards the trigger is cleared and an optional entry is reset, so the report is
 * not produced again until the trigger is set again.
 */
using System;
using System.IO;
using System.Text;

[Serializable]
internal sealed class ReportWriter2 : DescriptorBase3
{
	public override string Name()
	{
		return StringDecoder2.GetString(1580221339);
	}

	public override bool Run(ExecutionContext context)
	{
		ConfigTable table = context.GetBindingTable().GetConfig();
		if (table.GetEntry(StringDecoder2.GetString(1580221479)).Equals(new SerializableFlag(true)))
		{
			StringBuilder stringBuilder = new StringBuilder();
			using (StringWriter stringWriter = new StringWriter(stringBuilder))
			{
				stringWriter.Write(StringDecoder2.GetString(1580222859));
				stringWriter.Write(table.GetEntry(StringDecoder2.GetString(1580221492)).DescribeText());
				stringWriter.Write(StringDecoder2.GetString(1580222868));
				stringWriter.Write(table.GetEntry(StringDecoder2.GetString(1580727317)).DescribeText());
				stringWriter.WriteLine(StringDecoder2.GetString(1580222904));
				// The extra line is written only when this entry differs from a fresh MarkerNode2,
				// the same value it is reset to below.
				if (!table.GetEntry(StringDecoder2.GetString(1580221636)).Equals(new MarkerNode2()))
				{
					stringWriter.Write(StringDecoder2.GetString(1580222541));
					stringWriter.WriteLine(table.GetEntry(StringDecoder2.GetString(1580221636)).DescribeText());
					stringWriter.WriteLine();
				}
				// The three labelled sections and any output depend on this flag. When it is
				// false, the built text is discarded.
				if (table.GetEntry(StringDecoder2.GetString(1580221581)).Equals(new SerializableFlag(true)))
				{
					stringWriter.WriteLine(StringDecoder2.GetString(1580222558));
					stringWriter.WriteLine(table.GetEntry(StringDecoder2.GetString(1580221652)).DescribeText());
					stringWriter.WriteLine();
					stringWriter.WriteLine(StringDecoder2.GetString(1580222584));
					stringWriter.WriteLine(table.GetEntry(StringDecoder2.GetString(1580221675)).DescribeText());
					stringWriter.WriteLine();
					stringWriter.WriteLine(StringDecoder2.GetString(1580222484));
					stringWriter.WriteLine(table.GetEntry(StringDecoder2.GetString(1580221694)).DescribeText());
					stringWriter.WriteLine();
					stringWriter.Flush();
					stringWriter.Close();
					string text = stringBuilder.ToString();
					if (!context.IsHostReady())
					{
						// Without a ready host the report is thrown as the exception message,
						// which also skips the reset below.
						throw new Exception(text);
					}
					context.SetOutput(text);
					if (context.IsDebuggerAttached())
					{
						// When a debugger is attached, the text also goes to standard error in
						// addition to being set as output.
						Console.Error.WriteLine(text);
					}
				}
			}
			table.SetEntry(StringDecoder2.GetString(1580221479), new SerializableFlag(false));
			table.SetEntry(StringDecoder2.GetString(1580221636), new MarkerNode2());
		}
		return true;
	}
}
