/*
 * Builds a chat completion request from a prompt, extra messages and text read from input PDF
 * streams, then writes each returned choice into a new tagged PDF. ProcessAsync accepts only
 * ViewConfig options and passes them to RunAsync. RunAsync builds the request in GetToolOptions
 * and sends it through JsonPostClient with the plugin's HttpClient and cancellation token. It then
 * saves the PDF to output 0 and records the results. SetHttpClient and SetCancellationToken change
 * state read by later runs, so they take effect only if called before ProcessAsync.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Net.Http;
using System.Threading;
using System.Threading.Tasks;
using DraneZo;
using DraneZo.LowCode;

/// <summary>
/// Плагин, передающий языковой модели запрос пользователя вместе с текстом входных документов
/// и записывающий полученные ответы в итоговый документ.
/// Умеет сохранять только в .pdf
/// </summary>
internal sealed class PdfPlugin : IPlugin, IDisposable
{
	/// <summary>
	/// Set in the constructor, replaceable through SetHttpClient, and passed to every
	/// JsonPostClient.
	/// </summary>
	HttpClient Client { get; set; }
	CancellationToken Token {  get; set; }

	public PdfPlugin()
	{
		Client = new HttpClient();
		Token = default;
	}

	public async Task<ResultContainer> ProcessAsync(IPluginOptions options)
	{
		if (options == null)
		{
			throw new ArgumentException(nameof(options), nameof(options));
		}
		// Any other options type ends in InvalidOperationException.
		if (options is ViewConfig)
		{
			return await RunAsync(options as ViewConfig);
		}
		else
		{
			throw new InvalidOperationException("Invalid type of input options.");
		}
	}

	public ResultContainer Process(IPluginOptions options)
	{
		throw new NotSupportedException();
	}

	public void SetCancellationToken(CancellationToken token)
	{
		Token = token;
	}

	internal void SetHttpClient(HttpClient client)
	{
		Client = client;
	}

	private async Task<ResultContainer> RunAsync(ViewConfig options)
	{
		var container = new ResultContainer();
		var toolOptions = GetToolOptions(options);

		var converter = new JsonPostClient(
			options.GetLabel(),
			options.GetUnit(),
			toolOptions,
			Client,
			Token);

		ChatCompletion result = await converter.SendAsync();

		// Only output 0 is used. If it has no stream, no PDF is written and no file or stream
		// result is stored, but the ObjectResult below is still added.
		using (var outputStream = options.OpenOutputStream(0))
		{
			if( outputStream != null)
			{
				using (var document = GetDocument(result.Choices))
				{
					document.Save(outputStream);
					// Added before the ObjectResult, so a full run yields the output result first
					// and the raw completion second.
					StoreToContainer(container, options, outputStream, 0);
				}
			}
		}

		container.ResultCollection.Add(new ObjectResult(result));

		return container;
	}

	private ChatRequest GetToolOptions(ViewConfig options)
	{
		var request = new ChatRequest();
		request.Model = options.GetCaption();
		request.Messages = new List<ChatMessage2>();

		// Throws only when there are no entries, no footer and no input streams; any one of them
		// is enough.
		if (IsInputEmpty(options))
		{
			throw new ArgumentException("No valid input found. Both Prompt and Files are empty.");
		}

		// The footer acts as the user prompt. When present, a fixed system instruction goes first,
		// then the footer, then the entries, then one message per input document.
		if (!string.IsNullOrEmpty(options.GetFooter()))
		{
			ChatMessage2 dto;
			dto = new ChatMessage2();
			dto.Role = ModelRole.System;
			dto.Content = $$"""Instructions for AI: You are a text processing program. Provide end-user-ready text or code fragments. Avoid using commentary. At first line, rewrite main goal for processing in one sentence, no more that 20 words. Use given language. Do not use "double-quote" charakter in any part of answer. Use "single-qoute" charakters. Convert text to markdown text content.""";
			request.Messages.Add(dto);

			dto = new ChatMessage2();
			dto.Role = ModelRole.User;
			dto.Content = options.GetFooter();
			request.Messages.Add(dto);
		}

		request.Messages.AddRange(options.GetEntries());
		request.Messages.AddRange(ExtractMessages(options));
		request.MaxTokens = options.GetMaxItems();
		request.SampleCount = options.GetRowCount();
		request.Temperature = options.GetScaleFactor();
		return request;
	}

	private static bool IsInputEmpty(ViewConfig options)
	{
		// For example, zero entries, an empty footer and one input stream give false, so the
		// request is still built.
		return options.GetEntries().Count == 0
			&& string.IsNullOrEmpty(options.GetFooter())
			&& options.GetInputStreams().Length == 0;
	}

	private IEnumerable<ChatMessage2> ExtractMessages(ViewConfig options)
	{
		var messages = new List<ChatMessage2>();
		foreach (Stream item in options.GetInputStreams())
		{
			// Each input is read as a PDF and disposed once its text has been taken.
			using (var document = new Document(item))
			{
				document.InitializeTagged(DocumentFlag.Tagged);
				var text = ExtractText(document);
				var dto = new ChatMessage2();
				dto.Role = ModelRole.User;
				dto.Content = text;
				messages.Add(dto);
			}
		}
		return messages;
	}

	private Document GetDocument(List<ChoiceResult> models)
	{
		var document = new Document();
		document.InitializeTagged(DocumentFlag.Tagged);
		// All choices go onto one page; with no choices the saved PDF has a single blank page.
		var page = document.Pages.Add();
		foreach (var item in models)
		{
			var text = new DraneZo.Text.TextFragment(item.Message.Content);
			// An empty fragment after each answer separates the choices, so two choices give four
			// paragraphs.
			var text2 = new DraneZo.Text.TextFragment(string.Empty);
			page.Paragraphs.Add(text);
			page.Paragraphs.Add(text2);
		}
		return document;
	}

	private string ExtractText(Document document)
	{
		var result = new DraneZo.Text.TextAbsorber();
		result.Visit(document);
		return result.Text;
	}

	private static void StoreToContainer(
		ResultContainer container,
		IOutputCollection options,
		Stream resultStream,
		int index)
	{
		IOperationResult result = null;
		var output = options.Outputs[index];
		// A File output is reported by its path and a Stream output wraps the written stream. Any
		// other DataType leaves result null, and that value is added as is.
		switch (output.DataType)
		{
			case DataType.File:
				result = new FileResult((output as FileDataSource).Path);
				break;
			case DataType.Stream:
				result = new StreamResult(resultStream);
				break;
		}
		container.ResultCollection.Add(result);
	}

	public void Dispose()
	{
	}
}
