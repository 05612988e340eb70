/*
 * Writes a collection of process inputs to a writable stream as UTF-8 markup. Export checks its
 * arguments, Render prepares options, a writer over an in-memory buffer and a progress tracker and
 * then runs the render pipeline, and the buffer is copied to the stream once Render returns.
 */
using System;
using System.IO;

internal sealed class DocumentExporter
{
	public static void Export(ProcessInputCollection inputs, Stream stream, ExportOptions options)
	{
		if (inputs == null)
		{
			throw new ArgumentNullException(StringTable.GetString(391211090), StringTable.GetString(391211113));
		}
		if (options == null)
		{
			throw new ArgumentNullException(StringTable.GetString(391211136), StringTable.GetString(391211167));
		}
		if (stream == null)
		{
			throw new ArgumentNullException(StringTable.GetString(391211186), StringTable.GetString(391211209));
		}
		if (!stream.CanWrite)
		{
			throw new ArgumentException(StringTable.GetString(391211234));
		}
		// Output goes to a buffer first, so if Render throws, this method writes nothing to the
		// stream.
		OutputBuffer buffer = new OutputBuffer();
		Render(inputs, options, buffer);
		buffer.WriteTo(stream);
	}

	private static void Render(ProcessInputCollection inputs, ExportOptions options, OutputBuffer buffer)
	{
		RenderOptions renderOptions = PrepareOptions(options);
		MarkupWriter writer = CreateWriter(options, buffer);
		// The tracker is sized by the number of inputs and reports to the options' handler and to
		// both listeners added below.
		ProgressTracker tracker = new ProgressTracker(inputs.Count, options.ProgressHandler);
		tracker.AddListener(new ProgressTracker.Listener(inputs.OnProgress));
		tracker.AddListener(new ProgressTracker.Listener(writer.OnProgress));
		RenderPipeline.Run(null, renderOptions, inputs, writer, tracker);
	}

	/// <summary>
	/// Turns off font embedding, page splitting, text options, compression, metadata, image
	/// embedding and resampling, and selects Simple mode, all on the object passed in, which is
	/// then returned.
	/// </summary>
	private static RenderOptions PrepareOptions(RenderOptions options)
	{
		options.SetEmbedFonts(false);
		options.SetSplitPages(false);
		options.GetTextOptions().SetEnabled(false);
		options.SetCompress(false);
		options.SetIncludeMetadata(false);
		options.GetImageOptions().SetEmbed(false);
		options.SetRenderMode(RenderMode.Simple);
		options.GetImageOptions().SetResample(false);
		return options;
	}

	private static MarkupWriter CreateWriter(ExportOptions options, OutputBuffer buffer)
	{
		MarkupWriter writer = new MarkupWriter(System.Text.Encoding.UTF8, buffer);
		WriterSettings settings = options.WriterSettings;
		writer.Settings = settings;
		return writer;
	}
}
