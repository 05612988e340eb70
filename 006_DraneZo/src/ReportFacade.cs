/*
 * Takes many combinations of input and option and turns each into one call on one of six
 * collaborator objects, all built once in the static constructor. Each overload first puts its
 * input into the form its collaborator expects: a path, a path with a password, a Url, a Stream or
 * a document already built, optionally with a ServiceHost. That form is a ContentHandle,
 * DocumentHandle, RemoteStreamReader or new Document8, or the input itself. The overload then
 * forwards it with an option object and either an output path or a ContentSource2 target. Every
 * collaborator result except those from storage passes through EnsureSuccess, so failures reach
 * callers only as exceptions.
 */
using System;
using System.IO;

/// <summary>
/// Marked with the standard COM visibility attribute and with the Scope attribute using
/// ElementKind.Class. Many methods below repeat Scope with ElementKind.Method. The class is static,
/// so it has no instances, and all of its state lives in the six fields that follow.
/// </summary>
[global::System.Runtime.InteropServices.ComVisible(true)]
[Scope(ElementKind.Class)]
static class ReportFacade
{
	/// <summary>
	/// Target of every SendMessage overload. The field is typed by an interface, so the assignment
	/// in the static constructor is the one place that picks which implementation renders. The
	/// field is not readonly, but nothing in this class assigns it after initialization.
	/// </summary>
	static IOperatorBinder renderer;
	/// <summary>
	/// Target of every Transfer overload. Those overloads give CreateElement either an SvgDocument
	/// or a DocumentHandle, together with a DataSource2, Signer3, Codec or Compressor2 and an
	/// output path or ContentSource2.
	/// </summary>
	static IElementFactory3 elementFactory;
	/// <summary>
	/// Target of every Publish overload. In the void overloads its Execute result goes straight to
	/// EnsureSuccess. In the document-returning overloads the result is a ValueHolder8 that is
	/// checked before its payload is read.
	/// </summary>
	static IDrawingFactory drawingFactory;
	/// <summary>
	/// Target of every Archive overload. It always receives a RemoteStreamReader that the calling
	/// overload created and will dispose.
	/// </summary>
	static IEncoderBinder encoderBinder;
	/// <summary>
	/// Target of every Export overload. Readers are created and owned the same way as for
	/// encoderBinder, but the static constructor gives this field a different implementation.
	/// </summary>
	static IQueryBinder queryBinder;
	/// <summary>
	/// Used only by the Load overloads and the only readonly collaborator. Its results never pass
	/// through EnsureSuccess: storage.Load returns a Document8 straight to the caller, and nothing
	/// here inspects storage.Save, so this class adds no failure check around storage calls.
	/// </summary>
	static readonly DocumentStorage storage;
	/// <summary>
	/// The language runs this once, before the first access to any static member, so no public
	/// method can see a collaborator that is still null. If any of the six constructors throws, the
	/// type initializer fails, and that call and every later use of the class throw
	/// TypeInitializationException. None of the objects is handed to another here, so creation
	/// order matters only through side effects inside their own constructors.
	/// </summary>
	static ReportFacade()
	{
		renderer = new DocumentRenderer();
		elementFactory = new RenderService();
		storage = new DocumentStorage();
		// encoderBinder and queryBinder are declared with different interfaces, but both expose
		// Render(reader, option, target) as used below. Archive goes through this one and Export
		// through the next.
		encoderBinder = new TemplateRenderer2();
		queryBinder = new TemplateRenderer();
		drawingFactory = new ContentLoader2();
	}
	/// <summary>
	/// The seven void Publish overloads differ only in how the source is named: a Document8 already
	/// loaded, a Url, or a path, optionally with a password and a ServiceHost. Each passes the
	/// source straight to drawingFactory.Execute with errors, toggle and outputPath, so unlike
	/// SendMessage no handle object is built here. A failed result throws from EnsureSuccess.
	/// </summary>
	[Scope(ElementKind.Method)]
	public static void Publish(Document8 document,ErrorDetails2 errors,FeatureToggle toggle,string outputPath)
	{
		// errors and toggle are forwarded unchanged; this method neither reads nor checks them.
		// Execute runs first and EnsureSuccess then judges its result.
		EnsureSuccess(drawingFactory.Execute(document,errors,toggle,outputPath));
	}
	/// <summary>
	/// Url form of the void Publish; Execute receives the Url itself rather than a loaded document.
	/// </summary>
	[Scope(ElementKind.Method)]
	public static void Publish(Url url,ErrorDetails2 errors,FeatureToggle toggle,string outputPath)
	{
		EnsureSuccess(drawingFactory.Execute(url,errors,toggle,outputPath));
	}
	/// <summary>
	/// Adds a ServiceHost, forwarded as Execute's second argument. The facade never stores the
	/// host, so each call supplies its own.
	/// </summary>
	[Scope(ElementKind.Method)]
	public static void Publish(Url url,ServiceHost host,ErrorDetails2 errors,FeatureToggle toggle,string outputPath)
	{
		EnsureSuccess(drawingFactory.Execute(url,host,errors,toggle,outputPath));
	}
	/// <summary>
	/// Path form. With four arguments a leading string binds here. The five-argument overloads
	/// below that start with two strings treat the second one as a password.
	/// </summary>
	[Scope(ElementKind.Method)]
	public static void Publish(string path,ErrorDetails2 errors,FeatureToggle toggle,string outputPath)
	{
		EnsureSuccess(drawingFactory.Execute(path,errors,toggle,outputPath));
	}
	/// <summary>
	/// Path plus host. A bare null in the second position may match both this overload and the
	/// password overload, so give it a type, for example a cast to ServiceHost or to string, to
	/// choose between them.
	/// </summary>
	[Scope(ElementKind.Method)]
	public static void Publish(string path,ServiceHost host,ErrorDetails2 errors,FeatureToggle toggle,string outputPath)
	{
		EnsureSuccess(drawingFactory.Execute(path,host,errors,toggle,outputPath));
	}
	/// <summary>
	/// The second string is the password, not an output path, so argument order matters.
	/// Publish("a", "b", errors, toggle, "c") reads source "a" with password "b" and gives "c" to
	/// Execute as the output path.
	/// </summary>
	[Scope(ElementKind.Method)]
	public static void Publish(string path,string password,ErrorDetails2 errors,FeatureToggle toggle,string outputPath)
	{
		EnsureSuccess(drawingFactory.Execute(path,password,errors,toggle,outputPath));
	}
	/// <summary>
	/// Full path form with password and host. The shorter path overloads are this call with those
	/// parts left out, and each one forwards to a matching Execute overload rather than filling in
	/// defaults.
	/// </summary>
	[Scope(ElementKind.Method)]
	public static void Publish(string path,string password,ServiceHost host,ErrorDetails2 errors,FeatureToggle toggle,string outputPath)
	{
		EnsureSuccess(drawingFactory.Execute(path,password,host,errors,toggle,outputPath));
	}
	/// <summary>
	/// The document-returning Publish overloads mirror the void ones without outputPath. Execute
	/// yields a ValueHolder8&lt;Document8&gt;, and it is passed to EnsureSuccess, which takes a
	/// Failure2, so the holder must be a Failure2 or convert to one. The payload is returned only
	/// after that check passes.
	/// </summary>
	[Scope(ElementKind.Method)]
	public static Document8 Publish(Document8 document,ErrorDetails2 errors,FeatureToggle toggle)
	{
		// Kept in a local because it is used twice: once for the failure check and once to take
		// out the document.
		ValueHolder8<Document8> result=drawingFactory.Execute(document,errors,toggle);
		// Must stay before GetValue, so that a failed holder raises its cause and the return
		// statement is never reached.
		EnsureSuccess(result);
		// Returns the payload of the holder that passed the check. Nothing in this class disposes
		// the returned Document8; it goes to the caller as is.
		return result.GetValue();
	}
	/// <summary>
	/// Url variant of the document-returning Publish, with the same check-then-extract order.
	/// </summary>
	[Scope(ElementKind.Method)]
	public static Document8 Publish(Url url,ErrorDetails2 errors,FeatureToggle toggle)
	{
		ValueHolder8<Document8> result=drawingFactory.Execute(url,errors,toggle);
		EnsureSuccess(result);
		return result.GetValue();
	}
	/// <summary>
	/// Url with ServiceHost. The host reaches Execute directly, and the returned document is
	/// extracted only after the check.
	/// </summary>
	[Scope(ElementKind.Method)]
	public static Document8 Publish(Url url,ServiceHost host,ErrorDetails2 errors,FeatureToggle toggle)
	{
		ValueHolder8<Document8> result=drawingFactory.Execute(url,host,errors,toggle);
		EnsureSuccess(result);
		return result.GetValue();
	}
	/// <summary>
	/// Path variant. This method does not check the path itself; only the holder's result decides
	/// between returning and throwing.
	/// </summary>
	[Scope(ElementKind.Method)]
	public static Document8 Publish(string path,ErrorDetails2 errors,FeatureToggle toggle)
	{
		ValueHolder8<Document8> result=drawingFactory.Execute(path,errors,toggle);
		EnsureSuccess(result);
		return result.GetValue();
	}
	/// <summary>
	/// Path with host; same two-step check and extract as the other document-returning forms.
	/// </summary>
	[Scope(ElementKind.Method)]
	public static Document8 Publish(string path,ServiceHost host,ErrorDetails2 errors,FeatureToggle toggle)
	{
		ValueHolder8<Document8> result=drawingFactory.Execute(path,host,errors,toggle);
		EnsureSuccess(result);
		return result.GetValue();
	}
	/// <summary>
	/// Path with password. The password is passed to Execute and not kept anywhere in the facade.
	/// </summary>
	[Scope(ElementKind.Method)]
	public static Document8 Publish(string path,string password,ErrorDetails2 errors,FeatureToggle toggle)
	{
		ValueHolder8<Document8> result=drawingFactory.Execute(path,password,errors,toggle);
		EnsureSuccess(result);
		return result.GetValue();
	}
	/// <summary>
	/// Longest document-returning form; argument order for Execute is path, password, host, errors,
	/// toggle.
	/// </summary>
	[Scope(ElementKind.Method)]
	public static Document8 Publish(string path,string password,ServiceHost host,ErrorDetails2 errors,FeatureToggle toggle)
	{
		ValueHolder8<Document8> result=drawingFactory.Execute(path,password,host,errors,toggle);
		EnsureSuccess(result);
		return result.GetValue();
	}
	/// <summary>
	/// First SendMessage family: render with a Codec to a file path. A Document8 the caller already
	/// has goes straight to renderer.Render, and every other source is first wrapped in a
	/// ContentHandle. The facade never disposes the ContentHandle objects it creates or the
	/// document passed in.
	/// </summary>
	[Scope(ElementKind.Method)]
	public static void SendMessage(Document8 document,Codec codec,string outputPath)
	{
		// The static type Document8 selects the Render overload that takes a document, not the one
		// that takes a ContentHandle.
		EnsureSuccess(renderer.Render(document,codec,outputPath));
	}
	[Scope(ElementKind.Method)]
	public static void SendMessage(Url url,Codec codec,string outputPath)
	{
		// ContentHandle gives the renderer one argument type for every kind of source; this
		// constructor takes only the Url.
		ContentHandle handle=new ContentHandle(url);
		EnsureSuccess(renderer.Render(handle,codec,outputPath));
	}
	[Scope(ElementKind.Method)]
	public static void SendMessage(Url url,ServiceHost host,Codec codec,string outputPath)
	{
		// The host travels inside the handle rather than as a separate Render argument, so the
		// Render overloads used here never take a ServiceHost directly.
		ContentHandle handle=new ContentHandle(url,host);
		EnsureSuccess(renderer.Render(handle,codec,outputPath));
	}
	[Scope(ElementKind.Method)]
	public static void SendMessage(string path,Codec codec,string outputPath)
	{
		// Path-only handle; the path is handed to ContentHandle unchecked.
		ContentHandle handle=new ContentHandle(path);
		EnsureSuccess(renderer.Render(handle,codec,outputPath));
	}
	[Scope(ElementKind.Method)]
	public static void SendMessage(string path,ServiceHost host,Codec codec,string outputPath)
	{
		// Path plus host, bundled in the handle in the same way as the Url plus host form.
		ContentHandle handle=new ContentHandle(path,host);
		EnsureSuccess(renderer.Render(handle,codec,outputPath));
	}
	[Scope(ElementKind.Method)]
	public static void SendMessage(string path,string password,Codec codec,string outputPath)
	{
		// The password goes into the handle. The renderer sees it only through the handle, never
		// as its own argument.
		ContentHandle handle=new ContentHandle(path,password);
		EnsureSuccess(renderer.Render(handle,codec,outputPath));
	}
	[Scope(ElementKind.Method)]
	public static void SendMessage(string path,string password,ServiceHost host,Codec codec,string outputPath)
	{
		// Path, password and host all in one handle; the Render call is the same as in the simpler
		// forms.
		ContentHandle handle=new ContentHandle(path,password,host);
		EnsureSuccess(renderer.Render(handle,codec,outputPath));
	}
	/// <summary>
	/// Codec output to a ContentSource2 instead of a path. Unlike the path-targeted Document8
	/// overload, this one wraps the document in a ContentHandle, so Render receives a handle even
	/// when the caller supplied a ready Document8.
	/// </summary>
	[Scope(ElementKind.Method)]
	public static void SendMessage(Document8 document,Codec codec,ContentSource2 output)
	{
		// Wrapping here means a handle object is built per call; the Document8 inside it is still
		// the caller's instance and is not disposed here.
		ContentHandle handle=new ContentHandle(document);
		EnsureSuccess(renderer.Render(handle,codec,output));
	}
	[Scope(ElementKind.Method)]
	public static void SendMessage(Url url,Codec codec,ContentSource2 output)
	{
		// Url source with a ContentSource2 target; the handle is built the same way as for the
		// path-targeted Url form.
		ContentHandle handle=new ContentHandle(url);
		EnsureSuccess(renderer.Render(handle,codec,output));
	}
	[Scope(ElementKind.Method)]
	public static void SendMessage(Url url,ServiceHost host,Codec codec,ContentSource2 output)
	{
		// Host goes into the handle; the output ContentSource2 is passed to Render unchanged.
		ContentHandle handle=new ContentHandle(url,host);
		EnsureSuccess(renderer.Render(handle,codec,output));
	}
	[Scope(ElementKind.Method)]
	public static void SendMessage(string path,Codec codec,ContentSource2 output)
	{
		ContentHandle handle=new ContentHandle(path);
		EnsureSuccess(renderer.Render(handle,codec,output));
	}
	[Scope(ElementKind.Method)]
	public static void SendMessage(string path,ServiceHost host,Codec codec,ContentSource2 output)
	{
		ContentHandle handle=new ContentHandle(path,host);
		EnsureSuccess(renderer.Render(handle,codec,output));
	}
	[Scope(ElementKind.Method)]
	public static void SendMessage(string path,string password,Codec codec,ContentSource2 output)
	{
		// Password-protected path sent to a ContentSource2; the password again reaches Render only
		// inside the handle.
		ContentHandle handle=new ContentHandle(path,password);
		EnsureSuccess(renderer.Render(handle,codec,output));
	}
	[Scope(ElementKind.Method)]
	public static void SendMessage(string path,string password,ServiceHost host,Codec codec,ContentSource2 output)
	{
		ContentHandle handle=new ContentHandle(path,password,host);
		EnsureSuccess(renderer.Render(handle,codec,output));
	}
	/// <summary>
	/// Serializer family: path targets only, with no ContentSource2 or Stream variants. A Document8
	/// from the caller is passed through and not disposed. The other overloads build a Document8
	/// themselves and dispose it before returning, unlike the families that use ContentHandle.
	/// </summary>
	[Scope(ElementKind.Method)]
	public static void SendMessage(Document8 document,Serializer serializer,string outputPath)
	{
		// The caller's document is passed as is; its lifetime stays with the caller.
		EnsureSuccess(renderer.Render(document,serializer,outputPath));
	}
	/// <summary>
	/// Builds a temporary Document8 from the Url. This overload owns it and releases it in the
	/// finally block.
	/// </summary>
	[Scope(ElementKind.Method)]
	public static void SendMessage(Url url,Serializer serializer,string outputPath)
	{
		// Constructed before the try: if this constructor throws, there is nothing to dispose and
		// the finally block is never entered.
		Document8 document=new Document8(url);
		try{
			// The result is checked inside the try, so a throw from either Render or EnsureSuccess
			// still passes through the finally block and the document is disposed before the
			// exception leaves.
			Failure2 result=renderer.Render(document,serializer,outputPath);
			EnsureSuccess(result);
		}finally{
			((IDisposable)document).Dispose();
		}
	}
	[Scope(ElementKind.Method)]
	public static void SendMessage(Url url,ServiceHost host,Serializer serializer,string outputPath)
	{
		// Same ownership as the Url overload. The host goes to the Document8 constructor, not to
		// Render.
		Document8 document=new Document8(url,host);
		try{
			// Render gets the document built just above; the serializer and outputPath are
			// forwarded untouched.
			Failure2 result=renderer.Render(document,serializer,outputPath);
			EnsureSuccess(result);
		}finally{
			((IDisposable)document).Dispose();
		}
	}
	[Scope(ElementKind.Method)]
	public static void SendMessage(string path,Serializer serializer,string outputPath)
	{
		// Path form: the document is opened from the path and disposed whether Render succeeds,
		// returns a failure or throws.
		Document8 document=new Document8(path);
		try{
			Failure2 result=renderer.Render(document,serializer,outputPath);
			EnsureSuccess(result);
		}finally{
			((IDisposable)document).Dispose();
		}
	}
	[Scope(ElementKind.Method)]
	public static void SendMessage(string path,ServiceHost host,Serializer serializer,string outputPath)
	{
		// Path plus host, given to the Document8 constructor; disposal follows the same
		// try/finally rule.
		Document8 document=new Document8(path,host);
		try{
			Failure2 result=renderer.Render(document,serializer,outputPath);
			EnsureSuccess(result);
		}finally{
			((IDisposable)document).Dispose();
		}
	}
	[Scope(ElementKind.Method)]
	public static void SendMessage(string path,string password,Serializer serializer,string outputPath)
	{
		// The Document8 constructor takes the password; Render never sees it.
		Document8 document=new Document8(path,password);
		try{
			Failure2 result=renderer.Render(document,serializer,outputPath);
			EnsureSuccess(result);
		}finally{
			((IDisposable)document).Dispose();
		}
	}
	[Scope(ElementKind.Method)]
	public static void SendMessage(string path,string password,ServiceHost host,Serializer serializer,string outputPath)
	{
		// Full form with password and host. A single Document8 is created and disposed for the
		// call.
		Document8 document=new Document8(path,password,host);
		try{
			Failure2 result=renderer.Render(document,serializer,outputPath);
			EnsureSuccess(result);
		}finally{
			((IDisposable)document).Dispose();
		}
	}
	/// <summary>
	/// HeaderBuilder2 family: path targets only. It is the one SendMessage family that also accepts
	/// a Stream, in three forms, each with a password, a host or both.
	/// </summary>
	[Scope(ElementKind.Method)]
	public static void SendMessage(Document8 document,HeaderBuilder2 headers,string outputPath)
	{
		// A Document8 is passed bare for this path target, like the other path-targeted document
		// overloads.
		EnsureSuccess(renderer.Render(document,headers,outputPath));
	}
	[Scope(ElementKind.Method)]
	public static void SendMessage(Url url,HeaderBuilder2 headers,string outputPath)
	{
		// Url wrapped in a ContentHandle before the header builder is applied by the renderer.
		ContentHandle handle=new ContentHandle(url);
		EnsureSuccess(renderer.Render(handle,headers,outputPath));
	}
	[Scope(ElementKind.Method)]
	public static void SendMessage(Url url,ServiceHost host,HeaderBuilder2 headers,string outputPath)
	{
		ContentHandle handle=new ContentHandle(url,host);
		EnsureSuccess(renderer.Render(handle,headers,outputPath));
	}
	[Scope(ElementKind.Method)]
	public static void SendMessage(string path,HeaderBuilder2 headers,string outputPath)
	{
		// Path-only handle; the HeaderBuilder2 and output path go to Render unchanged.
		ContentHandle handle=new ContentHandle(path);
		EnsureSuccess(renderer.Render(handle,headers,outputPath));
	}
	[Scope(ElementKind.Method)]
	public static void SendMessage(string path,ServiceHost host,HeaderBuilder2 headers,string outputPath)
	{
		ContentHandle handle=new ContentHandle(path,host);
		EnsureSuccess(renderer.Render(handle,headers,outputPath));
	}
	[Scope(ElementKind.Method)]
	public static void SendMessage(string path,string password,HeaderBuilder2 headers,string outputPath)
	{
		// Password carried by the handle, as in the Codec family.
		ContentHandle handle=new ContentHandle(path,password);
		EnsureSuccess(renderer.Render(handle,headers,outputPath));
	}
	[Scope(ElementKind.Method)]
	public static void SendMessage(string path,string password,ServiceHost host,HeaderBuilder2 headers,string outputPath)
	{
		ContentHandle handle=new ContentHandle(path,password,host);
		EnsureSuccess(renderer.Render(handle,headers,outputPath));
	}
	/// <summary>
	/// Stream source with a host, wrapped in a ContentHandle. This method does not seek, read or
	/// close the stream itself, so its position and lifetime stay with the caller.
	/// </summary>
	[Scope(ElementKind.Method)]
	public static void SendMessage(System.IO.Stream stream,ServiceHost host,HeaderBuilder2 headers,string outputPath)
	{
		ContentHandle handle=new ContentHandle(stream,host);
		EnsureSuccess(renderer.Render(handle,headers,outputPath));
	}
	/// <summary>
	/// Stream with a password. There is no stream form with neither a password nor a host, so a
	/// plain stream has to come with one of them.
	/// </summary>
	[Scope(ElementKind.Method)]
	public static void SendMessage(System.IO.Stream stream,string password,HeaderBuilder2 headers,string outputPath)
	{
		ContentHandle handle=new ContentHandle(stream,password);
		EnsureSuccess(renderer.Render(handle,headers,outputPath));
	}
	/// <summary>
	/// Stream with both a password and a host, all three given to one ContentHandle.
	/// </summary>
	[Scope(ElementKind.Method)]
	public static void SendMessage(System.IO.Stream stream,string password,ServiceHost host,HeaderBuilder2 headers,string outputPath)
	{
		ContentHandle handle=new ContentHandle(stream,password,host);
		EnsureSuccess(renderer.Render(handle,headers,outputPath));
	}
	/// <summary>
	/// DataSource2 family, with both path and ContentSource2 targets. It uses the same wrapping
	/// rule as the Codec family: a Document8 is passed bare for a path target and wrapped for a
	/// ContentSource2 target.
	/// </summary>
	[Scope(ElementKind.Method)]
	public static void SendMessage(Document8 document,DataSource2 dataSource,string outputPath)
	{
		// The document overload selected by the static type Document8; no handle is created.
		EnsureSuccess(renderer.Render(document,dataSource,outputPath));
	}
	[Scope(ElementKind.Method)]
	public static void SendMessage(Url url,DataSource2 dataSource,string outputPath)
	{
		// Url in a handle; the data source is bound by the renderer, not here.
		ContentHandle handle=new ContentHandle(url);
		EnsureSuccess(renderer.Render(handle,dataSource,outputPath));
	}
	[Scope(ElementKind.Method)]
	public static void SendMessage(Url url,ServiceHost host,DataSource2 dataSource,string outputPath)
	{
		ContentHandle handle=new ContentHandle(url,host);
		EnsureSuccess(renderer.Render(handle,dataSource,outputPath));
	}
	[Scope(ElementKind.Method)]
	public static void SendMessage(string path,DataSource2 dataSource,string outputPath)
	{
		ContentHandle handle=new ContentHandle(path);
		EnsureSuccess(renderer.Render(handle,dataSource,outputPath));
	}
	[Scope(ElementKind.Method)]
	public static void SendMessage(string path,ServiceHost host,DataSource2 dataSource,string outputPath)
	{
		ContentHandle handle=new ContentHandle(path,host);
		EnsureSuccess(renderer.Render(handle,dataSource,outputPath));
	}
	[Scope(ElementKind.Method)]
	public static void SendMessage(string path,string password,DataSource2 dataSource,string outputPath)
	{
		// Path with password, bundled into the handle before Render.
		ContentHandle handle=new ContentHandle(path,password);
		EnsureSuccess(renderer.Render(handle,dataSource,outputPath));
	}
	[Scope(ElementKind.Method)]
	public static void SendMessage(string path,string password,ServiceHost host,DataSource2 dataSource,string outputPath)
	{
		ContentHandle handle=new ContentHandle(path,password,host);
		EnsureSuccess(renderer.Render(handle,dataSource,outputPath));
	}
	/// <summary>
	/// ContentSource2 target with a caller's document, which is wrapped so that Render receives a
	/// handle.
	/// </summary>
	[Scope(ElementKind.Method)]
	public static void SendMessage(Document8 document,DataSource2 dataSource,ContentSource2 output)
	{
		// The handle wraps the caller's document. The document is not disposed here, and neither
		// is the handle.
		ContentHandle handle=new ContentHandle(document);
		EnsureSuccess(renderer.Render(handle,dataSource,output));
	}
	[Scope(ElementKind.Method)]
	public static void SendMessage(Url url,DataSource2 dataSource,ContentSource2 output)
	{
		// Url with a ContentSource2 target; the structure matches the path-targeted Url form.
		ContentHandle handle=new ContentHandle(url);
		EnsureSuccess(renderer.Render(handle,dataSource,output));
	}
	[Scope(ElementKind.Method)]
	public static void SendMessage(Url url,ServiceHost host,DataSource2 dataSource,ContentSource2 output)
	{
		ContentHandle handle=new ContentHandle(url,host);
		EnsureSuccess(renderer.Render(handle,dataSource,output));
	}
	[Scope(ElementKind.Method)]
	public static void SendMessage(string path,DataSource2 dataSource,ContentSource2 output)
	{
		ContentHandle handle=new ContentHandle(path);
		EnsureSuccess(renderer.Render(handle,dataSource,output));
	}
	[Scope(ElementKind.Method)]
	public static void SendMessage(string path,ServiceHost host,DataSource2 dataSource,ContentSource2 output)
	{
		ContentHandle handle=new ContentHandle(path,host);
		EnsureSuccess(renderer.Render(handle,dataSource,output));
	}
	[Scope(ElementKind.Method)]
	public static void SendMessage(string path,string password,DataSource2 dataSource,ContentSource2 output)
	{
		ContentHandle handle=new ContentHandle(path,password);
		EnsureSuccess(renderer.Render(handle,dataSource,output));
	}
	[Scope(ElementKind.Method)]
	public static void SendMessage(string path,string password,ServiceHost host,DataSource2 dataSource,ContentSource2 output)
	{
		// Longest DataSource2 form: path, password and host in one handle, output to a
		// ContentSource2.
		ContentHandle handle=new ContentHandle(path,password,host);
		EnsureSuccess(renderer.Render(handle,dataSource,output));
	}
	/// <summary>
	/// Compressor2 family, with path and ContentSource2 targets and the same choice of bare
	/// document or wrapped handle.
	/// </summary>
	[Scope(ElementKind.Method)]
	public static void SendMessage(Document8 document,Compressor2 compressor,string outputPath)
	{
		// Bare document for a path target; the compressor is forwarded without inspection.
		EnsureSuccess(renderer.Render(document,compressor,outputPath));
	}
	[Scope(ElementKind.Method)]
	public static void SendMessage(Url url,Compressor2 compressor,string outputPath)
	{
		// Url source. The handle is created per call and never reused between calls.
		ContentHandle handle=new ContentHandle(url);
		EnsureSuccess(renderer.Render(handle,compressor,outputPath));
	}
	[Scope(ElementKind.Method)]
	public static void SendMessage(Url url,ServiceHost host,Compressor2 compressor,string outputPath)
	{
		ContentHandle handle=new ContentHandle(url,host);
		EnsureSuccess(renderer.Render(handle,compressor,outputPath));
	}
	[Scope(ElementKind.Method)]
	public static void SendMessage(string path,Compressor2 compressor,string outputPath)
	{
		ContentHandle handle=new ContentHandle(path);
		EnsureSuccess(renderer.Render(handle,compressor,outputPath));
	}
	[Scope(ElementKind.Method)]
	public static void SendMessage(string path,ServiceHost host,Compressor2 compressor,string outputPath)
	{
		ContentHandle handle=new ContentHandle(path,host);
		EnsureSuccess(renderer.Render(handle,compressor,outputPath));
	}
	[Scope(ElementKind.Method)]
	public static void SendMessage(string path,string password,Compressor2 compressor,string outputPath)
	{
		ContentHandle handle=new ContentHandle(path,password);
		EnsureSuccess(renderer.Render(handle,compressor,outputPath));
	}
	[Scope(ElementKind.Method)]
	public static void SendMessage(string path,string password,ServiceHost host,Compressor2 compressor,string outputPath)
	{
		ContentHandle handle=new ContentHandle(path,password,host);
		EnsureSuccess(renderer.Render(handle,compressor,outputPath));
	}
	[Scope(ElementKind.Method)]
	public static void SendMessage(Document8 document,Compressor2 compressor,ContentSource2 output)
	{
		// Caller's document wrapped for the ContentSource2 target, as in the other ContentSource2
		// families.
		ContentHandle handle=new ContentHandle(document);
		EnsureSuccess(renderer.Render(handle,compressor,output));
	}
	[Scope(ElementKind.Method)]
	public static void SendMessage(Url url,Compressor2 compressor,ContentSource2 output)
	{
		ContentHandle handle=new ContentHandle(url);
		EnsureSuccess(renderer.Render(handle,compressor,output));
	}
	[Scope(ElementKind.Method)]
	public static void SendMessage(Url url,ServiceHost host,Compressor2 compressor,ContentSource2 output)
	{
		ContentHandle handle=new ContentHandle(url,host);
		EnsureSuccess(renderer.Render(handle,compressor,output));
	}
	[Scope(ElementKind.Method)]
	public static void SendMessage(string path,Compressor2 compressor,ContentSource2 output)
	{
		ContentHandle handle=new ContentHandle(path);
		EnsureSuccess(renderer.Render(handle,compressor,output));
	}
	[Scope(ElementKind.Method)]
	public static void SendMessage(string path,ServiceHost host,Compressor2 compressor,ContentSource2 output)
	{
		ContentHandle handle=new ContentHandle(path,host);
		EnsureSuccess(renderer.Render(handle,compressor,output));
	}
	[Scope(ElementKind.Method)]
	public static void SendMessage(string path,string password,Compressor2 compressor,ContentSource2 output)
	{
		ContentHandle handle=new ContentHandle(path,password);
		EnsureSuccess(renderer.Render(handle,compressor,output));
	}
	[Scope(ElementKind.Method)]
	public static void SendMessage(string path,string password,ServiceHost host,Compressor2 compressor,ContentSource2 output)
	{
		ContentHandle handle=new ContentHandle(path,password,host);
		// Full path, password and host form, sending compressed output to a ContentSource2.
		EnsureSuccess(renderer.Render(handle,compressor,output));
	}
	/// <summary>
	/// Toggle2 family: path targets only. A Document8 is passed bare and every other source is
	/// wrapped in a ContentHandle.
	/// </summary>
	[Scope(ElementKind.Method)]
	public static void SendMessage(Document8 document,Toggle2 toggle,string outputPath)
	{
		// Document overload chosen at compile time by the Document8 parameter type.
		EnsureSuccess(renderer.Render(document,toggle,outputPath));
	}
	[Scope(ElementKind.Method)]
	public static void SendMessage(Url url,Toggle2 toggle,string outputPath)
	{
		ContentHandle handle=new ContentHandle(url);
		// Url with a Toggle2 option; same wrapping as every other SendMessage Url form.
		EnsureSuccess(renderer.Render(handle,toggle,outputPath));
	}
	[Scope(ElementKind.Method)]
	public static void SendMessage(Url url,ServiceHost host,Toggle2 toggle,string outputPath)
	{
		ContentHandle handle=new ContentHandle(url,host);
		EnsureSuccess(renderer.Render(handle,toggle,outputPath));
	}
	[Scope(ElementKind.Method)]
	public static void SendMessage(string path,Toggle2 toggle,string outputPath)
	{
		ContentHandle handle=new ContentHandle(path);
		EnsureSuccess(renderer.Render(handle,toggle,outputPath));
	}
	[Scope(ElementKind.Method)]
	public static void SendMessage(string path,ServiceHost host,Toggle2 toggle,string outputPath)
	{
		ContentHandle handle=new ContentHandle(path,host);
		EnsureSuccess(renderer.Render(handle,toggle,outputPath));
	}
	[Scope(ElementKind.Method)]
	public static void SendMessage(string path,string password,Toggle2 toggle,string outputPath)
	{
		ContentHandle handle=new ContentHandle(path,password);
		EnsureSuccess(renderer.Render(handle,toggle,outputPath));
	}
	[Scope(ElementKind.Method)]
	public static void SendMessage(string path,string password,ServiceHost host,Toggle2 toggle,string outputPath)
	{
		// Full form; the toggle is the only option and outputPath the only target offered for it.
		ContentHandle handle=new ContentHandle(path,password,host);
		EnsureSuccess(renderer.Render(handle,toggle,outputPath));
	}
	/// <summary>
	/// Transfer overloads feed elementFactory.CreateElement. They mirror SendMessage, with
	/// SvgDocument in place of Document8 and DocumentHandle in place of ContentHandle. With a path
	/// target the SvgDocument is passed as is; with a ContentSource2 target it is wrapped. The
	/// DocumentHandle objects are created per call and not disposed here.
	/// </summary>
	public static void Transfer(SvgDocument svg,DataSource2 dataSource,string outputPath)
	{
		// The svg is passed bare and not disposed; it remains the caller's object.
		EnsureSuccess(elementFactory.CreateElement(svg,dataSource,outputPath));
	}
	public static void Transfer(Url url,DataSource2 dataSource,string outputPath)
	{
		// The static type of this local picks the CreateElement overload that takes a
		// DocumentHandle at compile time.
		DocumentHandle handle=new DocumentHandle(url);
		EnsureSuccess(elementFactory.CreateElement(handle,dataSource,outputPath));
	}
	public static void Transfer(Url url,ServiceHost host,DataSource2 dataSource,string outputPath)
	{
		// Host stored in the handle rather than passed to CreateElement.
		DocumentHandle handle=new DocumentHandle(url,host);
		EnsureSuccess(elementFactory.CreateElement(handle,dataSource,outputPath));
	}
	public static void Transfer(string path,DataSource2 dataSource,string outputPath)
	{
		DocumentHandle handle=new DocumentHandle(path);
		EnsureSuccess(elementFactory.CreateElement(handle,dataSource,outputPath));
	}
	public static void Transfer(string path,ServiceHost host,DataSource2 dataSource,string outputPath)
	{
		DocumentHandle handle=new DocumentHandle(path,host);
		EnsureSuccess(elementFactory.CreateElement(handle,dataSource,outputPath));
	}
	public static void Transfer(string path,string password,DataSource2 dataSource,string outputPath)
	{
		// The password goes into the DocumentHandle; CreateElement receives it only through the
		// handle.
		DocumentHandle handle=new DocumentHandle(path,password);
		EnsureSuccess(elementFactory.CreateElement(handle,dataSource,outputPath));
	}
	public static void Transfer(string path,string password,ServiceHost host,DataSource2 dataSource,string outputPath)
	{
		DocumentHandle handle=new DocumentHandle(path,password,host);
		EnsureSuccess(elementFactory.CreateElement(handle,dataSource,outputPath));
	}
	/// <summary>
	/// Even a ready SvgDocument is wrapped when the target is a ContentSource2, so CreateElement
	/// always sees a DocumentHandle in this form.
	/// </summary>
	public static void Transfer(SvgDocument svg,DataSource2 dataSource,ContentSource2 output)
	{
		DocumentHandle handle=new DocumentHandle(svg);
		EnsureSuccess(elementFactory.CreateElement(handle,dataSource,output));
	}
	public static void Transfer(Url url,DataSource2 dataSource,ContentSource2 output)
	{
		DocumentHandle handle=new DocumentHandle(url);
		EnsureSuccess(elementFactory.CreateElement(handle,dataSource,output));
	}
	public static void Transfer(Url url,ServiceHost host,DataSource2 dataSource,ContentSource2 output)
	{
		DocumentHandle handle=new DocumentHandle(url,host);
		EnsureSuccess(elementFactory.CreateElement(handle,dataSource,output));
	}
	public static void Transfer(string path,DataSource2 dataSource,ContentSource2 output)
	{
		DocumentHandle handle=new DocumentHandle(path);
		EnsureSuccess(elementFactory.CreateElement(handle,dataSource,output));
	}
	public static void Transfer(string path,ServiceHost host,DataSource2 dataSource,ContentSource2 output)
	{
		DocumentHandle handle=new DocumentHandle(path,host);
		EnsureSuccess(elementFactory.CreateElement(handle,dataSource,output));
	}
	public static void Transfer(string path,string password,DataSource2 dataSource,ContentSource2 output)
	{
		DocumentHandle handle=new DocumentHandle(path,password);
		EnsureSuccess(elementFactory.CreateElement(handle,dataSource,output));
	}
	public static void Transfer(string path,string password,ServiceHost host,DataSource2 dataSource,ContentSource2 output)
	{
		// Path, password and host together, output to a ContentSource2.
		DocumentHandle handle=new DocumentHandle(path,password,host);
		EnsureSuccess(elementFactory.CreateElement(handle,dataSource,output));
	}
	/// <summary>
	/// Signer3 Transfer overloads pass the signer straight to CreateElement without a cast. This
	/// differs from the Signer3 SendMessage family near the end, which casts it to HostWrapper for
	/// the renderer.
	/// </summary>
	[Scope(ElementKind.Method)]
	public static void Transfer(SvgDocument svg,Signer3 signer,string outputPath)
	{
		// Bare svg with signer and path, matching the pattern of the other path-targeted svg
		// forms.
		EnsureSuccess(elementFactory.CreateElement(svg,signer,outputPath));
	}
	[Scope(ElementKind.Method)]
	public static void Transfer(Url url,Signer3 signer,string outputPath)
	{
		DocumentHandle handle=new DocumentHandle(url);
		EnsureSuccess(elementFactory.CreateElement(handle,signer,outputPath));
	}
	[Scope(ElementKind.Method)]
	public static void Transfer(Url url,ServiceHost host,Signer3 signer,string outputPath)
	{
		DocumentHandle handle=new DocumentHandle(url,host);
		EnsureSuccess(elementFactory.CreateElement(handle,signer,outputPath));
	}
	[Scope(ElementKind.Method)]
	public static void Transfer(string path,Signer3 signer,string outputPath)
	{
		DocumentHandle handle=new DocumentHandle(path);
		EnsureSuccess(elementFactory.CreateElement(handle,signer,outputPath));
	}
	[Scope(ElementKind.Method)]
	public static void Transfer(string path,ServiceHost host,Signer3 signer,string outputPath)
	{
		DocumentHandle handle=new DocumentHandle(path,host);
		EnsureSuccess(elementFactory.CreateElement(handle,signer,outputPath));
	}
	[Scope(ElementKind.Method)]
	public static void Transfer(string path,string password,Signer3 signer,string outputPath)
	{
		DocumentHandle handle=new DocumentHandle(path,password);
		EnsureSuccess(elementFactory.CreateElement(handle,signer,outputPath));
	}
	[Scope(ElementKind.Method)]
	public static void Transfer(string path,string password,ServiceHost host,Signer3 signer,string outputPath)
	{
		DocumentHandle handle=new DocumentHandle(path,password,host);
		EnsureSuccess(elementFactory.CreateElement(handle,signer,outputPath));
	}
	[Scope(ElementKind.Method)]
	public static void Transfer(SvgDocument svg,Signer3 signer,ContentSource2 output)
	{
		// Svg wrapped for the ContentSource2 target before signing.
		DocumentHandle handle=new DocumentHandle(svg);
		EnsureSuccess(elementFactory.CreateElement(handle,signer,output));
	}
	[Scope(ElementKind.Method)]
	public static void Transfer(Url url,Signer3 signer,ContentSource2 output)
	{
		DocumentHandle handle=new DocumentHandle(url);
		EnsureSuccess(elementFactory.CreateElement(handle,signer,output));
	}
	[Scope(ElementKind.Method)]
	public static void Transfer(Url url,ServiceHost host,Signer3 signer,ContentSource2 output)
	{
		DocumentHandle handle=new DocumentHandle(url,host);
		EnsureSuccess(elementFactory.CreateElement(handle,signer,output));
	}
	[Scope(ElementKind.Method)]
	public static void Transfer(string path,Signer3 signer,ContentSource2 output)
	{
		DocumentHandle handle=new DocumentHandle(path);
		EnsureSuccess(elementFactory.CreateElement(handle,signer,output));
	}
	[Scope(ElementKind.Method)]
	public static void Transfer(string path,ServiceHost host,Signer3 signer,ContentSource2 output)
	{
		DocumentHandle handle=new DocumentHandle(path,host);
		EnsureSuccess(elementFactory.CreateElement(handle,signer,output));
	}
	[Scope(ElementKind.Method)]
	public static void Transfer(string path,string password,Signer3 signer,ContentSource2 output)
	{
		DocumentHandle handle=new DocumentHandle(path,password);
		EnsureSuccess(elementFactory.CreateElement(handle,signer,output));
	}
	[Scope(ElementKind.Method)]
	public static void Transfer(string path,string password,ServiceHost host,Signer3 signer,ContentSource2 output)
	{
		// Full form with signer and ContentSource2; the handle carries path, password and host.
		DocumentHandle handle=new DocumentHandle(path,password,host);
		EnsureSuccess(elementFactory.CreateElement(handle,signer,output));
	}
	/// <summary>
	/// Codec Transfer forms, with the same layout as the DataSource2 group: bare svg for a path,
	/// wrapped svg for a ContentSource2.
	/// </summary>
	public static void Transfer(SvgDocument svg,Codec codec,string outputPath)
	{
		EnsureSuccess(elementFactory.CreateElement(svg,codec,outputPath));
	}
	public static void Transfer(Url url,Codec codec,string outputPath)
	{
		DocumentHandle handle=new DocumentHandle(url);
		EnsureSuccess(elementFactory.CreateElement(handle,codec,outputPath));
	}
	public static void Transfer(Url url,ServiceHost host,Codec codec,string outputPath)
	{
		DocumentHandle handle=new DocumentHandle(url,host);
		EnsureSuccess(elementFactory.CreateElement(handle,codec,outputPath));
	}
	public static void Transfer(string path,Codec codec,string outputPath)
	{
		DocumentHandle handle=new DocumentHandle(path);
		EnsureSuccess(elementFactory.CreateElement(handle,codec,outputPath));
	}
	public static void Transfer(string path,ServiceHost host,Codec codec,string outputPath)
	{
		DocumentHandle handle=new DocumentHandle(path,host);
		EnsureSuccess(elementFactory.CreateElement(handle,codec,outputPath));
	}
	public static void Transfer(string path,string password,Codec codec,string outputPath)
	{
		DocumentHandle handle=new DocumentHandle(path,password);
		EnsureSuccess(elementFactory.CreateElement(handle,codec,outputPath));
	}
	public static void Transfer(string path,string password,ServiceHost host,Codec codec,string outputPath)
	{
		DocumentHandle handle=new DocumentHandle(path,password,host);
		EnsureSuccess(elementFactory.CreateElement(handle,codec,outputPath));
	}
	public static void Transfer(SvgDocument svg,Codec codec,ContentSource2 output)
	{
		// Svg wrapped because the target is a ContentSource2.
		DocumentHandle handle=new DocumentHandle(svg);
		EnsureSuccess(elementFactory.CreateElement(handle,codec,output));
	}
	public static void Transfer(Url url,Codec codec,ContentSource2 output)
	{
		DocumentHandle handle=new DocumentHandle(url);
		EnsureSuccess(elementFactory.CreateElement(handle,codec,output));
	}
	public static void Transfer(Url url,ServiceHost host,Codec codec,ContentSource2 output)
	{
		DocumentHandle handle=new DocumentHandle(url,host);
		EnsureSuccess(elementFactory.CreateElement(handle,codec,output));
	}
	public static void Transfer(string path,Codec codec,ContentSource2 output)
	{
		DocumentHandle handle=new DocumentHandle(path);
		EnsureSuccess(elementFactory.CreateElement(handle,codec,output));
	}
	public static void Transfer(string path,ServiceHost host,Codec codec,ContentSource2 output)
	{
		DocumentHandle handle=new DocumentHandle(path,host);
		EnsureSuccess(elementFactory.CreateElement(handle,codec,output));
	}
	public static void Transfer(string path,string password,Codec codec,ContentSource2 output)
	{
		DocumentHandle handle=new DocumentHandle(path,password);
		EnsureSuccess(elementFactory.CreateElement(handle,codec,output));
	}
	public static void Transfer(string path,string password,ServiceHost host,Codec codec,ContentSource2 output)
	{
		DocumentHandle handle=new DocumentHandle(path,password,host);
		EnsureSuccess(elementFactory.CreateElement(handle,codec,output));
	}
	/// <summary>
	/// Compressor2 Transfer forms; each builds at most one DocumentHandle per call.
	/// </summary>
	public static void Transfer(SvgDocument svg,Compressor2 compressor,string outputPath)
	{
		EnsureSuccess(elementFactory.CreateElement(svg,compressor,outputPath));
	}
	public static void Transfer(Url url,Compressor2 compressor,string outputPath)
	{
		DocumentHandle handle=new DocumentHandle(url);
		EnsureSuccess(elementFactory.CreateElement(handle,compressor,outputPath));
	}
	public static void Transfer(Url url,ServiceHost host,Compressor2 compressor,string outputPath)
	{
		DocumentHandle handle=new DocumentHandle(url,host);
		EnsureSuccess(elementFactory.CreateElement(handle,compressor,outputPath));
	}
	public static void Transfer(string path,Compressor2 compressor,string outputPath)
	{
		DocumentHandle handle=new DocumentHandle(path);
		EnsureSuccess(elementFactory.CreateElement(handle,compressor,outputPath));
	}
	public static void Transfer(string path,ServiceHost host,Compressor2 compressor,string outputPath)
	{
		DocumentHandle handle=new DocumentHandle(path,host);
		EnsureSuccess(elementFactory.CreateElement(handle,compressor,outputPath));
	}
	public static void Transfer(string path,string password,Compressor2 compressor,string outputPath)
	{
		DocumentHandle handle=new DocumentHandle(path,password);
		EnsureSuccess(elementFactory.CreateElement(handle,compressor,outputPath));
	}
	public static void Transfer(string path,string password,ServiceHost host,Compressor2 compressor,string outputPath)
	{
		DocumentHandle handle=new DocumentHandle(path,password,host);
		EnsureSuccess(elementFactory.CreateElement(handle,compressor,outputPath));
	}
	public static void Transfer(SvgDocument svg,Compressor2 compressor,ContentSource2 output)
	{
		// Svg wrapped for a ContentSource2 target, as in every other Transfer family.
		DocumentHandle handle=new DocumentHandle(svg);
		EnsureSuccess(elementFactory.CreateElement(handle,compressor,output));
	}
	public static void Transfer(Url url,Compressor2 compressor,ContentSource2 output)
	{
		DocumentHandle handle=new DocumentHandle(url);
		EnsureSuccess(elementFactory.CreateElement(handle,compressor,output));
	}
	public static void Transfer(Url url,ServiceHost host,Compressor2 compressor,ContentSource2 output)
	{
		DocumentHandle handle=new DocumentHandle(url,host);
		EnsureSuccess(elementFactory.CreateElement(handle,compressor,output));
	}
	public static void Transfer(string path,Compressor2 compressor,ContentSource2 output)
	{
		DocumentHandle handle=new DocumentHandle(path);
		EnsureSuccess(elementFactory.CreateElement(handle,compressor,output));
	}
	public static void Transfer(string path,ServiceHost host,Compressor2 compressor,ContentSource2 output)
	{
		DocumentHandle handle=new DocumentHandle(path,host);
		EnsureSuccess(elementFactory.CreateElement(handle,compressor,output));
	}
	public static void Transfer(string path,string password,Compressor2 compressor,ContentSource2 output)
	{
		DocumentHandle handle=new DocumentHandle(path,password);
		EnsureSuccess(elementFactory.CreateElement(handle,compressor,output));
	}
	public static void Transfer(string path,string password,ServiceHost host,Compressor2 compressor,ContentSource2 output)
	{
		DocumentHandle handle=new DocumentHandle(path,password,host);
		EnsureSuccess(elementFactory.CreateElement(handle,compressor,output));
	}
	/// <summary>
	/// Export overloads read through a RemoteStreamReader built from a Stream, a path or a Url,
	/// optionally with a ServiceHost. They pass it to queryBinder.Render with an option object and
	/// a target. There are no password or document forms. The reader is disposed in finally,
	/// whether Render returns a failure, throws or succeeds.
	/// </summary>
	[Scope(ElementKind.Method)]
	public static void Export(System.IO.Stream stream,DataSource2 dataSource,string outputPath)
	{
		// Created before the try, so a constructor failure skips the dispose. From this point the
		// reader must be released once, which the finally block does.
		RemoteStreamReader reader=new RemoteStreamReader(stream);
		try{
			// The failure is captured and checked inside the try, so a throw from EnsureSuccess
			// still passes through the finally block and disposes the reader first.
			Failure2 result=queryBinder.Render(reader,dataSource,outputPath);
			EnsureSuccess(result);
		}finally{
			((IDisposable)reader).Dispose();
		}
	}
	/// <summary>
	/// Path form; the reader is built from the path, and the caller passes no stream.
	/// </summary>
	[Scope(ElementKind.Method)]
	public static void Export(string path,DataSource2 dataSource,string outputPath)
	{
		RemoteStreamReader reader=new RemoteStreamReader(path);
		try{
			Failure2 result=queryBinder.Render(reader,dataSource,outputPath);
			EnsureSuccess(result);
		}finally{
			((IDisposable)reader).Dispose();
		}
	}
	/// <summary>
	/// Url form with the same create, check and dispose order.
	/// </summary>
	[Scope(ElementKind.Method)]
	public static void Export(Url url,DataSource2 dataSource,string outputPath)
	{
		RemoteStreamReader reader=new RemoteStreamReader(url);
		try{
			Failure2 result=queryBinder.Render(reader,dataSource,outputPath);
			EnsureSuccess(result);
		}finally{
			((IDisposable)reader).Dispose();
		}
	}
	/// <summary>
	/// Stream with host. This method does not close the caller's stream itself; only the reader is
	/// disposed here.
	/// </summary>
	[Scope(ElementKind.Method)]
	public static void Export(System.IO.Stream stream,ServiceHost host,DataSource2 dataSource,string outputPath)
	{
		RemoteStreamReader reader=new RemoteStreamReader(stream,host);
		try{
			Failure2 result=queryBinder.Render(reader,dataSource,outputPath);
			EnsureSuccess(result);
		}finally{
			((IDisposable)reader).Dispose();
		}
	}
	[Scope(ElementKind.Method)]
	public static void Export(string path,ServiceHost host,DataSource2 dataSource,string outputPath)
	{
		RemoteStreamReader reader=new RemoteStreamReader(path,host);
		try{
			Failure2 result=queryBinder.Render(reader,dataSource,outputPath);
			EnsureSuccess(result);
		}finally{
			((IDisposable)reader).Dispose();
		}
	}
	[Scope(ElementKind.Method)]
	public static void Export(Url url,ServiceHost host,DataSource2 dataSource,string outputPath)
	{
		RemoteStreamReader reader=new RemoteStreamReader(url,host);
		try{
			Failure2 result=queryBinder.Render(reader,dataSource,outputPath);
			EnsureSuccess(result);
		}finally{
			((IDisposable)reader).Dispose();
		}
	}
	/// <summary>
	/// ContentSource2 target; the reader handling is identical to the path-targeted forms.
	/// </summary>
	[Scope(ElementKind.Method)]
	public static void Export(System.IO.Stream stream,DataSource2 dataSource,ContentSource2 output)
	{
		RemoteStreamReader reader=new RemoteStreamReader(stream);
		try{
			Failure2 result=queryBinder.Render(reader,dataSource,output);
			EnsureSuccess(result);
		}finally{
			((IDisposable)reader).Dispose();
		}
	}
	[Scope(ElementKind.Method)]
	public static void Export(string path,DataSource2 dataSource,ContentSource2 output)
	{
		RemoteStreamReader reader=new RemoteStreamReader(path);
		try{
			Failure2 result=queryBinder.Render(reader,dataSource,output);
			EnsureSuccess(result);
		}finally{
			((IDisposable)reader).Dispose();
		}
	}
	[Scope(ElementKind.Method)]
	public static void Export(Url url,DataSource2 dataSource,ContentSource2 output)
	{
		RemoteStreamReader reader=new RemoteStreamReader(url);
		try{
			Failure2 result=queryBinder.Render(reader,dataSource,output);
			EnsureSuccess(result);
		}finally{
			((IDisposable)reader).Dispose();
		}
	}
	/// <summary>
	/// Stream, host and ContentSource2; one reader is created and released per call.
	/// </summary>
	[Scope(ElementKind.Method)]
	public static void Export(System.IO.Stream stream,ServiceHost host,DataSource2 dataSource,ContentSource2 output)
	{
		RemoteStreamReader reader=new RemoteStreamReader(stream,host);
		try{
			Failure2 result=queryBinder.Render(reader,dataSource,output);
			EnsureSuccess(result);
		}finally{
			((IDisposable)reader).Dispose();
		}
	}
	[Scope(ElementKind.Method)]
	public static void Export(string path,ServiceHost host,DataSource2 dataSource,ContentSource2 output)
	{
		RemoteStreamReader reader=new RemoteStreamReader(path,host);
		try{
			Failure2 result=queryBinder.Render(reader,dataSource,output);
			EnsureSuccess(result);
		}finally{
			((IDisposable)reader).Dispose();
		}
	}
	[Scope(ElementKind.Method)]
	public static void Export(Url url,ServiceHost host,DataSource2 dataSource,ContentSource2 output)
	{
		RemoteStreamReader reader=new RemoteStreamReader(url,host);
		try{
			Failure2 result=queryBinder.Render(reader,dataSource,output);
			EnsureSuccess(result);
		}finally{
			((IDisposable)reader).Dispose();
		}
	}
	/// <summary>
	/// Signer3 Export forms; the signer is passed to queryBinder unchanged.
	/// </summary>
	[Scope(ElementKind.Method)]
	public static void Export(System.IO.Stream stream,Signer3 signer,string outputPath)
	{
		RemoteStreamReader reader=new RemoteStreamReader(stream);
		try{
			Failure2 result=queryBinder.Render(reader,signer,outputPath);
			EnsureSuccess(result);
		}finally{
			((IDisposable)reader).Dispose();
		}
	}
	[Scope(ElementKind.Method)]
	public static void Export(string path,Signer3 signer,string outputPath)
	{
		RemoteStreamReader reader=new RemoteStreamReader(path);
		try{
			Failure2 result=queryBinder.Render(reader,signer,outputPath);
			EnsureSuccess(result);
		}finally{
			((IDisposable)reader).Dispose();
		}
	}
	[Scope(ElementKind.Method)]
	public static void Export(Url url,Signer3 signer,string outputPath)
	{
		RemoteStreamReader reader=new RemoteStreamReader(url);
		try{
			Failure2 result=queryBinder.Render(reader,signer,outputPath);
			EnsureSuccess(result);
		}finally{
			((IDisposable)reader).Dispose();
		}
	}
	/// <summary>
	/// Stream with host, signed output to a path; reader disposal as in every Export overload.
	/// </summary>
	[Scope(ElementKind.Method)]
	public static void Export(System.IO.Stream stream,ServiceHost host,Signer3 signer,string outputPath)
	{
		RemoteStreamReader reader=new RemoteStreamReader(stream,host);
		try{
			Failure2 result=queryBinder.Render(reader,signer,outputPath);
			EnsureSuccess(result);
		}finally{
			((IDisposable)reader).Dispose();
		}
	}
	[Scope(ElementKind.Method)]
	public static void Export(string path,ServiceHost host,Signer3 signer,string outputPath)
	{
		RemoteStreamReader reader=new RemoteStreamReader(path,host);
		try{
			Failure2 result=queryBinder.Render(reader,signer,outputPath);
			EnsureSuccess(result);
		}finally{
			((IDisposable)reader).Dispose();
		}
	}
	[Scope(ElementKind.Method)]
	public static void Export(Url url,ServiceHost host,Signer3 signer,string outputPath)
	{
		RemoteStreamReader reader=new RemoteStreamReader(url,host);
		try{
			Failure2 result=queryBinder.Render(reader,signer,outputPath);
			EnsureSuccess(result);
		}finally{
			((IDisposable)reader).Dispose();
		}
	}
	/// <summary>
	/// Signed output to a ContentSource2 from a stream.
	/// </summary>
	[Scope(ElementKind.Method)]
	public static void Export(System.IO.Stream stream,Signer3 signer,ContentSource2 output)
	{
		RemoteStreamReader reader=new RemoteStreamReader(stream);
		try{
			Failure2 result=queryBinder.Render(reader,signer,output);
			EnsureSuccess(result);
		}finally{
			((IDisposable)reader).Dispose();
		}
	}
	[Scope(ElementKind.Method)]
	public static void Export(string path,Signer3 signer,ContentSource2 output)
	{
		RemoteStreamReader reader=new RemoteStreamReader(path);
		try{
			Failure2 result=queryBinder.Render(reader,signer,output);
			EnsureSuccess(result);
		}finally{
			((IDisposable)reader).Dispose();
		}
	}
	[Scope(ElementKind.Method)]
	public static void Export(Url url,Signer3 signer,ContentSource2 output)
	{
		RemoteStreamReader reader=new RemoteStreamReader(url);
		try{
			Failure2 result=queryBinder.Render(reader,signer,output);
			EnsureSuccess(result);
		}finally{
			((IDisposable)reader).Dispose();
		}
	}
	[Scope(ElementKind.Method)]
	public static void Export(System.IO.Stream stream,ServiceHost host,Signer3 signer,ContentSource2 output)
	{
		RemoteStreamReader reader=new RemoteStreamReader(stream,host);
		try{
			Failure2 result=queryBinder.Render(reader,signer,output);
			EnsureSuccess(result);
		}finally{
			((IDisposable)reader).Dispose();
		}
	}
	[Scope(ElementKind.Method)]
	public static void Export(string path,ServiceHost host,Signer3 signer,ContentSource2 output)
	{
		RemoteStreamReader reader=new RemoteStreamReader(path,host);
		try{
			Failure2 result=queryBinder.Render(reader,signer,output);
			EnsureSuccess(result);
		}finally{
			((IDisposable)reader).Dispose();
		}
	}
	[Scope(ElementKind.Method)]
	public static void Export(Url url,ServiceHost host,Signer3 signer,ContentSource2 output)
	{
		RemoteStreamReader reader=new RemoteStreamReader(url,host);
		try{
			Failure2 result=queryBinder.Render(reader,signer,output);
			EnsureSuccess(result);
		}finally{
			((IDisposable)reader).Dispose();
		}
	}
	/// <summary>
	/// Codec Export forms, with the same six sources for each target type.
	/// </summary>
	[Scope(ElementKind.Method)]
	public static void Export(System.IO.Stream stream,Codec codec,string outputPath)
	{
		RemoteStreamReader reader=new RemoteStreamReader(stream);
		try{
			Failure2 result=queryBinder.Render(reader,codec,outputPath);
			EnsureSuccess(result);
		}finally{
			((IDisposable)reader).Dispose();
		}
	}
	[Scope(ElementKind.Method)]
	public static void Export(string path,Codec codec,string outputPath)
	{
		RemoteStreamReader reader=new RemoteStreamReader(path);
		try{
			Failure2 result=queryBinder.Render(reader,codec,outputPath);
			EnsureSuccess(result);
		}finally{
			((IDisposable)reader).Dispose();
		}
	}
	[Scope(ElementKind.Method)]
	public static void Export(Url url,Codec codec,string outputPath)
	{
		RemoteStreamReader reader=new RemoteStreamReader(url);
		try{
			Failure2 result=queryBinder.Render(reader,codec,outputPath);
			EnsureSuccess(result);
		}finally{
			((IDisposable)reader).Dispose();
		}
	}
	[Scope(ElementKind.Method)]
	public static void Export(System.IO.Stream stream,ServiceHost host,Codec codec,string outputPath)
	{
		RemoteStreamReader reader=new RemoteStreamReader(stream,host);
		try{
			Failure2 result=queryBinder.Render(reader,codec,outputPath);
			EnsureSuccess(result);
		}finally{
			((IDisposable)reader).Dispose();
		}
	}
	[Scope(ElementKind.Method)]
	public static void Export(string path,ServiceHost host,Codec codec,string outputPath)
	{
		RemoteStreamReader reader=new RemoteStreamReader(path,host);
		try{
			Failure2 result=queryBinder.Render(reader,codec,outputPath);
			EnsureSuccess(result);
		}finally{
			((IDisposable)reader).Dispose();
		}
	}
	[Scope(ElementKind.Method)]
	public static void Export(Url url,ServiceHost host,Codec codec,string outputPath)
	{
		RemoteStreamReader reader=new RemoteStreamReader(url,host);
		try{
			Failure2 result=queryBinder.Render(reader,codec,outputPath);
			EnsureSuccess(result);
		}finally{
			((IDisposable)reader).Dispose();
		}
	}
	/// <summary>
	/// Codec output to a ContentSource2; the reader is released even when the result is a failure.
	/// </summary>
	[Scope(ElementKind.Method)]
	public static void Export(System.IO.Stream stream,Codec codec,ContentSource2 output)
	{
		RemoteStreamReader reader=new RemoteStreamReader(stream);
		try{
			Failure2 result=queryBinder.Render(reader,codec,output);
			EnsureSuccess(result);
		}finally{
			((IDisposable)reader).Dispose();
		}
	}
	[Scope(ElementKind.Method)]
	public static void Export(string path,Codec codec,ContentSource2 output)
	{
		RemoteStreamReader reader=new RemoteStreamReader(path);
		try{
			Failure2 result=queryBinder.Render(reader,codec,output);
			EnsureSuccess(result);
		}finally{
			((IDisposable)reader).Dispose();
		}
	}
	[Scope(ElementKind.Method)]
	public static void Export(Url url,Codec codec,ContentSource2 output)
	{
		RemoteStreamReader reader=new RemoteStreamReader(url);
		try{
			Failure2 result=queryBinder.Render(reader,codec,output);
			EnsureSuccess(result);
		}finally{
			((IDisposable)reader).Dispose();
		}
	}
	[Scope(ElementKind.Method)]
	public static void Export(System.IO.Stream stream,ServiceHost host,Codec codec,ContentSource2 output)
	{
		RemoteStreamReader reader=new RemoteStreamReader(stream,host);
		try{
			Failure2 result=queryBinder.Render(reader,codec,output);
			EnsureSuccess(result);
		}finally{
			((IDisposable)reader).Dispose();
		}
	}
	[Scope(ElementKind.Method)]
	public static void Export(string path,ServiceHost host,Codec codec,ContentSource2 output)
	{
		RemoteStreamReader reader=new RemoteStreamReader(path,host);
		try{
			Failure2 result=queryBinder.Render(reader,codec,output);
			EnsureSuccess(result);
		}finally{
			((IDisposable)reader).Dispose();
		}
	}
	[Scope(ElementKind.Method)]
	public static void Export(Url url,ServiceHost host,Codec codec,ContentSource2 output)
	{
		RemoteStreamReader reader=new RemoteStreamReader(url,host);
		try{
			Failure2 result=queryBinder.Render(reader,codec,output);
			EnsureSuccess(result);
		}finally{
			((IDisposable)reader).Dispose();
		}
	}
	/// <summary>
	/// Compressor2 Export forms, the last option group for Export.
	/// </summary>
	[Scope(ElementKind.Method)]
	public static void Export(System.IO.Stream stream,Compressor2 compressor,string outputPath)
	{
		RemoteStreamReader reader=new RemoteStreamReader(stream);
		try{
			Failure2 result=queryBinder.Render(reader,compressor,outputPath);
			EnsureSuccess(result);
		}finally{
			((IDisposable)reader).Dispose();
		}
	}
	[Scope(ElementKind.Method)]
	public static void Export(string path,Compressor2 compressor,string outputPath)
	{
		RemoteStreamReader reader=new RemoteStreamReader(path);
		try{
			Failure2 result=queryBinder.Render(reader,compressor,outputPath);
			EnsureSuccess(result);
		}finally{
			((IDisposable)reader).Dispose();
		}
	}
	[Scope(ElementKind.Method)]
	public static void Export(Url url,Compressor2 compressor,string outputPath)
	{
		RemoteStreamReader reader=new RemoteStreamReader(url);
		try{
			Failure2 result=queryBinder.Render(reader,compressor,outputPath);
			EnsureSuccess(result);
		}finally{
			((IDisposable)reader).Dispose();
		}
	}
	[Scope(ElementKind.Method)]
	public static void Export(System.IO.Stream stream,ServiceHost host,Compressor2 compressor,string outputPath)
	{
		RemoteStreamReader reader=new RemoteStreamReader(stream,host);
		try{
			Failure2 result=queryBinder.Render(reader,compressor,outputPath);
			EnsureSuccess(result);
		}finally{
			((IDisposable)reader).Dispose();
		}
	}
	[Scope(ElementKind.Method)]
	public static void Export(string path,ServiceHost host,Compressor2 compressor,string outputPath)
	{
		RemoteStreamReader reader=new RemoteStreamReader(path,host);
		try{
			Failure2 result=queryBinder.Render(reader,compressor,outputPath);
			EnsureSuccess(result);
		}finally{
			((IDisposable)reader).Dispose();
		}
	}
	[Scope(ElementKind.Method)]
	public static void Export(Url url,ServiceHost host,Compressor2 compressor,string outputPath)
	{
		RemoteStreamReader reader=new RemoteStreamReader(url,host);
		try{
			Failure2 result=queryBinder.Render(reader,compressor,outputPath);
			EnsureSuccess(result);
		}finally{
			((IDisposable)reader).Dispose();
		}
	}
	/// <summary>
	/// Compressed output to a ContentSource2 from a stream.
	/// </summary>
	[Scope(ElementKind.Method)]
	public static void Export(System.IO.Stream stream,Compressor2 compressor,ContentSource2 output)
	{
		RemoteStreamReader reader=new RemoteStreamReader(stream);
		try{
			Failure2 result=queryBinder.Render(reader,compressor,output);
			EnsureSuccess(result);
		}finally{
			((IDisposable)reader).Dispose();
		}
	}
	[Scope(ElementKind.Method)]
	public static void Export(string path,Compressor2 compressor,ContentSource2 output)
	{
		RemoteStreamReader reader=new RemoteStreamReader(path);
		try{
			Failure2 result=queryBinder.Render(reader,compressor,output);
			EnsureSuccess(result);
		}finally{
			((IDisposable)reader).Dispose();
		}
	}
	[Scope(ElementKind.Method)]
	public static void Export(Url url,Compressor2 compressor,ContentSource2 output)
	{
		RemoteStreamReader reader=new RemoteStreamReader(url);
		try{
			Failure2 result=queryBinder.Render(reader,compressor,output);
			EnsureSuccess(result);
		}finally{
			((IDisposable)reader).Dispose();
		}
	}
	[Scope(ElementKind.Method)]
	public static void Export(System.IO.Stream stream,ServiceHost host,Compressor2 compressor,ContentSource2 output)
	{
		RemoteStreamReader reader=new RemoteStreamReader(stream,host);
		try{
			Failure2 result=queryBinder.Render(reader,compressor,output);
			EnsureSuccess(result);
		}finally{
			((IDisposable)reader).Dispose();
		}
	}
	[Scope(ElementKind.Method)]
	public static void Export(string path,ServiceHost host,Compressor2 compressor,ContentSource2 output)
	{
		RemoteStreamReader reader=new RemoteStreamReader(path,host);
		try{
			Failure2 result=queryBinder.Render(reader,compressor,output);
			EnsureSuccess(result);
		}finally{
			((IDisposable)reader).Dispose();
		}
	}
	/// <summary>
	/// Url with host, compressed to a ContentSource2; the last Export overload.
	/// </summary>
	[Scope(ElementKind.Method)]
	public static void Export(Url url,ServiceHost host,Compressor2 compressor,ContentSource2 output)
	{
		RemoteStreamReader reader=new RemoteStreamReader(url,host);
		try{
			Failure2 result=queryBinder.Render(reader,compressor,output);
			EnsureSuccess(result);
		}finally{
			((IDisposable)reader).Dispose();
		}
	}
	/// <summary>
	/// The Load overloads without an output path return a Document8 from storage.Load directly.
	/// There is no Failure2 check, so the outcome is whatever storage itself returns or throws.
	/// </summary>
	[Scope(ElementKind.Method)]
	public static Document8 Load(System.IO.Stream stream,string password)
	{
		// The returned document is not disposed here; the caller receives it.
		return storage.Load(stream,password);
	}
	[Scope(ElementKind.Method)]
	public static Document8 Load(System.IO.Stream stream,string password,ServiceHost host)
	{
		// Stream, password and host. Every stream-based Load form takes a password, while the path
		// forms never do.
		return storage.Load(stream,password,host);
	}
	/// <summary>
	/// Despite the Load name, the overloads that take an outputPath call storage.Save and return
	/// nothing. The stream and password go to Save along with the destination path, and this method
	/// neither reads nor closes the stream itself.
	/// </summary>
	[Scope(ElementKind.Method)]
	public static void Load(System.IO.Stream stream,string password,string outputPath)
	{
		storage.Save(stream,password,outputPath);
	}
	[Scope(ElementKind.Method)]
	public static void Load(System.IO.Stream stream,string password,ServiceHost host,string outputPath)
	{
		// Same as the overload above, with the host forwarded to Save.
		storage.Save(stream,password,host,outputPath);
	}
	/// <summary>
	/// Path-only load, with no password option for paths.
	/// </summary>
	[Scope(ElementKind.Method)]
	public static Document8 Load(string path)
	{
		return storage.Load(path);
	}
	[Scope(ElementKind.Method)]
	public static Document8 Load(string path,ServiceHost host)
	{
		// Path with host, returned straight from storage.Load.
		return storage.Load(path,host);
	}
	/// <summary>
	/// Two strings: the first is the source path and the second the destination. Swapping them
	/// changes which path Save receives as source and which as destination.
	/// </summary>
	[Scope(ElementKind.Method)]
	public static void Load(string path,string outputPath)
	{
		storage.Save(path,outputPath);
	}
	[Scope(ElementKind.Method)]
	public static void Load(string path,ServiceHost host,string outputPath)
	{
		// Path, host and destination, forwarded to storage.Save in that order.
		storage.Save(path,host,outputPath);
	}
	/// <summary>
	/// Archive overloads have the same reader pattern and the same set of overloads as Export, but
	/// they send the reader to encoderBinder instead of queryBinder.
	/// </summary>
	[Scope(ElementKind.Method)]
	public static void Archive(System.IO.Stream stream,DataSource2 dataSource,string outputPath)
	{
		// Reader built before the try, so it is disposed only if construction succeeded.
		RemoteStreamReader reader=new RemoteStreamReader(stream);
		try{
			// Checked inside the try, so the reader is disposed before a failure propagates.
			Failure2 result=encoderBinder.Render(reader,dataSource,outputPath);
			EnsureSuccess(result);
		}finally{
			((IDisposable)reader).Dispose();
		}
	}
	[Scope(ElementKind.Method)]
	public static void Archive(string path,DataSource2 dataSource,string outputPath)
	{
		RemoteStreamReader reader=new RemoteStreamReader(path);
		try{
			Failure2 result=encoderBinder.Render(reader,dataSource,outputPath);
			EnsureSuccess(result);
		}finally{
			((IDisposable)reader).Dispose();
		}
	}
	[Scope(ElementKind.Method)]
	public static void Archive(Url url,DataSource2 dataSource,string outputPath)
	{
		RemoteStreamReader reader=new RemoteStreamReader(url);
		try{
			Failure2 result=encoderBinder.Render(reader,dataSource,outputPath);
			EnsureSuccess(result);
		}finally{
			((IDisposable)reader).Dispose();
		}
	}
	/// <summary>
	/// Stream with host; this method does not close the caller's stream directly.
	/// </summary>
	[Scope(ElementKind.Method)]
	public static void Archive(System.IO.Stream stream,ServiceHost host,DataSource2 dataSource,string outputPath)
	{
		RemoteStreamReader reader=new RemoteStreamReader(stream,host);
		try{
			Failure2 result=encoderBinder.Render(reader,dataSource,outputPath);
			EnsureSuccess(result);
		}finally{
			((IDisposable)reader).Dispose();
		}
	}
	[Scope(ElementKind.Method)]
	public static void Archive(string path,ServiceHost host,DataSource2 dataSource,string outputPath)
	{
		RemoteStreamReader reader=new RemoteStreamReader(path,host);
		try{
			Failure2 result=encoderBinder.Render(reader,dataSource,outputPath);
			EnsureSuccess(result);
		}finally{
			((IDisposable)reader).Dispose();
		}
	}
	[Scope(ElementKind.Method)]
	public static void Archive(Url url,ServiceHost host,DataSource2 dataSource,string outputPath)
	{
		RemoteStreamReader reader=new RemoteStreamReader(url,host);
		try{
			Failure2 result=encoderBinder.Render(reader,dataSource,outputPath);
			EnsureSuccess(result);
		}finally{
			((IDisposable)reader).Dispose();
		}
	}
	/// <summary>
	/// DataSource2 output to a ContentSource2; same disposal order.
	/// </summary>
	[Scope(ElementKind.Method)]
	public static void Archive(System.IO.Stream stream,DataSource2 dataSource,ContentSource2 output)
	{
		RemoteStreamReader reader=new RemoteStreamReader(stream);
		try{
			Failure2 result=encoderBinder.Render(reader,dataSource,output);
			EnsureSuccess(result);
		}finally{
			((IDisposable)reader).Dispose();
		}
	}
	[Scope(ElementKind.Method)]
	public static void Archive(string path,DataSource2 dataSource,ContentSource2 output)
	{
		RemoteStreamReader reader=new RemoteStreamReader(path);
		try{
			Failure2 result=encoderBinder.Render(reader,dataSource,output);
			EnsureSuccess(result);
		}finally{
			((IDisposable)reader).Dispose();
		}
	}
	[Scope(ElementKind.Method)]
	public static void Archive(Url url,DataSource2 dataSource,ContentSource2 output)
	{
		RemoteStreamReader reader=new RemoteStreamReader(url);
		try{
			Failure2 result=encoderBinder.Render(reader,dataSource,output);
			EnsureSuccess(result);
		}finally{
			((IDisposable)reader).Dispose();
		}
	}
	[Scope(ElementKind.Method)]
	public static void Archive(System.IO.Stream stream,ServiceHost host,DataSource2 dataSource,ContentSource2 output)
	{
		RemoteStreamReader reader=new RemoteStreamReader(stream,host);
		try{
			Failure2 result=encoderBinder.Render(reader,dataSource,output);
			EnsureSuccess(result);
		}finally{
			((IDisposable)reader).Dispose();
		}
	}
	[Scope(ElementKind.Method)]
	public static void Archive(string path,ServiceHost host,DataSource2 dataSource,ContentSource2 output)
	{
		RemoteStreamReader reader=new RemoteStreamReader(path,host);
		try{
			Failure2 result=encoderBinder.Render(reader,dataSource,output);
			EnsureSuccess(result);
		}finally{
			((IDisposable)reader).Dispose();
		}
	}
	[Scope(ElementKind.Method)]
	public static void Archive(Url url,ServiceHost host,DataSource2 dataSource,ContentSource2 output)
	{
		RemoteStreamReader reader=new RemoteStreamReader(url,host);
		try{
			Failure2 result=encoderBinder.Render(reader,dataSource,output);
			EnsureSuccess(result);
		}finally{
			((IDisposable)reader).Dispose();
		}
	}
	/// <summary>
	/// Signer3 Archive forms; the signer reaches encoderBinder without a cast.
	/// </summary>
	[Scope(ElementKind.Method)]
	public static void Archive(System.IO.Stream stream,Signer3 signer,string outputPath)
	{
		RemoteStreamReader reader=new RemoteStreamReader(stream);
		try{
			Failure2 result=encoderBinder.Render(reader,signer,outputPath);
			EnsureSuccess(result);
		}finally{
			((IDisposable)reader).Dispose();
		}
	}
	[Scope(ElementKind.Method)]
	public static void Archive(string path,Signer3 signer,string outputPath)
	{
		RemoteStreamReader reader=new RemoteStreamReader(path);
		try{
			Failure2 result=encoderBinder.Render(reader,signer,outputPath);
			EnsureSuccess(result);
		}finally{
			((IDisposable)reader).Dispose();
		}
	}
	[Scope(ElementKind.Method)]
	public static void Archive(Url url,Signer3 signer,string outputPath)
	{
		RemoteStreamReader reader=new RemoteStreamReader(url);
		try{
			Failure2 result=encoderBinder.Render(reader,signer,outputPath);
			EnsureSuccess(result);
		}finally{
			((IDisposable)reader).Dispose();
		}
	}
	[Scope(ElementKind.Method)]
	public static void Archive(System.IO.Stream stream,ServiceHost host,Signer3 signer,string outputPath)
	{
		RemoteStreamReader reader=new RemoteStreamReader(stream,host);
		try{
			Failure2 result=encoderBinder.Render(reader,signer,outputPath);
			EnsureSuccess(result);
		}finally{
			((IDisposable)reader).Dispose();
		}
	}
	[Scope(ElementKind.Method)]
	public static void Archive(string path,ServiceHost host,Signer3 signer,string outputPath)
	{
		RemoteStreamReader reader=new RemoteStreamReader(path,host);
		try{
			Failure2 result=encoderBinder.Render(reader,signer,outputPath);
			EnsureSuccess(result);
		}finally{
			((IDisposable)reader).Dispose();
		}
	}
	[Scope(ElementKind.Method)]
	public static void Archive(Url url,ServiceHost host,Signer3 signer,string outputPath)
	{
		RemoteStreamReader reader=new RemoteStreamReader(url,host);
		try{
			Failure2 result=encoderBinder.Render(reader,signer,outputPath);
			EnsureSuccess(result);
		}finally{
			((IDisposable)reader).Dispose();
		}
	}
	/// <summary>
	/// Signed archive to a ContentSource2 from a stream.
	/// </summary>
	[Scope(ElementKind.Method)]
	public static void Archive(System.IO.Stream stream,Signer3 signer,ContentSource2 output)
	{
		RemoteStreamReader reader=new RemoteStreamReader(stream);
		try{
			Failure2 result=encoderBinder.Render(reader,signer,output);
			EnsureSuccess(result);
		}finally{
			((IDisposable)reader).Dispose();
		}
	}
	[Scope(ElementKind.Method)]
	public static void Archive(string path,Signer3 signer,ContentSource2 output)
	{
		RemoteStreamReader reader=new RemoteStreamReader(path);
		try{
			Failure2 result=encoderBinder.Render(reader,signer,output);
			EnsureSuccess(result);
		}finally{
			((IDisposable)reader).Dispose();
		}
	}
	[Scope(ElementKind.Method)]
	public static void Archive(Url url,Signer3 signer,ContentSource2 output)
	{
		RemoteStreamReader reader=new RemoteStreamReader(url);
		try{
			Failure2 result=encoderBinder.Render(reader,signer,output);
			EnsureSuccess(result);
		}finally{
			((IDisposable)reader).Dispose();
		}
	}
	[Scope(ElementKind.Method)]
	public static void Archive(System.IO.Stream stream,ServiceHost host,Signer3 signer,ContentSource2 output)
	{
		RemoteStreamReader reader=new RemoteStreamReader(stream,host);
		try{
			Failure2 result=encoderBinder.Render(reader,signer,output);
			EnsureSuccess(result);
		}finally{
			((IDisposable)reader).Dispose();
		}
	}
	[Scope(ElementKind.Method)]
	public static void Archive(string path,ServiceHost host,Signer3 signer,ContentSource2 output)
	{
		RemoteStreamReader reader=new RemoteStreamReader(path,host);
		try{
			Failure2 result=encoderBinder.Render(reader,signer,output);
			EnsureSuccess(result);
		}finally{
			((IDisposable)reader).Dispose();
		}
	}
	[Scope(ElementKind.Method)]
	public static void Archive(Url url,ServiceHost host,Signer3 signer,ContentSource2 output)
	{
		RemoteStreamReader reader=new RemoteStreamReader(url,host);
		try{
			Failure2 result=encoderBinder.Render(reader,signer,output);
			EnsureSuccess(result);
		}finally{
			((IDisposable)reader).Dispose();
		}
	}
	/// <summary>
	/// Codec Archive forms, six sources for each target type.
	/// </summary>
	[Scope(ElementKind.Method)]
	public static void Archive(System.IO.Stream stream,Codec codec,string outputPath)
	{
		RemoteStreamReader reader=new RemoteStreamReader(stream);
		try{
			Failure2 result=encoderBinder.Render(reader,codec,outputPath);
			EnsureSuccess(result);
		}finally{
			((IDisposable)reader).Dispose();
		}
	}
	[Scope(ElementKind.Method)]
	public static void Archive(string path,Codec codec,string outputPath)
	{
		RemoteStreamReader reader=new RemoteStreamReader(path);
		try{
			Failure2 result=encoderBinder.Render(reader,codec,outputPath);
			EnsureSuccess(result);
		}finally{
			((IDisposable)reader).Dispose();
		}
	}
	[Scope(ElementKind.Method)]
	public static void Archive(Url url,Codec codec,string outputPath)
	{
		RemoteStreamReader reader=new RemoteStreamReader(url);
		try{
			Failure2 result=encoderBinder.Render(reader,codec,outputPath);
			EnsureSuccess(result);
		}finally{
			((IDisposable)reader).Dispose();
		}
	}
	[Scope(ElementKind.Method)]
	public static void Archive(System.IO.Stream stream,ServiceHost host,Codec codec,string outputPath)
	{
		RemoteStreamReader reader=new RemoteStreamReader(stream,host);
		try{
			Failure2 result=encoderBinder.Render(reader,codec,outputPath);
			EnsureSuccess(result);
		}finally{
			((IDisposable)reader).Dispose();
		}
	}
	[Scope(ElementKind.Method)]
	public static void Archive(string path,ServiceHost host,Codec codec,string outputPath)
	{
		RemoteStreamReader reader=new RemoteStreamReader(path,host);
		try{
			Failure2 result=encoderBinder.Render(reader,codec,outputPath);
			EnsureSuccess(result);
		}finally{
			((IDisposable)reader).Dispose();
		}
	}
	[Scope(ElementKind.Method)]
	public static void Archive(Url url,ServiceHost host,Codec codec,string outputPath)
	{
		RemoteStreamReader reader=new RemoteStreamReader(url,host);
		try{
			Failure2 result=encoderBinder.Render(reader,codec,outputPath);
			EnsureSuccess(result);
		}finally{
			((IDisposable)reader).Dispose();
		}
	}
	/// <summary>
	/// Codec output to a ContentSource2; one reader per call.
	/// </summary>
	[Scope(ElementKind.Method)]
	public static void Archive(System.IO.Stream stream,Codec codec,ContentSource2 output)
	{
		RemoteStreamReader reader=new RemoteStreamReader(stream);
		try{
			Failure2 result=encoderBinder.Render(reader,codec,output);
			EnsureSuccess(result);
		}finally{
			((IDisposable)reader).Dispose();
		}
	}
	[Scope(ElementKind.Method)]
	public static void Archive(string path,Codec codec,ContentSource2 output)
	{
		RemoteStreamReader reader=new RemoteStreamReader(path);
		try{
			Failure2 result=encoderBinder.Render(reader,codec,output);
			EnsureSuccess(result);
		}finally{
			((IDisposable)reader).Dispose();
		}
	}
	[Scope(ElementKind.Method)]
	public static void Archive(Url url,Codec codec,ContentSource2 output)
	{
		RemoteStreamReader reader=new RemoteStreamReader(url);
		try{
			Failure2 result=encoderBinder.Render(reader,codec,output);
			EnsureSuccess(result);
		}finally{
			((IDisposable)reader).Dispose();
		}
	}
	[Scope(ElementKind.Method)]
	public static void Archive(System.IO.Stream stream,ServiceHost host,Codec codec,ContentSource2 output)
	{
		RemoteStreamReader reader=new RemoteStreamReader(stream,host);
		try{
			Failure2 result=encoderBinder.Render(reader,codec,output);
			EnsureSuccess(result);
		}finally{
			((IDisposable)reader).Dispose();
		}
	}
	[Scope(ElementKind.Method)]
	public static void Archive(string path,ServiceHost host,Codec codec,ContentSource2 output)
	{
		RemoteStreamReader reader=new RemoteStreamReader(path,host);
		try{
			Failure2 result=encoderBinder.Render(reader,codec,output);
			EnsureSuccess(result);
		}finally{
			((IDisposable)reader).Dispose();
		}
	}
	[Scope(ElementKind.Method)]
	public static void Archive(Url url,ServiceHost host,Codec codec,ContentSource2 output)
	{
		RemoteStreamReader reader=new RemoteStreamReader(url,host);
		try{
			Failure2 result=encoderBinder.Render(reader,codec,output);
			EnsureSuccess(result);
		}finally{
			((IDisposable)reader).Dispose();
		}
	}
	/// <summary>
	/// Compressor2 Archive forms, the last option group for Archive.
	/// </summary>
	[Scope(ElementKind.Method)]
	public static void Archive(System.IO.Stream stream,Compressor2 compressor,string outputPath)
	{
		RemoteStreamReader reader=new RemoteStreamReader(stream);
		try{
			Failure2 result=encoderBinder.Render(reader,compressor,outputPath);
			EnsureSuccess(result);
		}finally{
			((IDisposable)reader).Dispose();
		}
	}
	[Scope(ElementKind.Method)]
	public static void Archive(string path,Compressor2 compressor,string outputPath)
	{
		RemoteStreamReader reader=new RemoteStreamReader(path);
		try{
			Failure2 result=encoderBinder.Render(reader,compressor,outputPath);
			EnsureSuccess(result);
		}finally{
			((IDisposable)reader).Dispose();
		}
	}
	[Scope(ElementKind.Method)]
	public static void Archive(Url url,Compressor2 compressor,string outputPath)
	{
		RemoteStreamReader reader=new RemoteStreamReader(url);
		try{
			Failure2 result=encoderBinder.Render(reader,compressor,outputPath);
			EnsureSuccess(result);
		}finally{
			((IDisposable)reader).Dispose();
		}
	}
	[Scope(ElementKind.Method)]
	public static void Archive(System.IO.Stream stream,ServiceHost host,Compressor2 compressor,string outputPath)
	{
		RemoteStreamReader reader=new RemoteStreamReader(stream,host);
		try{
			Failure2 result=encoderBinder.Render(reader,compressor,outputPath);
			EnsureSuccess(result);
		}finally{
			((IDisposable)reader).Dispose();
		}
	}
	[Scope(ElementKind.Method)]
	public static void Archive(string path,ServiceHost host,Compressor2 compressor,string outputPath)
	{
		RemoteStreamReader reader=new RemoteStreamReader(path,host);
		try{
			Failure2 result=encoderBinder.Render(reader,compressor,outputPath);
			EnsureSuccess(result);
		}finally{
			((IDisposable)reader).Dispose();
		}
	}
	[Scope(ElementKind.Method)]
	public static void Archive(Url url,ServiceHost host,Compressor2 compressor,string outputPath)
	{
		RemoteStreamReader reader=new RemoteStreamReader(url,host);
		try{
			Failure2 result=encoderBinder.Render(reader,compressor,outputPath);
			EnsureSuccess(result);
		}finally{
			((IDisposable)reader).Dispose();
		}
	}
	[Scope(ElementKind.Method)]
	public static void Archive(System.IO.Stream stream,Compressor2 compressor,ContentSource2 output)
	{
		RemoteStreamReader reader=new RemoteStreamReader(stream);
		try{
			Failure2 result=encoderBinder.Render(reader,compressor,output);
			EnsureSuccess(result);
		}finally{
			((IDisposable)reader).Dispose();
		}
	}
	[Scope(ElementKind.Method)]
	public static void Archive(string path,Compressor2 compressor,ContentSource2 output)
	{
		RemoteStreamReader reader=new RemoteStreamReader(path);
		try{
			Failure2 result=encoderBinder.Render(reader,compressor,output);
			EnsureSuccess(result);
		}finally{
			((IDisposable)reader).Dispose();
		}
	}
	[Scope(ElementKind.Method)]
	public static void Archive(Url url,Compressor2 compressor,ContentSource2 output)
	{
		RemoteStreamReader reader=new RemoteStreamReader(url);
		try{
			Failure2 result=encoderBinder.Render(reader,compressor,output);
			EnsureSuccess(result);
		}finally{
			((IDisposable)reader).Dispose();
		}
	}
	[Scope(ElementKind.Method)]
	public static void Archive(System.IO.Stream stream,ServiceHost host,Compressor2 compressor,ContentSource2 output)
	{
		RemoteStreamReader reader=new RemoteStreamReader(stream,host);
		try{
			Failure2 result=encoderBinder.Render(reader,compressor,output);
			EnsureSuccess(result);
		}finally{
			((IDisposable)reader).Dispose();
		}
	}
	[Scope(ElementKind.Method)]
	public static void Archive(string path,ServiceHost host,Compressor2 compressor,ContentSource2 output)
	{
		RemoteStreamReader reader=new RemoteStreamReader(path,host);
		try{
			Failure2 result=encoderBinder.Render(reader,compressor,output);
			EnsureSuccess(result);
		}finally{
			((IDisposable)reader).Dispose();
		}
	}
	/// <summary>
	/// Url with host, compressed to a ContentSource2; the reader is released in finally like every
	/// other Archive overload.
	/// </summary>
	[Scope(ElementKind.Method)]
	public static void Archive(Url url,ServiceHost host,Compressor2 compressor,ContentSource2 output)
	{
		RemoteStreamReader reader=new RemoteStreamReader(url,host);
		try{
			Failure2 result=encoderBinder.Render(reader,compressor,output);
			EnsureSuccess(result);
		}finally{
			((IDisposable)reader).Dispose();
		}
	}
	/// <summary>
	/// Signer3 SendMessage family. The signer is cast to HostWrapper before it reaches
	/// renderer.Render, which fixes at compile time which Render overload runs. When the cast is a
	/// reference conversion it is checked at run time, so a signer that is not a HostWrapper would
	/// throw InvalidCastException before Render is called.
	/// </summary>
	[Scope(ElementKind.Method)]
	public static void SendMessage(Document8 document,Signer3 signer,string outputPath)
	{
		// A Document8 is passed bare for the path target, as in the other document-first
		// SendMessage forms.
		EnsureSuccess(renderer.Render(document,(HostWrapper)signer,outputPath));
	}
	[Scope(ElementKind.Method)]
	public static void SendMessage(Url url,Signer3 signer,string outputPath)
	{
		// For sources that are not documents the ContentHandle is built first, so the handle
		// already exists when the cast is evaluated.
		ContentHandle handle=new ContentHandle(url);
		EnsureSuccess(renderer.Render(handle,(HostWrapper)signer,outputPath));
	}
	[Scope(ElementKind.Method)]
	public static void SendMessage(Url url,ServiceHost host,Signer3 signer,string outputPath)
	{
		ContentHandle handle=new ContentHandle(url,host);
		EnsureSuccess(renderer.Render(handle,(HostWrapper)signer,outputPath));
	}
	[Scope(ElementKind.Method)]
	public static void SendMessage(string path,Signer3 signer,string outputPath)
	{
		ContentHandle handle=new ContentHandle(path);
		EnsureSuccess(renderer.Render(handle,(HostWrapper)signer,outputPath));
	}
	[Scope(ElementKind.Method)]
	public static void SendMessage(string path,ServiceHost host,Signer3 signer,string outputPath)
	{
		ContentHandle handle=new ContentHandle(path,host);
		EnsureSuccess(renderer.Render(handle,(HostWrapper)signer,outputPath));
	}
	[Scope(ElementKind.Method)]
	public static void SendMessage(string path,string password,Signer3 signer,string outputPath)
	{
		ContentHandle handle=new ContentHandle(path,password);
		EnsureSuccess(renderer.Render(handle,(HostWrapper)signer,outputPath));
	}
	[Scope(ElementKind.Method)]
	public static void SendMessage(string path,string password,ServiceHost host,Signer3 signer,string outputPath)
	{
		ContentHandle handle=new ContentHandle(path,password,host);
		EnsureSuccess(renderer.Render(handle,(HostWrapper)signer,outputPath));
	}
	/// <summary>
	/// ContentSource2 target: even a supplied Document8 is wrapped, like the other SendMessage
	/// overloads with a ContentSource2 target.
	/// </summary>
	[Scope(ElementKind.Method)]
	public static void SendMessage(Document8 document,Signer3 signer,ContentSource2 output)
	{
		ContentHandle handle=new ContentHandle(document);
		EnsureSuccess(renderer.Render(handle,(HostWrapper)signer,output));
	}
	[Scope(ElementKind.Method)]
	public static void SendMessage(Url url,Signer3 signer,ContentSource2 output)
	{
		ContentHandle handle=new ContentHandle(url);
		EnsureSuccess(renderer.Render(handle,(HostWrapper)signer,output));
	}
	[Scope(ElementKind.Method)]
	public static void SendMessage(Url url,ServiceHost host,Signer3 signer,ContentSource2 output)
	{
		ContentHandle handle=new ContentHandle(url,host);
		EnsureSuccess(renderer.Render(handle,(HostWrapper)signer,output));
	}
	[Scope(ElementKind.Method)]
	public static void SendMessage(string path,Signer3 signer,ContentSource2 output)
	{
		ContentHandle handle=new ContentHandle(path);
		EnsureSuccess(renderer.Render(handle,(HostWrapper)signer,output));
	}
	[Scope(ElementKind.Method)]
	public static void SendMessage(string path,ServiceHost host,Signer3 signer,ContentSource2 output)
	{
		ContentHandle handle=new ContentHandle(path,host);
		EnsureSuccess(renderer.Render(handle,(HostWrapper)signer,output));
	}
	[Scope(ElementKind.Method)]
	public static void SendMessage(string path,string password,Signer3 signer,ContentSource2 output)
	{
		ContentHandle handle=new ContentHandle(path,password);
		EnsureSuccess(renderer.Render(handle,(HostWrapper)signer,output));
	}
	[Scope(ElementKind.Method)]
	public static void SendMessage(string path,string password,ServiceHost host,Signer3 signer,ContentSource2 output)
	{
		ContentHandle handle=new ContentHandle(path,password,host);
		// Full form: the handle carries path, password and host, and the cast signer goes to a
		// ContentSource2.
		EnsureSuccess(renderer.Render(handle,(HostWrapper)signer,output));
	}
	/// <summary>
	/// Failure check shared by every call whose result is a Failure2. It calls CheckFatal on the
	/// result and throws the exception from GetCause when that returns false; when it returns true
	/// the method returns normally. For example, if a Render result's CheckFatal yields false,
	/// SendMessage throws GetCause's exception, and in the reader and Document8 overloads the
	/// finally block runs before it leaves.
	/// </summary>
	private static void EnsureSuccess(Failure2 result)
	{
		// The negation decides everything: only a false CheckFatal leads to a throw.
		if(!result.CheckFatal()){
			// Throws the exception object from the result as is, so its stack trace starts at this
			// throw statement. If GetCause returned null, the throw statement would raise
			// NullReferenceException instead.
			throw result.GetCause();
		}
	}
}
