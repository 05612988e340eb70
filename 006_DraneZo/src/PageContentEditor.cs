/*
 * Collects operators to place before and after a page's or form's existing content and writes them
 * into its content streams as Flate-compressed data. Head operators and a prefix string form the
 * header, tail operators and a suffix string form the footer, and a set string replaces its
 * operator list. FlushToPage adds header and footer around the content and clears the operator
 * lists. CombineContents merges every content stream into one. Both are deferred while
 * BeginSuspend calls outnumber EndSuspend calls.
 */
using System.Collections.Generic;
using System.IO;
using System.Text;
using DraneZo;

internal sealed class PageContentEditor
{
    private Page _page; 
    private XForm _xform;
	private string _headerCommonOps;
    private string _footerCommonOps;
	private List<Operator> _layoutOperators = new List<Operator>();
	private List<Operator> _commonOperators = new List<Operator>();
	/// <summary>
	/// Nesting depth of BeginSuspend; while above zero, writes are only counted.
	/// </summary>
	private int _skipIncludeAndRestore = 0;
    /// <summary>
    /// Writes asked for during suspension; EndSuspend replays them as one FlushToPage.
    /// </summary>
    private int _pendingPlaceholderRestore = 0;

    public PageContentEditor(Page page)
	{
		_page = page;
	}

    public PageContentEditor(XForm page)
    {
        _xform = page;
    }

    /// <summary>
    /// CR LF, used to keep written operators apart from neighbouring content.
    /// </summary>
    private static byte[] _stdEOL = new byte[] { 13, 10 };

    public List<Operator> GetHeadOperators()
    {
        return _layoutOperators;
    }

    public string GetContentPrefix ()
    {
        return _headerCommonOps;
    }
    public void SetContentPrefix (string headerCommonOps)
    {
        _headerCommonOps = headerCommonOps;
    }

    public string GetContentSuffix()
    {
        return _footerCommonOps;
    }
    public  void SetContentSuffix (string footerCommonOps)
    {
        _footerCommonOps = footerCommonOps;
    }

    public List<Operator> GetTailOperators()
    {
        return _commonOperators;
    }

    public void AppendOperator(Operator op)
    {
        _commonOperators.Add(op);
    }

    public void AppendOperators(Operator[] op)
    {
        _commonOperators.AddRange(op);
    }
    
    internal void AppendOperators(List<Operator> op)
    {
        _commonOperators.AddRange(op);
    }

    /// <summary>
    /// Inserting at index 0 puts the newest first: prepending A and then B gives B, A.
    /// </summary>
    public void PrependOperator(Operator op)
    {
        _layoutOperators.Insert(0, op);
    }

    public void PrependOperators(Operator[] op)
    {
        _layoutOperators.InsertRange(0, op);
    }

    internal void PrependOperators(List<Operator> op)
    {
        _layoutOperators.InsertRange(0, op);
    }

    internal void BeginSuspend() => _skipIncludeAndRestore++;
    internal void EndSuspend()
    {
        _skipIncludeAndRestore--;
        // Only the outermost EndSuspend flushes, and only if a write was skipped, so three skipped
        // writes still cause one flush.
        if (_skipIncludeAndRestore == 0)
        {
            if (_pendingPlaceholderRestore > 0)
            {
                FlushToPage();
                _pendingPlaceholderRestore = 0;
            }
        }
    }

    /// <summary>
    /// Gives obj a freshly allocated object number with generation 0; obj must be a DocumentContext
    /// or the cast yields null.
    /// </summary>
    private IChannelState CreateIndirectObject(IStreamObject obj)
    {
        DocumentContext document = obj as DocumentContext;
        int number = document.GetObjects().AllocateNumber();

        return new LazyPdfObject(document, number, 0, obj);
    }

	public void FlushToPage()
	{
        if (_skipIncludeAndRestore > 0)
        {
            _pendingPlaceholderRestore++;
            return; 
        }

		IStreamObject contents;
		
		if (_page == null)
		{
			contents = _xform.ContentsObject;
		}
		else
		{
			contents = _page.EnginePage.GetPage().GetContents();
		}

		if (contents == null)
			return;

		IStreamFilter2 filter = ResultFactory3.CreateByKind(ObjectKind3.Flate);
		ByteCodec2 codec = ObjectFactory8.Create(ObjectKind3.Flate);
		INamedValueMap parameters = new DictionaryNode(contents as DocumentContext);

        if (_page != null)
        {
            if (_page.IsOverflown())
                _page.Contents.Flush();

            // With no content array yet, the single content reference is wrapped in a new array
            // stored on the page dictionary, and contents is re-read so that GetSdl returns that
            // array.
            if (contents.GetSdl() == null)
            {
                JsonArrayNode array = new JsonArrayNode(contents as DocumentContext);
                IChannelState reference = (_page.EnginePage.GetPage() as PageBoxes).GetContentsEntry().GetWav();
                if (reference == null)
                    reference = CreateIndirectObject(contents);
                if (reference.Value() is ValueProvider2)
                    return;
                array.Add(reference);
                _page.EnginePage.GetDictionary().AddChild(StringDecoder2.DecodeString(1580249440), CreateIndirectObject(array));
                contents = _page.EnginePage.GetPage().GetContents();
            }

            byte[] header = GetHeaderCommonOpsData();
            if (header != null && header.Length != 0)
            {
                LayeredContent headerContent = new LayeredContent(contents as DocumentContext);
                headerContent.Source().Write(filter, parameters, new MemoryStream(codec.Encode(header, null)));
                // The header becomes its own stream at index 0 and the footer is appended last, so
                // existing streams are not re-encoded.
                contents.GetSdl().Insert(CreateIndirectObject(headerContent), 0);
            }

            byte[] footer = GetFooterCommonOpsData();
            if (footer != null && footer.Length != 0)
            {
                LayeredContent footerContent = new LayeredContent(contents as DocumentContext);
                footerContent.Source().Write(filter, parameters, new MemoryStream(codec.Encode(footer, null)));
                contents.GetSdl().Add(CreateIndirectObject(footerContent));
            }
        }
        else
        {
		    // A form has one stream, so it is rebuilt as header, old bytes and footer, copied in
		    // 1024-byte blocks, then compressed and written back.
		    MemoryStream cStream = new MemoryStream();
		    byte[] data = GetHeaderCommonOpsData();
		    if (data != null)
			    cStream.Write(data, 0, data.Length);

		    using (IStreamSession session = contents.GetAbma().Source())
		    using (Stream stream = session.GetReadStream())
		    {
			    byte[] buf = new byte[1024];
			    int read = 0;
			    while ((read = stream.Read(buf, 0, buf.Length)) > 0)
				    cStream.Write(buf, 0, read);
		    }

		    data = GetFooterCommonOpsData();
		    if (data != null)
			    cStream.Write(data, 0, data.Length);

		    contents.GetAbma().Source().Write(filter, parameters, new MemoryStream(codec.Encode(cStream.ToArray(), null)));
        }

        _commonOperators.Clear();
        _layoutOperators.Clear();
        
		// The page's content is restored only if it did not overflow; an overflowing page had its
		// contents flushed earlier.
		if (_page != null)
		{
			if (!_page.IsOverflown())
				_page.RestoreContent();
				
			_page.IsContentCreated(false);
		}
	}

	public void CombineContents()
	{
        if (_skipIncludeAndRestore > 0)
        {
            _pendingPlaceholderRestore++;
            return;
        }

		// Reads _page directly, so it needs an editor built from a Page.
		IStreamObject contents = _page.EnginePage.GetPage().GetContents();
		IStreamFilter2 filter = ResultFactory3.CreateByKind(ObjectKind3.Flate);
		ByteCodec2 codec = ObjectFactory8.Create(ObjectKind3.Flate);
		INamedValueMap parameters = new DictionaryNode(contents as DocumentContext);

		// The merged stream keeps the dictionary entries of the first part that has a stream, or
		// of the single stream when there is no array.
		if (contents.GetSdl() != null && contents.GetSdl().GetCount() > 0)
		{
			PdfStream first = null;
			foreach (IStreamObject item in contents.GetSdl())
			{
				if (item.GetAbma() == null)
					continue;

				first = item.GetAbma();
				break;
			}

			if (first != null)
			{
				foreach (string key in first.Keys())
					parameters.SetChild(key, ((INamedValueMap)first)[key]);
			}
		}
		else
		{
			foreach (string key in contents.GetAbma().Keys())
				parameters.SetChild(key, ((INamedValueMap)contents.GetAbma())[key]);
		}

		List<IStreamObject> parts = new List<IStreamObject>();
		PdfStream target;

		if (contents.HasSdl())
		{
			IMutableNodeList list = contents.GetSdl();
			// Empties the array from the front, keeping entries that have a stream; a new empty
			// Flate stream is then added as its only entry and becomes the target.
			while (list.GetCount() > 0)
			{
				if (list[0].GetAbma() != null)
					parts.Add(list[0]);

				contents.GetSdl().RemoveAt(0);
			}

			target = new LayeredContent(contents as DocumentContext, PdfObjectFactory.CreateStreamContent(ResultFactory3.CreateByKind(ObjectKind3.Flate), PdfObjectFactory.CreateStreamDictionary((DocumentContext)_page.EnginePage, default(bool?)), new byte[0]));
			IChannelState reference = PdfObjectFactory.CreateDictionaryWithParent(contents as DocumentContext, (contents as DocumentContext).GetObjects().AllocateNumber(), 0, (IStreamObject)target);
			contents.GetSdl().Add(reference);
		}
		else
		{
			parts.Add((IStreamObject)contents.GetAbma());
			target = contents.GetAbma();
		}

		MemoryStream cStream = new MemoryStream();
		int bufferSize = 4096;
		byte[] buffer = new byte[bufferSize];
		int read;

		foreach (IStreamObject part in parts)
		{
			using (IStreamSession session = part.GetAbma().Source())
			{
				Stream stream = session.GetReadStream();
				// Rewinds the read stream before copying; each part is followed by CR LF so its
				// last operator does not run into the next part.
				stream.Seek(0, SeekOrigin.Begin);
				while ((read = stream.Read(buffer, 0, bufferSize)) != 0)
					cStream.Write(buffer, 0, read);
			}

			cStream.Write(_stdEOL, 0, _stdEOL.Length);
		}

		cStream.Seek(0, SeekOrigin.Begin);

		MemoryStream resStream = new MemoryStream(); 
		byte[] data = GetHeaderCommonOpsData();
		// The header and footer methods never return null, so these writes are valid even with
		// nothing queued.
		resStream.Write(data, 0, data.Length);

		data = new byte[cStream.Length];
		cStream.Read(data, 0, (int) cStream.Length);
		resStream.Write(data, 0, data.Length);

		data = GetFooterCommonOpsData();
		resStream.Write(data, 0, data.Length);
		resStream.Dispose();

		byte[] encoded = codec.Encode(resStream.ToArray(), null);
		MemoryStream output = new MemoryStream();
		output.Write(encoded, 0, encoded.Length);
		output.Seek(0, SeekOrigin.Begin);
		target.Source().Write(filter, parameters, output);

		parts.Clear();
		cStream.Dispose();
		resStream.Dispose();

		// Unlike FlushToPage, the prefix and suffix strings are also reset, so a later write
		// starts empty.
		_commonOperators.Clear();
		_layoutOperators.Clear();
		_headerCommonOps = null;
		_footerCommonOps = null;
    }
	
	private byte[] GetFooterCommonOpsData()
	{
		// A suffix string wins over the tail operators, and its characters are encoded as ASCII.
		if (_footerCommonOps != null)
			return Encoding.ASCII.GetBytes(_footerCommonOps);

		if (GetTailOperators().Count == 0)
			return new byte[0];

		MemoryStream ms = new MemoryStream();
		// The footer starts with CR LF so its first operator stays apart from the content before
		// it.
		ms.Write(_stdEOL, 0, _stdEOL.Length);

		using (IByteWriter writer = PdfObjectFactory.CreateStreamReader(ms))
		{
			writer.Seek(0, SeekOrigin.End);
			foreach (Operator op in _commonOperators)
			{
				// Each operator registers its resources with the page before its command is
				// written.
				op.Resources(_page.EnginePage);
				op.GetCommand().WriteToStream(writer);
			}
			writer.Close();
		}

		return ms.ToArray();
	}

	private byte[] GetHeaderCommonOpsData()
	{
		if (_headerCommonOps != null)
			return Encoding.ASCII.GetBytes(_headerCommonOps);

		if (GetHeadOperators().Count == 0)
			return new byte[0];

		MemoryStream ms = new MemoryStream();

		using (IByteWriter writer = PdfObjectFactory.CreateStreamReader(ms))
		{
			writer.Seek(0, SeekOrigin.End);
			foreach (Operator op in _layoutOperators)
			{
				op.Resources(_page.EnginePage);
				op.GetCommand().WriteToStream(writer);
			}
			writer.Close();
		}

		// The header ends with CR LF so its last operator stays apart from the content that
		// follows.
		ms.Write(_stdEOL, 0, _stdEOL.Length);
		ms.Dispose();

		return ms.ToArray();
	}
}
