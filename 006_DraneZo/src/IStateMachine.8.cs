/*
 * Broad contract that combines parse-state control with encoding, frame, buffer, style and
 * tokenizer settings. Transaction-like steps come as Begin, Commit and Rollback, and other
 * lifecycle pairs include Open and Close, Suspend and Resume, and Reset and Restart. Encoding is
 * offered in two forms, as EncodingInfo and as System.Text.Encoding; each getter takes a detect
 * flag and each setter takes a confident flag.
 */
using System.Collections.Generic;
using System.Text;

internal interface IStateMachine
{
	ParseState GetParseState();

	bool Matches(QueryFilter filter);

	/// <summary>
	/// SetPosition and SetExtent pair a float with a relative flag, while a separate SetPosition
	/// overload takes a plain int.
	/// </summary>
	void SetPosition(float value, bool relative);

	void SetExtent(float value, bool relative);

	void Begin();

	void Commit();

	void Rollback();

	void Flush();

	void Close();

	void Open();

	void Suspend();

	void Resume();

	void Skip();

	void Advance();

	void Finish();

	void SetIndent(int value);

	void SetDepth(int value);

	void SetStrict(bool value);

	ITextStyleSetter GetRenderer();

	EncodingInfo GetEncoding(bool detect);

	void SetEncoding(EncodingInfo encoding, bool confident);

	System.Text.Encoding GetTextEncoding(bool detect);

	void SetTextEncoding(System.Text.Encoding encoding, bool confident);

	EncodingInfo GetCharset();

	void SetCharset(EncodingInfo encoding);

	EncodingInfo GetDefaultEncoding();

	void SetDefaultEncoding(EncodingInfo encoding);

	bool IsStrict();

	/// <summary>
	/// Frames can be read or set one at a time, looked up by int key through GetFrames, or reached
	/// on the stack from GetStack.
	/// </summary>
	FrameState GetFrame();

	void SetFrame(FrameState frame);

	void SetWidth(int value);

	void SetHeight(int value);

	void Reset();

	void Clear();

	IDictionary<int, FrameState> GetFrames();

	Stack<FrameState> GetStack();

	void Push(int value);

	int GetDepth();

	void Seek(int position);

	bool IsComplete();

	void SetComplete(bool value);

	ITextStyle GetCursor();

	void SetCursor(ITextStyle cursor);

	void AttachFrame(Frame frame);

	int GetIndex();

	void SetIndex(int value);

	StyleSpec GetStyle();

	void SetStyle(StyleSpec style);

	IGraphicsState2 GetValidator();

	void SetValidator(IGraphicsState2 validator);

	IImageBuffer GetListener();

	void SetListener(IImageBuffer listener);

	void SetLimit(int value);

	/// <summary>
	/// Write takes a byte array, an int count and a final flag.
	/// </summary>
	void Write(byte[] data, int count, bool final);

	void SetBuffered(bool value);

	IGraphicState GetTokens();

	void SetPosition(int value);

	void SetTrimmed(bool value);

	void SetConstraint(Constraint constraint);

	Nesting GetNesting();

	void SetNesting(Nesting nesting);

	Tokenizer GetTokenizer();

	IDrawingContext GetSelector();

	/// <summary>
	/// GetBuffer and SetBuffer exchange the raw byte array; SetCapacity and SetLimit set separate
	/// int sizes.
	/// </summary>
	byte[] GetBuffer();

	void SetBuffer(byte[] buffer);

	void SetCapacity(int value);

	void SetWrap(bool value);

	bool IsSealed();

	Resolver GetResolver();

	void SetAllowed(bool value);

	void SetVerbose(bool value);

	void SetLevel(int value);

	void Restart();
}
