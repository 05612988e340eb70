/*
 * Turns a character stream into HTML tokens one at a time. NextToken runs a state machine that
 * follows the HTML tokenizing states over characters pulled from a TextScanner, until some state
 * emits a tag, comment, doctype or end-of-file token. Characters seen along the way are gathered
 * in a rented textBuffer; when any are present they are returned first as a characters token, and
 * the emitted token waits in pendingToken for the next call. Parse errors go to the
 * SelectorMatcher passed in, which is also handed to each finished tag. Between calls, callers
 * change content states through SetState and acknowledge self-closing tags through EnableResume.
 */
using System;
using System.Text;

/// <summary>
/// Parse position and half-built tokens live in fields, so one instance reads one input for its
/// whole life and each NextToken call resumes where the previous one stopped.
/// </summary>
internal sealed class HtmlTokenizer
{
	/// <summary>
	/// Every state reads with Flags(), which yields -1 once the input runs out. Clear() is called
	/// wherever the new state has to see the same character again, as in the reconsume steps of the
	/// HTML tokenizer.
	/// </summary>
	private TextScanner scanner;
	/// <summary>
	/// Supplies the two StringBuilders rented per NextToken call and the pooled token objects
	/// created for tags, comments, doctypes and characters.
	/// </summary>
	private readonly ObjectPools pools;
	/// <summary>
	/// Receives every ParseError and is passed to Finish on each tag; when it is null, errors are
	/// dropped without any report.
	/// </summary>
	private SelectorMatcher matcher;
	/// <summary>
	/// Survives between NextToken calls, so a call that returned mid-document continues in the same
	/// state.
	/// </summary>
	private TokenizerState state;
	/// <summary>
	/// Set only where '&amp;' is read in Data, Rcdata and the three attribute value states.
	/// CharacterReferenceEndState uses it both to go back and to decide whether decoded text goes
	/// into an attribute value or into textBuffer.
	/// </summary>
	private TokenizerState returnState;
	/// <summary>
	/// Text collected during one NextToken call; if it is non-empty when the loop stops, it becomes
	/// a characters token.
	/// </summary>
	private StringBuilder textBuffer;
	/// <summary>
	/// Scratch buffer shared by the end tag name checks, the double-escape word checks and
	/// character references. Each of those flows clears it before use, so its contents never carry
	/// from one flow into another.
	/// </summary>
	private StringBuilder tempBuffer;
	/// <summary>
	/// False from the moment a self-closing start tag is emitted until EnableResume is called.
	/// </summary>
	private bool selfClosingAcknowledged = true;
	/// <summary>
	/// Set by EmitToken to stop the loop. It stays true while a token waits behind a characters
	/// token, and it is cleared only when pendingToken is returned.
	/// </summary>
	private bool tokenReady = false;
	/// <summary>
	/// Only one token can wait here, so a second emit before NextToken returns would replace it;
	/// every emitting branch leaves the loop right away.
	/// </summary>
	private HtmlToken pendingToken;
	/// <summary>
	/// Start and end tags are both built in this field and handed on through EmitCurrentTag.
	/// </summary>
	private HtmlToken.EndTagToken2 currentTag;
	private HtmlToken.CommentToken currentComment;
	private HtmlToken.DoctypeToken currentDoctype;
	/// <summary>
	/// Name of the most recently emitted start tag, compared by IsAppropriateEndTag; it is null
	/// until the first start tag is emitted.
	/// </summary>
	private string lastStartTagName;
	/// <summary>
	/// The token handed out by the previous call. It is released at the start of the next call, so
	/// a caller must be done with a returned token before asking for another.
	/// </summary>
	private HtmlToken lastToken;
	/// <summary>
	/// Numeric character reference value being accumulated; NumericCharacterReferenceState resets
	/// it to 0.
	/// </summary>
	private int charRefCode;

	/// <summary>
	/// Starts in Data state. The matcher may be null, in which case no errors are reported.
	/// </summary>
	public HtmlTokenizer(ITextSource reader, ObjectPools tokenizer, SelectorMatcher treeBuilder)
	{
		this.scanner = new TextScanner(reader);
		this.state = TokenizerState.Data;
		this.pools = tokenizer;
		this.matcher = treeBuilder;
	}
	/// <summary>
	/// Runs states until a token is emitted, then returns gathered text first if there is any. For
	/// "ab&lt;p&gt;", the first call puts 'a' and 'b' into textBuffer, passes through TagOpen and
	/// TagName, emits the start tag at '&gt;' and returns a characters token "ab". The second call
	/// finds tokenReady still true, skips the loop and, with no text gathered, returns the p start
	/// tag.
	/// </summary>
	public HtmlToken NextToken()
	{
		// A self-closing start tag handed out earlier was not acknowledged through EnableResume.
		// The check is skipped while a token is still pending, because then no new input is read
		// in this call.
		if (!selfClosingAcknowledged && !tokenReady)
		{
			ReportError(StringDecoder2.GetString(1580321273));
			selfClosingAcknowledged = true;
		}
		// Both builders belong to this call only and are returned on every exit path, so nothing
		// may keep a reference to them after NextToken returns.
		this.tempBuffer = pools.GetStringBuilderPool().Rent();
		this.textBuffer = pools.GetStringBuilderPool().Rent();
		// Releasing here rather than at return keeps the token valid for the caller until it asks
		// for the next one.
		if (lastToken != null)
		{
			HtmlToken.Release(lastToken);
			lastToken = null;
		}
		// Each pass handles one state and usually one character; passes such as the character
		// reference end state only move data and read nothing.
		while (tokenReady == false)
		{
			int cx;
			switch (state)
			{
				case TokenizerState.Data:
					cx = this.scanner.Flags();
					switch (cx)
					{
						case '&':
							this.returnState = TokenizerState.Data;
							this.state = TokenizerState.CharacterReferenceState;
							break;
						case '<':
							this.state = TokenizerState.TagOpen;
							break;
						// In Data the NUL itself is passed on after the error, while the Rcdata,
						// Rawtext, ScriptData and PlainText states substitute 0xFFFD.
						case '\0':
							ReportStateError(state);
							EmitCodePoint(cx);
							break;
						case -1:
							EmitToken(HtmlToken.EndOfFile);
							break;
						default:
							EmitCodePoint(cx);
							break;
					}
					break;
				// Nothing in this loop moves from Data into Rcdata, Rawtext, ScriptData or
				// PlainText; those families are entered only through SetState. Rcdata is the one
				// among them that decodes character references.
				case TokenizerState.Rcdata:
					cx = scanner.Flags();
					switch (cx)
					{
						case '&':
							returnState = TokenizerState.Rcdata;
							state = TokenizerState.CharacterReferenceState;
							break;
						case '<':
							state = TokenizerState.RcdataLessthanSign;
							break;
						case '\0':
							ReportStateError(state);
							EmitCodePoint(0xFFFD);
							break;
						case -1:
							EmitToken(HtmlToken.EndOfFile);
							break;
						default:
							EmitCodePoint(cx);
							break;
					}
					break;
				// Like Rcdata except that '&' is ordinary text.
				case TokenizerState.Rawtext:
					cx = scanner.Flags();
					switch (cx)
					{
						case '<':
							state = TokenizerState.RawtextLessthanSign;
							break;
						case '\0':
							ReportStateError(state);
							EmitCodePoint(0xFFFD);
							break;
						case -1:
							EmitToken(HtmlToken.EndOfFile);
							break;
						default:
							EmitCodePoint(cx);
							break;
					}
					break;
				case TokenizerState.ScriptData:
					cx = scanner.Flags();
					switch (cx)
					{
						case '<':
							state = TokenizerState.ScriptDataLessthanSign;
							break;
						case '\0':
							ReportStateError(state);
							EmitCodePoint(0xFFFD);
							break;
						case -1:
							EmitToken(HtmlToken.EndOfFile);
							break;
						default:
							EmitCodePoint(cx);
							break;
					}
					break;
				// No markup is recognized here: every character up to end of input is text.
				case TokenizerState.PlainText:
					cx = scanner.Flags();
					switch (cx)
					{
						case '\0':
							ReportStateError(state);
							EmitCodePoint(0xFFFD);
							break;
						case -1:
							EmitToken(HtmlToken.EndOfFile);
							break;
						default:
							EmitCodePoint(cx);
							break;
					}
					break;
				case TokenizerState.TagOpen:
					cx = scanner.Flags();
					switch (cx)
					{
						case '!':
							state = TokenizerState.MarkupDeclarationOpen;
							break;
						case '/':
							state = TokenizerState.EndTagOpen;
							break;
						// "<?" starts a bogus comment that runs to the next '>'.
						case '?':
							CreateComment();
							state = TokenizerState.BogusComment;
							break;
						// The '<' goes into textBuffer and end of file becomes pending, so the
						// text is returned first and the end-of-file token on the next call.
						case -1:
							ReportStateError(state);
							EmitCharacter('<');
							EmitToken(HtmlToken.EndOfFile);
							break;
						default:
							// A letter starts a tag name. Anything else, as in "a<1", makes the
							// '<' plain text, and the '1' is read again in Data.
							if (CharClass.IsAsciiLetter(cx))
							{
								CreateTagToken(true);
								currentTag.AppendName((char)cx);
								state = TokenizerState.TagName;
							}
							else
							{
								ReportStateError(state);
								EmitCharacter('<');
								state = TokenizerState.Data;
								scanner.Clear();
							}

							break;
					}
					break;
				case TokenizerState.EndTagOpen:
					cx = this.scanner.Flags();
					switch (cx)
					{
						// An empty end tag "</>" produces no token and no text.
						case '>':
							ReportStateError(state);
							state = TokenizerState.Data;
							break;
						case -1:
							ReportStateError(state);
							// The decoded text is written to textBuffer and the -1 is read again
							// in Data, which then emits end of file.
							EmitText(StringDecoder2.GetString(1580694180));
							state = TokenizerState.Data;
							scanner.Clear();
							break;
						default:
							if (CharClass.IsAsciiLetter(cx))
							{
								CreateTagToken(false);
								currentTag.AppendName((char)cx);
								state = TokenizerState.TagName;
							}
							else
							{
								ReportStateError(state);
								CreateComment();
								state = TokenizerState.BogusComment;
							}

							break;
					}
					break;
				// Name characters are appended as read; whitespace, '/' and '>' end the name.
				case TokenizerState.TagName:
					cx = scanner.Flags();
					switch (cx)
					{
						case '\t':
						case '\n':
						case 12:
						case '\r':
						case ' ':
							state = TokenizerState.BeforeAttributeName;
							break;
						case '/':
							state = TokenizerState.SelfClosingStartTag;
							break;
						case '>':
							EmitCurrentTag();
							state = TokenizerState.Data;
							break;
						case -1:
							ReportStateError(state);
							state = TokenizerState.Data;
							break;
						case '\0':
							ReportStateError(state);
							// NUL becomes the replacement character, the same value written as
							// 0xFFFD elsewhere.
							currentTag.AppendName('�');
							break;
						default:
							currentTag.AppendName((char)cx);
							break;
					}
					break;
				// Only a '/' can start an end tag here; tempBuffer is cleared to collect the
				// candidate name.
				case TokenizerState.RcdataLessthanSign:
					cx = scanner.Flags();
					if (cx == '/')
					{
						this.tempBuffer.Length = 0;
						this.state = TokenizerState.RCDATAEndTagOpen;
					}
					else
					{
						EmitCharacter('<');
						this.state = TokenizerState.Rcdata;
						this.scanner.Clear();
					}
					break;
				// Letters go both into a new end tag and into tempBuffer, so that on a mismatch
				// the characters can be written out as text.
				case TokenizerState.RCDATAEndTagOpen:
					cx = this.scanner.Flags();
					if (CharClass.IsAsciiLetter(cx))
					{
						CreateTagToken(false);
						currentTag.AppendName((char)cx);
						this.tempBuffer.Append((char)cx);
						state = TokenizerState.RCDATAEndTagName;
					}
					else
					{
						EmitText(StringDecoder2.GetString(1580694180));
						state = TokenizerState.Rcdata;
						scanner.Clear();
					}
					break;
				// A delimiter ends the tag only if IsAppropriateEndTag matches; otherwise goto
				// default treats it as a non-letter and falls back to text. After a title start
				// tag, "</title>" is emitted as a tag, while "</b>" comes out as text and Rcdata
				// continues.
				case TokenizerState.RCDATAEndTagName:
					cx = scanner.Flags();
					switch (cx)
					{
						case '\t':
						case '\n':
						case 12:
						case '\r':
						case ' ':
							if (IsAppropriateEndTag())
							{
								state = TokenizerState.BeforeAttributeName;
								break;
							}

							goto default;
						case '/':
							if (IsAppropriateEndTag())
							{
								state = TokenizerState.SelfClosingStartTag;
								break;
							}

							goto default;
						case '>':
							if (IsAppropriateEndTag())
							{
								EmitCurrentTag();
								state = TokenizerState.Data;
								break;
							}

							goto default;
						default:
						{
							if (CharClass.IsAsciiLetter(cx))
							{
								currentTag.AppendName((char)cx);
								tempBuffer.Append((char)cx);
							}
							else
							{
								// The decoded prefix plus the letters gathered so far are written
								// out as text, and the delimiter is read again in Rcdata. The end
								// tag in currentTag is not emitted.
								EmitText(StringDecoder2.GetString(1580694180) + tempBuffer + "");
								scanner.Clear();
								state = TokenizerState.Rcdata;
							}


							break;
						}
					}
					break;
				// Same end tag matching as the Rcdata states, but a mismatch returns to Rawtext.
				case TokenizerState.RawtextLessthanSign:
					cx = scanner.Flags();
					if (cx == '/')
					{
						tempBuffer.Length = 0;
						state = TokenizerState.RawtextEndTagOpen;
					}
					else
					{
						state = TokenizerState.Rawtext;
						EmitCharacter('<');
						scanner.Clear();
					}
					break;
				case TokenizerState.RawtextEndTagOpen:
					cx = scanner.Flags();
					if (CharClass.IsAsciiLetter(cx))
					{
						CreateTagToken(false);
						currentTag.AppendName((char)cx);
						tempBuffer.Append((char)cx);
						state = TokenizerState.RawtextEndTagName;
					}
					else
					{
						EmitText(StringDecoder2.GetString(1580694180));
						state = TokenizerState.Rawtext;
						scanner.Clear();
					}
					break;
				case TokenizerState.RawtextEndTagName:
					cx = scanner.Flags();
					switch (cx)
					{
						case '\t':
						case '\n':
						case 12:
						case '\r':
						case ' ':
							if (IsAppropriateEndTag())
							{
								state = TokenizerState.BeforeAttributeName;
								break;
							}

							goto default;
						case '/':
							if (IsAppropriateEndTag())
							{
								state = TokenizerState.SelfClosingStartTag;
								break;
							}

							goto default;
						case '>':
							if (IsAppropriateEndTag())
							{
								EmitCurrentTag();
								state = TokenizerState.Data;
								break;
							}

							goto default;
						default:
						{
							if (CharClass.IsAsciiLetter(cx))
							{
								currentTag.AppendName((char)cx);
								tempBuffer.Append((char)cx);
							}
							else
							{
								EmitText(StringDecoder2.GetString(1580694180) + tempBuffer + "");
								state = TokenizerState.Rawtext;
								scanner.Clear();
							}


							break;
						}
					}
					break;
				// A '!' writes one decoded text and heads toward the escaped section. Any other
				// character writes the other decoded text and is read again in ScriptData.
				case TokenizerState.ScriptDataLessthanSign:
					cx = scanner.Flags();
					switch (cx)
					{
						case '/':
							tempBuffer.Length = 0;
							state = TokenizerState.ScriptDataEndTagOpen;
							break;
						case '!':
							EmitText(StringDecoder2.GetString(1580321196));
							state = TokenizerState.ScriptDataEscapeStart;
							break;
						default:
							EmitText(StringDecoder2.GetString(1580706448));
							state = TokenizerState.ScriptData;
							scanner.Clear();
							break;
					}
					break;
				// Same end tag matching as the Rcdata states, but a mismatch returns to
				// ScriptData.
				case TokenizerState.ScriptDataEndTagOpen:
					cx = scanner.Flags();
					if (CharClass.IsAsciiLetter(cx))
					{
						CreateTagToken(false);
						currentTag.AppendName((char)cx);
						tempBuffer.Append((char)cx);
						state = TokenizerState.ScriptDataEndTagName;
					}
					else
					{
						EmitText(StringDecoder2.GetString(1580694180));
						state = TokenizerState.ScriptData;
						scanner.Clear();
					}
					break;
				case TokenizerState.ScriptDataEndTagName:
					cx = scanner.Flags();
					switch (cx)
					{
						case '\t':
						case '\n':
						case 12:
						case '\r':
						case ' ':
							if (IsAppropriateEndTag())
							{
								state = TokenizerState.BeforeAttributeName;
								break;
							}

							goto default;
						case '/':
							if (IsAppropriateEndTag())
							{
								state = TokenizerState.SelfClosingStartTag;
								break;
							}

							goto default;
						case '>':
							if (IsAppropriateEndTag())
							{
								EmitCurrentTag();
								state = TokenizerState.Data;
								break;
							}

							goto default;
						default:
						{
							if (CharClass.IsAsciiLetter(cx))
							{
								currentTag.AppendName((char)cx);
								tempBuffer.Append((char)cx);
							}
							else
							{
								EmitText(StringDecoder2.GetString(1580694180) + tempBuffer + "");
								state = TokenizerState.ScriptData;
								scanner.Clear();
							}


							break;
						}
					}
					break;
				// The escape start needs two '-' in a row. Each one is emitted as text, and any
				// other character returns to ScriptData and is read again there.
				case TokenizerState.ScriptDataEscapeStart:
					cx = scanner.Flags();
					if (cx == '-')
					{
						EmitCharacter('-');
						state = TokenizerState.ScriptDataEscapeStartDash;
					}
					else
					{
						state = TokenizerState.ScriptData;
						scanner.Clear();
					}
					break;
				case TokenizerState.ScriptDataEscapeStartDash:
					cx = scanner.Flags();
					if (cx == '-')
					{
						EmitCharacter('-');
						state = TokenizerState.ScriptDataEscapedDashDash;
					}
					else
					{
						state = TokenizerState.ScriptData;
						scanner.Clear();
					}
					break;
				// Inside the escaped section, '-' counts toward a closing "-->", and '<' may open
				// an end tag or a double escape.
				case TokenizerState.ScriptDataEscaped:
					cx = scanner.Flags();
					switch (cx)
					{
						case '-':
							EmitCharacter((char)cx);
							state = TokenizerState.ScriptDataEscapedDash;
							break;
						case '<':
							state = TokenizerState.ScriptDataEscapedLessthanSign;
							break;
						case '\0':
							ReportStateError(state);
							EmitCodePoint(0xFFFD);
							break;
						// End of input only reports the error here; Data then reads the -1 again
						// and produces the end-of-file token.
						case -1:
							ReportStateError(state);
							state = TokenizerState.Data;
							scanner.Clear();
							break;
						default:
							EmitCharacter((char)cx);
							break;
					}
					break;
				case TokenizerState.ScriptDataEscapedDash:
					cx = scanner.Flags();
					switch (cx)
					{
						case '-':
							EmitCharacter((char)cx);
							state = TokenizerState.ScriptDataEscapedDashDash;
							break;
						case '<':
							state = TokenizerState.ScriptDataEscapedLessthanSign;
							break;
						case '\0':
							ReportStateError(state);
							EmitCodePoint(0xFFFD);
							state = TokenizerState.ScriptDataEscaped;
							break;
						case -1:
							ReportStateError(state);
							state = TokenizerState.Data;
							scanner.Clear();
							break;
						default:
							state = TokenizerState.ScriptDataEscaped;
							EmitCharacter((char)cx);
							break;
					}
					break;
				// A '>' after two or more dashes closes the escape and returns to ScriptData;
				// further '-' characters stay in this state.
				case TokenizerState.ScriptDataEscapedDashDash:
					cx = scanner.Flags();
					switch (cx)
					{
						case '-':
							EmitCharacter((char)cx);
							break;
						case '>':
							EmitCharacter((char)cx);
							state = TokenizerState.ScriptData;
							break;
						case '<':
							state = TokenizerState.ScriptDataEscapedLessthanSign;
							break;
						case '\0':
							ReportStateError(state);
							EmitCodePoint(0xFFFD);
							state = TokenizerState.ScriptDataEscaped;
							break;
						case -1:
							ReportStateError(state);
							state = TokenizerState.Data;
							scanner.Clear();
							break;
						default:
							EmitCharacter((char)cx);
							state = TokenizerState.ScriptDataEscaped;
							break;
					}
					break;
				// A letter after '<' may start a double escape. tempBuffer restarts with the
				// lowercased letter, while the letter in its original case is emitted after the
				// decoded text.
				case TokenizerState.ScriptDataEscapedLessthanSign:
					cx = scanner.Flags();
					if (cx == '/')
					{
						tempBuffer.Length = 0;
						state = TokenizerState.ScriptDataEscapedEndTagOpen;
					}
					else if (CharClass.IsAsciiLetter(cx))
					{
						tempBuffer.Length = 0;
						tempBuffer.Append(char.ToLower((char)cx));
						EmitText(StringDecoder2.GetString(1580706448) + (char)cx + "");
						state = TokenizerState.ScriptDataDoubleEscapeStart;
					}
					else
					{
						EmitCharacter('<');
						state = TokenizerState.ScriptDataEscaped;
						scanner.Clear();
					}
					break;
				// End tags inside the escaped section are matched the same way as in the other raw
				// text states, but a mismatch returns to ScriptDataEscaped.
				case TokenizerState.ScriptDataEscapedEndTagOpen:
					cx = this.scanner.Flags();
					if (CharClass.IsAsciiLetter(cx))
					{
						CreateTagToken(false);
						currentTag.AppendName((char)cx);
						tempBuffer.Append((char)cx);
						state = TokenizerState.ScriptDataEscapedEndTagName;
					}
					else
					{
						state = TokenizerState.ScriptDataEscaped;
						EmitText(StringDecoder2.GetString(1580694180));
						scanner.Clear();
					}
					break;
				case TokenizerState.ScriptDataEscapedEndTagName:
					cx = scanner.Flags();
					switch (cx)
					{
						case '\t':
						case '\n':
						case 12:
						case '\r':
						case ' ':
							if (IsAppropriateEndTag())
							{
								state = TokenizerState.BeforeAttributeName;
								break;
							}

							goto default;
						case '/':
							if (IsAppropriateEndTag())
							{
								state = TokenizerState.SelfClosingStartTag;
								break;
							}

							goto default;
						case '>':
							if (IsAppropriateEndTag())
							{
								EmitCurrentTag();
								state = TokenizerState.Data;
								break;
							}

							goto default;
						default:
						{
							if (CharClass.IsAsciiLetter(cx))
							{
								currentTag.AppendName((char)cx);
								tempBuffer.Append((char)cx);
							}
							else
							{
								EmitText(StringDecoder2.GetString(1580694180) + tempBuffer + "");
								scanner.Clear();
								state = TokenizerState.ScriptDataEscaped;
							}


							break;
						}
					}
					break;
				// Letters are lowercased into tempBuffer and emitted as read. At a delimiter the
				// collected word is compared with the decoded keyword: a match enters
				// ScriptDataDoubleEscaped, and anything else stays in ScriptDataEscaped. The
				// delimiter is emitted in both cases.
				case TokenizerState.ScriptDataDoubleEscapeStart:
					cx = scanner.Flags();
					switch (cx)
					{
						case '\t':
						case '\n':
						case 12:
						case '\r':
						case ' ':
						case '/':
						case '>':
							if (tempBuffer.ToString().Equals(StringDecoder2.GetString(1580656938)))
							{
								state = TokenizerState.ScriptDataDoubleEscaped;
							}
							else
							{
								state = TokenizerState.ScriptDataEscaped;
							}

							EmitCharacter((char)cx);
							break;
						default:
							if (CharClass.IsAsciiLetter(cx))
							{
								tempBuffer.Append(char.ToLower((char)cx));
								EmitCharacter((char)cx);
							}
							else
							{
								state = TokenizerState.ScriptDataEscaped;
								scanner.Clear();
							}

							break;
					}
					break;
				// Everything here is text, including '<' and '-', which are emitted while the dash
				// and less-than states watch for the end of the double escape.
				case TokenizerState.ScriptDataDoubleEscaped:
					cx = scanner.Flags();
					switch (cx)
					{
						case '-':
							EmitCharacter((char)cx);
							state = TokenizerState.ScriptDataDoubleEscapedDash;
							break;
						case '<':
							EmitCharacter((char)cx);
							state = TokenizerState.ScriptDataDoubleEscapedLessthanSign;
							break;
						case '\0':
							ReportStateError(state);
							EmitCodePoint(0xFFFD);
							break;
						case -1:
							ReportStateError(state);
							state = TokenizerState.Data;
							scanner.Clear();
							break;
						default:
							EmitCharacter((char)cx);
							break;
					}
					break;
				case TokenizerState.ScriptDataDoubleEscapedDash:
					cx = scanner.Flags();
					switch (cx)
					{
						case '-':
							EmitCharacter((char)cx);
							state = TokenizerState.ScriptDataDoubleEscapedDashDash;
							break;
						case '<':
							EmitCharacter((char)cx);
							state = TokenizerState.ScriptDataDoubleEscapedLessthanSign;
							break;
						case '\0':
							ReportStateError(state);
							EmitCodePoint(0xFFFD);
							state = TokenizerState.ScriptDataDoubleEscaped;
							break;
						case -1:
							ReportStateError(state);
							state = TokenizerState.Data;
							break;
						default:
							EmitCharacter((char)cx);
							state = TokenizerState.ScriptDataDoubleEscaped;
							break;
					}
					break;
				case TokenizerState.ScriptDataDoubleEscapedDashDash:
					cx = scanner.Flags();
					switch (cx)
					{
						case '-':
							EmitCharacter((char)cx);
							break;
						case '<':
							EmitCharacter((char)cx);
							state = TokenizerState.ScriptDataDoubleEscapedLessthanSign;
							break;
						case '>':
							EmitCharacter((char)cx);
							state = TokenizerState.ScriptData;
							break;
						case '\0':
							ReportStateError(state);
							EmitCodePoint(0xFFFD);
							state = TokenizerState.ScriptDataDoubleEscaped;
							break;
						case -1:
							ReportStateError(state);
							state = TokenizerState.Data;
							scanner.Clear();
							break;
						default:
							EmitCharacter((char)cx);
							state = TokenizerState.ScriptDataDoubleEscaped;
							break;
					}
					break;
				// Only "</" can end the double escape. The '/' is emitted and tempBuffer is
				// cleared to collect the following word.
				case TokenizerState.ScriptDataDoubleEscapedLessthanSign:
					cx = scanner.Flags();
					if (cx == '/')
					{
						tempBuffer.Length = 0;
						state = TokenizerState.ScriptDataDoubleEscapeEnd;
						EmitCharacter('/');
					}
					else
					{
						state = TokenizerState.ScriptDataDoubleEscaped;
						scanner.Clear();
					}
					break;
				// Mirror of ScriptDataDoubleEscapeStart: a matching word leaves for
				// ScriptDataEscaped, and any other word stays in the double escape.
				case TokenizerState.ScriptDataDoubleEscapeEnd:
					cx = scanner.Flags();
					switch (cx)
					{
						case '\t':
						case '\n':
						case 12:
						case '\r':
						case ' ':
						case '/':
						case '>':
							if (tempBuffer.ToString().Equals(StringDecoder2.GetString(1580656938)))
							{
								state = TokenizerState.ScriptDataEscaped;
							}
							else
							{
								state = TokenizerState.ScriptDataDoubleEscaped;
							}

							EmitCharacter((char)cx);
							break;
						default:
							if (CharClass.IsAsciiLetter(cx))
							{
								tempBuffer.Append(char.ToLower((char)cx));
								EmitCharacter((char)cx);
							}
							else
							{
								state = TokenizerState.ScriptDataDoubleEscaped;
								scanner.Clear();
							}

							break;
					}
					break;
				// Any character other than whitespace, '/', '>' and end of input starts a new
				// attribute through StartAttribute. The characters '"', ''', '<' and '=' are
				// reported but still used as the first name character.
				case TokenizerState.BeforeAttributeName:
					cx = scanner.Flags();
					switch (cx)
					{
						case '\t':
						case '\n':
						case 12:
						case '\r':
						case ' ':
							break;
						case '/':
							state = TokenizerState.SelfClosingStartTag;
							break;
						case '>':
							EmitCurrentTag();
							state = TokenizerState.Data;
							break;
						case -1:
							ReportStateError(state);
							state = TokenizerState.Data;
							scanner.Clear();
							break;
						case '\0':
							ReportStateError(state);
							currentTag.StartAttribute().Name.Append('�');
							state = TokenizerState.AttributeName;
							break;
						case '"':
						case '\'':
						case '<':
						case '=':
							ReportStateError(state);
							goto default;
						default:
						{
							HtmlToken.EndTagToken2.PooledStack curAttr = currentTag.StartAttribute();
							char c = (char)cx;
							// Attribute names are lowercased with Char.ToLower, which uses the
							// current culture; tag names in TagName are appended without this
							// step.
							if (!Char.IsLower(c))
							{
								c = Char.ToLower(c);
							}

							curAttr.Name.Append(c);
							state = TokenizerState.AttributeName;
							break;
						}
					}
					break;
				// '=' moves to the value. Whitespace goes to AfterAttributeName so that "a = b"
				// still pairs the name with its value.
				case TokenizerState.AttributeName:
					cx = scanner.Flags();
					switch (cx)
					{
						case '\t':
						case '\n':
						case 12:
						case '\r':
						case ' ':
							state = TokenizerState.AfterAttributeName;
							break;
						case '/':
							state = TokenizerState.SelfClosingStartTag;
							break;
						case '=':
							state = TokenizerState.BeforeAttributeValue;
							break;
						case '>':
							EmitCurrentTag();
							state = TokenizerState.Data;
							break;
						case -1:
							ReportStateError(state);
							state = TokenizerState.Data;
							scanner.Clear();
							break;
						case '\0':
							ReportStateError(state);
							// CurrentAttribute is the one opened by the StartAttribute call that
							// led into this state.
							currentTag.CurrentAttribute.Name.Append('�');
							break;
						case '"':
						case '\'':
						case '<':
							ReportStateError(state);
							goto default;
						default:
						{
							char c = (char)cx;
							if (!Char.IsLower(c))
							{
								c = Char.ToLower(c);
							}

							currentTag.CurrentAttribute.Name.Append(c);
							break;
						}
					}
					break;
				// A further name after whitespace, as in "<input a b>", starts a second attribute
				// that has no value.
				case TokenizerState.AfterAttributeName:
					cx = scanner.Flags();
					switch (cx)
					{
						case '\t':
						case '\n':
						case 12:
						case '\r':
						case ' ':
							break;
						case '/':
							state = TokenizerState.SelfClosingStartTag;
							break;
						case '=':
							state = TokenizerState.BeforeAttributeValue;
							break;
						case '>':
							EmitCurrentTag();
							state = TokenizerState.Data;
							break;
						case -1:
							ReportStateError(state);
							state = TokenizerState.Data;
							scanner.Clear();
							break;
						case '\0':
							ReportStateError(state);
							currentTag.StartAttribute().Name.Append('�');
							state = TokenizerState.AttributeName;
							break;
						case '"':
						case '\'':
						case '<':
							ReportStateError(state);
							goto default;
						default:
						{
							HtmlToken.EndTagToken2.PooledStack curAttr = currentTag.StartAttribute();
							char c = (char)cx;
							if (!Char.IsLower(c))
							{
								c = Char.ToLower(c);
							}

							curAttr.Name.Append(c);
							state = TokenizerState.AttributeName;
							break;
						}
					}
					break;
				case TokenizerState.BeforeAttributeValue:
					cx = scanner.Flags();
					switch (cx)
					{
						case '\t':
						case '\n':
						case 12:
						case '\r':
						case ' ':
							break;
						case '"':
							state = TokenizerState.AttributeValueDoubleQuoted;
							break;
						// The '&' is read again in the unquoted state, which records that state as
						// returnState before decoding the reference.
						case '&':
							state = TokenizerState.AttributeValueUnquoted;
							scanner.Clear();
							break;
						case '\'':
							state = TokenizerState.AttributeValueSingleQuoted;
							break;
						// A '>' right after '=' emits the tag with the current attribute's value
						// left empty.
						case '>':
							EmitCurrentTag();
							state = TokenizerState.Data;
							break;
						case -1:
							ReportStateError(state);
							state = TokenizerState.Data;
							scanner.Clear();
							break;
						case '\0':
							ReportStateError(state);
							currentTag.CurrentAttribute.Value.Append('�');
							state = TokenizerState.AttributeValueUnquoted;
							break;
						case '<':
						case '=':
						case '`':
							ReportStateError(state);
							goto default;
						default:
							currentTag.CurrentAttribute.Value.Append((char)cx);
							state = TokenizerState.AttributeValueUnquoted;
							break;
					}
					break;
				// Only the closing '"' ends the value; '>' and whitespace are part of it.
				case TokenizerState.AttributeValueDoubleQuoted:
					cx = scanner.Flags();
					switch (cx)
					{
						case '"':
							state = TokenizerState.AfterAttributeValueQuoted;
							break;
						case '&':
							// With returnState set to this state, CharacterReferenceEndState
							// appends the decoded text to the attribute value and comes back here.
							returnState = state;
							state = TokenizerState.CharacterReferenceState;
							break;
						case '\0':
							ReportStateError(state);
							currentTag.CurrentAttribute.Value.Append('�');
							break;
						case -1:
							ReportStateError(state);
							state = TokenizerState.Data;
							scanner.Clear();
							break;
						default:
							currentTag.CurrentAttribute.Value.Append((char)cx);
							break;
					}
					break;
				case TokenizerState.AttributeValueSingleQuoted:
					cx = scanner.Flags();
					switch (cx)
					{
						case '\'':
							state = TokenizerState.AfterAttributeValueQuoted;
							break;
						case '&':
							returnState = state;
							state = TokenizerState.CharacterReferenceState;
							break;
						case '\0':
							ReportStateError(state);
							currentTag.CurrentAttribute.Value.Append('�');
							break;
						case -1:
							ReportStateError(state);
							state = TokenizerState.Data;
							scanner.Clear();
							break;
						default:
							currentTag.CurrentAttribute.Value.Append((char)cx);
							break;
					}
					break;
				// Whitespace ends an unquoted value, and the characters that are reported below
				// are still kept in it.
				case TokenizerState.AttributeValueUnquoted:
					cx = scanner.Flags();
					switch (cx)
					{
						case '\t':
						case '\n':
						case 12:
						case '\r':
						case ' ':
							state = TokenizerState.BeforeAttributeName;
							break;
						case '&':
							returnState = state;
							state = TokenizerState.CharacterReferenceState;
							break;
						case '>':
							EmitCurrentTag();
							state = TokenizerState.Data;
							break;
						case '\0':
							ReportStateError(state);
							currentTag.CurrentAttribute.Value.Append('�');
							break;
						case -1:
							ReportStateError(state);
							state = TokenizerState.Data;
							scanner.Clear();
							break;
						case '"':
						case '\'':
						case '<':
						case '=':
						case '`':
							ReportStateError(state);
							goto default;
						default:
							currentTag.CurrentAttribute.Value.Append((char)cx);
							break;
					}
					break;
				case TokenizerState.AfterAttributeValueQuoted:
					cx = scanner.Flags();
					switch (cx)
					{
						case '\t':
						case '\n':
						case 12:
						case '\r':
						case ' ':
							state = TokenizerState.BeforeAttributeName;
							break;
						case '/':
							state = TokenizerState.SelfClosingStartTag;
							break;
						case '>':
							EmitCurrentTag();
							state = TokenizerState.Data;
							break;
						case -1:
							ReportStateError(state);
							state = TokenizerState.Data;
							scanner.Clear();
							break;
						// Anything but whitespace, '/' or '>' after a closing quote, as in "<a
						// b='1'c>", is reported and read again as the start of the next attribute
						// name.
						default:
							ReportStateError(state);
							state = TokenizerState.BeforeAttributeName;
							scanner.Clear();
							break;
					}
					break;
				case TokenizerState.SelfClosingStartTag:
					cx = scanner.Flags();
					switch (cx)
					{
						case '>':
							// SelfClosing is set before EmitCurrentTag so that EmitToken sees it
							// and clears selfClosingAcknowledged.
							currentTag.SelfClosing = true;
							EmitCurrentTag();
							state = TokenizerState.Data;
							break;
						case -1:
							ReportStateError(state);
							state = TokenizerState.Data;
							scanner.Clear();
							break;
						// A '/' followed by anything but '>' is reported, and the character is
						// read again as attribute text.
						default:
							ReportStateError(state);
							state = TokenizerState.BeforeAttributeName;
							scanner.Clear();
							break;
					}
					break;
				// Everything up to '>' or end of input becomes comment text, with NUL replaced; no
				// errors are reported inside.
				case TokenizerState.BogusComment:
					cx = scanner.Flags();
					switch (cx)
					{
						case '>':
							EmitComment();
							state = TokenizerState.Data;
							break;
						case -1:
							state = TokenizerState.Data;
							EmitComment();
							break;
						case '\0':
							currentComment.Append('�');
							break;
						default:
							currentComment.Append((char)cx);
							break;
					}
					break;
				case TokenizerState.MarkupDeclarationOpen:
					// Tries three decoded prefixes in order, the second one ignoring case, and the
					// first match picks the comment, doctype or CDATA state. When none matches,
					// the text after "<!" becomes a bogus comment.
					if (scanner.ConsumeText(StringDecoder2.GetString(1580423844)))
					{
						CreateComment();
						state = TokenizerState.CommentStart;
					}
					else if (scanner.ConsumeTextIgnoreCase(StringDecoder2.GetString(1580321191)))
					{
						state = TokenizerState.Doctype;
					}
					else if (scanner.ConsumeText(StringDecoder2.GetString(1580321205)))
					{
						state = TokenizerState.CdataSection;
					}
					else
					{
						ReportStateError(state);
						CreateComment();
						state = TokenizerState.BogusComment;
					}
					break;
				case TokenizerState.CommentStart:
					cx = scanner.Flags();
					switch (cx)
					{
						case '-':
							state = TokenizerState.CommentStartDash;
							break;
						// A '>' straight after the opening, as in "<!-->", ends an empty comment
						// with an error.
						case '>':
							ReportStateError(state);
							EmitComment();
							state = TokenizerState.Data;
							break;
						case -1:
							ReportStateError(state);
							EmitComment();
							state = TokenizerState.Data;
							scanner.Clear();
							break;
						case '\0':
							ReportStateError(state);
							currentComment.Append('�');
							state = TokenizerState.Comment;
							break;
						default:
							currentComment.Append((char)cx);
							state = TokenizerState.Comment;
							break;
					}
					break;
				case TokenizerState.CommentStartDash:
					cx = scanner.Flags();
					switch (cx)
					{
						case '-':
							state = TokenizerState.CommentEnd;
							break;
						// "<!--->" also ends as an empty comment with an error.
						case '>':
							ReportStateError(state);
							EmitComment();
							state = TokenizerState.Data;
							break;
						case -1:
							ReportStateError(state);
							EmitComment();
							state = TokenizerState.Data;
							scanner.Clear();
							break;
						case '\0':
							ReportStateError(state);
							currentComment.Append('-');
							currentComment.Append('�');
							state = TokenizerState.Comment;
							break;
						default:
							currentComment.Append('-');
							currentComment.Append((char)cx);
							state = TokenizerState.Comment;
							break;
					}
					break;
				// A '-' is not appended here. The dash states add it back only once it proves not
				// to be part of the closing "-->".
				case TokenizerState.Comment:
					cx = scanner.Flags();
					switch (cx)
					{
						case '-':
							this.state = TokenizerState.CommentEndDash;
							break;
						case '\0':
							ReportStateError(state);
							currentComment.Append('�');
							break;
						case -1:
							ReportStateError(state);
							EmitComment();
							state = TokenizerState.Data;
							scanner.Clear();
							break;
						default:
							currentComment.Append((char)cx);
							break;
					}
					break;
				case TokenizerState.CommentEndDash:
					cx = scanner.Flags();
					switch (cx)
					{
						case '-':
							state = TokenizerState.CommentEnd;
							break;
						case '\0':
							ReportStateError(state);
							currentComment.Append('-');
							currentComment.Append('�');
							state = TokenizerState.Comment;
							break;
						case -1:
							ReportStateError(state);
							EmitComment();
							state = TokenizerState.Data;
							scanner.Clear();
							break;
						default:
							currentComment.Append('-');
							currentComment.Append((char)cx);
							state = TokenizerState.Comment;
							break;
					}
					break;
				// For "<!--a--b-->", this state sees 'b', appends "--b" and returns to Comment, so
				// the comment text is "a--b".
				case TokenizerState.CommentEnd:
					cx = scanner.Flags();
					switch (cx)
					{
						case '>':
							EmitComment();
							state = TokenizerState.Data;
							break;
						case '!':
							ReportStateError(state);
							state = TokenizerState.CommentEndBang;
							break;
						// Extra dashes, as in "<!--a--->", are appended one at a time while
						// staying in this state, giving "a-".
						case '-':
							ReportStateError(state);
							currentComment.Append('-');
							break;
						case -1:
							ReportStateError(state);
							EmitComment();
							state = TokenizerState.Data;
							scanner.Clear();
							break;
						case '\0':
							ReportStateError(state);
							currentComment.Append('-');
							currentComment.Append('�');
							state = TokenizerState.Comment;
							break;
						default:
							currentComment.Append('-');
							currentComment.Append('-');
							currentComment.Append((char)cx);
							state = TokenizerState.Comment;
							break;
					}
					break;
				case TokenizerState.CommentEndBang:
					cx = scanner.Flags();
					switch (cx)
					{
						// After "--!" the decoded text is inserted before the content that
						// follows; a '>' ends the comment without adding it.
						case '-':
							currentComment.Append(StringDecoder2.GetString(1580320843));
							state = TokenizerState.CommentEndDash;
							break;
						case '>':
							EmitComment();
							state = TokenizerState.Data;
							break;
						case -1:
							ReportStateError(state);
							EmitComment();
							state = TokenizerState.Data;
							scanner.Clear();
							break;
						case '\0':
							ReportStateError(state);
							currentComment.Append(StringDecoder2.GetString(1580320843));
							currentComment.Append('�');
							state = TokenizerState.Comment;
							break;
						default:
							currentComment.Append(StringDecoder2.GetString(1580320843));
							currentComment.Append((char)cx);
							state = TokenizerState.Comment;
							break;
					}
					break;
				// The doctype token is created only once a name starts or the input ends, so this
				// state must not touch currentDoctype.
				case TokenizerState.Doctype:
					cx = scanner.Flags();
					switch (cx)
					{
						case '\t':
						case '\n':
						case 12:
						case ' ':
							state = TokenizerState.BeforeDoctypeName;
							break;
						case -1:
							ReportStateError(state);
							CreateDoctype();
							currentDoctype.ForceQuirks = true;
							EmitDoctype();
							state = TokenizerState.Data;
							break;
						default:
							ReportStateError(state);
							state = TokenizerState.BeforeDoctypeName;
							scanner.Clear();
							break;
					}
					break;
				case TokenizerState.BeforeDoctypeName:
					cx = scanner.Flags();
					switch (cx)
					{
						case '\t':
						case '\n':
						case 12:
						case '\r':
						case ' ':
							break;
						case -1:
							ReportStateError(state);
							CreateDoctype();
							currentDoctype.ForceQuirks = true;
							EmitDoctype();
							state = TokenizerState.Data;
							break;
						case '\0':
							ReportStateError(state);
							CreateDoctype();
							currentDoctype.AppendName('�');
							state = TokenizerState.DoctypeName;
							break;
						case '>':
							ReportStateError(state);
							CreateDoctype();
							currentDoctype.ForceQuirks = true;
							EmitDoctype();
							state = TokenizerState.Data;
							break;
						default:
						{
							CreateDoctype();
							char c = (char)cx;
							// Doctype names are lowercased the same culture-sensitive way as
							// attribute names.
							if (!Char.IsLower(c))
							{
								c = Char.ToLower(c);
							}

							currentDoctype.AppendName(c);
							state = TokenizerState.DoctypeName;
							break;
						}
					}
					break;
				case TokenizerState.DoctypeName:
					cx = scanner.Flags();
					switch (cx)
					{
						case '\t':
						case '\n':
						case 12:
						case '\r':
						case ' ':
							state = TokenizerState.AfterDoctypeName;
							break;
						case -1:
							ReportStateError(state);
							currentDoctype.ForceQuirks = true;
							EmitDoctype();
							state = TokenizerState.Data;
							break;
						case '\0':
							ReportStateError(state);
							currentDoctype.AppendName('�');
							break;
						case '>':
							EmitDoctype();
							state = TokenizerState.Data;
							break;
						default:
						{
							char c = (char)cx;
							if (!Char.IsLower(c))
							{
								c = Char.ToLower(c);
							}

							currentDoctype.AppendName(c);
							break;
						}
					}
					break;
				case TokenizerState.AfterDoctypeName:
					cx = scanner.Flags();
					switch (cx)
					{
						case '\t':
						case '\n':
						case 12:
						case ' ':
							break;
						case '>':
							EmitDoctype();
							state = TokenizerState.Data;
							break;
						case -1:
							ReportStateError(state);
							currentDoctype.ForceQuirks = true;
							EmitDoctype();
							state = TokenizerState.Data;
							break;
						default:
							// Detection of the two keywords is left to ConsumeTextAtStart with the
							// decoded words. A miss forces quirks and skips the rest of the
							// doctype in BogusDoctype.
							if (scanner.ConsumeTextAtStart(StringDecoder2.GetString(1580320861)))
							{
								state = TokenizerState.AfterDoctypePublicKeyword;
							}
							else if (scanner.ConsumeTextAtStart(StringDecoder2.GetString(1580320848)))
							{
								state = TokenizerState.AfterDoctypeSystemKeyword;
							}
							else
							{
								ReportStateError(state);
								currentDoctype.ForceQuirks = true;
								state = TokenizerState.BogusDoctype;
							}

							break;
					}
					break;
				case TokenizerState.AfterDoctypePublicKeyword:
					cx = scanner.Flags();
					switch (cx)
					{
						case '\t':
						case '\n':
						case 12:
						case '\r':
						case ' ':
							state = TokenizerState.BeforeDoctypePublicIdentifier;
							break;
						// A quote straight after the keyword is accepted with an error.
						// ResetPublicId runs before any identifier character is appended.
						case '"':
							ReportStateError(state);
							currentDoctype.ResetPublicId();
							state = TokenizerState.DoctypePublicIdentifierDoubleQuoted;
							break;
						case '\'':
							ReportStateError(state);
							currentDoctype.ResetPublicId();
							state = TokenizerState.DoctypePublicIdentifierSingleQuoted;
							break;
						// A '>' right after the keyword ends the doctype with ForceQuirks set and
						// no error reported in this state.
						case '>':
							currentDoctype.ForceQuirks = true;
							EmitDoctype();
							state = TokenizerState.Data;
							break;
						case -1:
							ReportStateError(state);
							currentDoctype.ForceQuirks = true;
							EmitDoctype();
							state = TokenizerState.Data;
							break;
						default:
							ReportStateError(state);
							currentDoctype.ForceQuirks = true;
							state = TokenizerState.BogusDoctype;
							break;
					}
					break;
				case TokenizerState.BeforeDoctypePublicIdentifier:
					cx = scanner.Flags();
					switch (cx)
					{
						case '\t':
						case '\n':
						case 12:
						case '\r':
						case ' ':
							break;
						case '"':
							currentDoctype.ResetPublicId();
							state = TokenizerState.DoctypePublicIdentifierDoubleQuoted;
							break;
						case '\'':
							currentDoctype.ResetPublicId();
							state = TokenizerState.DoctypePublicIdentifierSingleQuoted;
							break;
						case '>':
							ReportStateError(state);
							currentDoctype.ForceQuirks = true;
							EmitDoctype();
							state = TokenizerState.Data;
							break;
						case -1:
							ReportStateError(state);
							currentDoctype.ForceQuirks = true;
							EmitDoctype();
							state = TokenizerState.Data;
							break;
						default:
							ReportStateError(state);
							currentDoctype.ForceQuirks = true;
							state = TokenizerState.BogusDoctype;
							break;
					}
					break;
				// The identifier runs up to the matching quote; an early '>' ends the doctype with
				// ForceQuirks set.
				case TokenizerState.DoctypePublicIdentifierDoubleQuoted:
					cx = scanner.Flags();
					switch (cx)
					{
						case '"':
							state = TokenizerState.AfterDoctypePublicIdentifier;
							break;
						case '\0':
							ReportStateError(state);
							currentDoctype.AppendPublicId('�');
							break;
						case '>':
							ReportStateError(state);
							currentDoctype.ForceQuirks = true;
							EmitDoctype();
							state = TokenizerState.Data;
							break;
						case -1:
							ReportStateError(state);
							currentDoctype.ForceQuirks = true;
							EmitDoctype();
							state = TokenizerState.Data;
							break;
						default:
							currentDoctype.AppendPublicId((char)cx);
							break;
					}
					break;
				case TokenizerState.DoctypePublicIdentifierSingleQuoted:
					cx = scanner.Flags();
					switch (cx)
					{
						case '\'':
							state = TokenizerState.AfterDoctypePublicIdentifier;
							break;
						case '\0':
							ReportStateError(state);
							currentDoctype.AppendPublicId('�');
							break;
						case '>':
							ReportStateError(state);
							currentDoctype.ForceQuirks = true;
							EmitDoctype();
							state = TokenizerState.Data;
							break;
						case -1:
							ReportStateError(state);
							currentDoctype.ForceQuirks = true;
							EmitDoctype();
							state = TokenizerState.Data;
							break;
						default:
							currentDoctype.AppendPublicId((char)cx);
							break;
					}
					break;
				case TokenizerState.AfterDoctypePublicIdentifier:
					cx = scanner.Flags();
					switch (cx)
					{
						case '\t':
						case '\n':
						case 12:
						case '\r':
						case ' ':
							state = TokenizerState.BetweenDoctypePublicAndSystemIdentifiers;
							break;
						case '>':
							EmitDoctype();
							state = TokenizerState.Data;
							break;
						// A quote right after the public identifier, with no whitespace between,
						// starts the system identifier with an error.
						case '"':
							ReportStateError(state);
							currentDoctype.ResetSystemId();
							state = TokenizerState.DoctypeSystemIdentifierDoubleQuoted;
							break;
						case '\'':
							ReportStateError(state);
							currentDoctype.ResetSystemId();
							state = TokenizerState.DoctypeSystemIdentifierSingleQuoted;
							break;
						case -1:
							ReportStateError(state);
							currentDoctype.ForceQuirks = true;
							EmitDoctype();
							state = TokenizerState.Data;
							break;
						default:
							ReportStateError(state);
							currentDoctype.ForceQuirks = true;
							state = TokenizerState.BogusDoctype;
							break;
					}
					break;
				// Whitespace between the two identifiers is skipped; a '>' here emits the doctype
				// without a system identifier.
				case TokenizerState.BetweenDoctypePublicAndSystemIdentifiers:
					cx = scanner.Flags();
					switch (cx)
					{
						case '\t':
						case '\n':
						case 12:
						case '\r':
						case ' ':
							break;
						case '>':
							EmitDoctype();
							state = TokenizerState.Data;
							break;
						case '"':
							ReportStateError(state);
							currentDoctype.ResetSystemId();
							state = TokenizerState.DoctypeSystemIdentifierDoubleQuoted;
							break;
						case '\'':
							ReportStateError(state);
							currentDoctype.ResetSystemId();
							state = TokenizerState.DoctypeSystemIdentifierSingleQuoted;
							break;
						case -1:
							ReportStateError(state);
							currentDoctype.ForceQuirks = true;
							EmitDoctype();
							state = TokenizerState.Data;
							break;
						default:
							ReportStateError(state);
							currentDoctype.ForceQuirks = true;
							state = TokenizerState.BogusDoctype;
							break;
					}
					break;
				// Same handling as after the public keyword, but it leads to the system identifier
				// states.
				case TokenizerState.AfterDoctypeSystemKeyword:
					cx = scanner.Flags();
					switch (cx)
					{
						case '\t':
						case '\n':
						case 12:
						case '\r':
						case ' ':
							state = TokenizerState.BeforeDoctypeSystemIdentifier;
							break;
						case '"':
							ReportStateError(state);
							currentDoctype.ResetSystemId();
							state = TokenizerState.DoctypeSystemIdentifierDoubleQuoted;
							break;
						case '\'':
							ReportStateError(state);
							currentDoctype.ResetSystemId();
							state = TokenizerState.DoctypeSystemIdentifierSingleQuoted;
							break;
						case '>':
							currentDoctype.ForceQuirks = true;
							EmitDoctype();
							state = TokenizerState.Data;
							break;
						case -1:
							ReportStateError(state);
							currentDoctype.ForceQuirks = true;
							EmitDoctype();
							state = TokenizerState.Data;
							break;
						default:
							ReportStateError(state);
							currentDoctype.ForceQuirks = true;
							state = TokenizerState.BogusDoctype;
							break;
					}
					break;
				case TokenizerState.BeforeDoctypeSystemIdentifier:
					cx = scanner.Flags();
					switch (cx)
					{
						case '\t':
						case '\n':
						case 12:
						case '\r':
						case ' ':
							break;
						case '"':
							ReportStateError(state);
							currentDoctype.ResetSystemId();
							state = TokenizerState.DoctypeSystemIdentifierDoubleQuoted;
							break;
						case '\'':
							ReportStateError(state);
							currentDoctype.ResetSystemId();
							state = TokenizerState.DoctypeSystemIdentifierSingleQuoted;
							break;
						case '>':
							currentDoctype.ForceQuirks = true;
							EmitDoctype();
							state = TokenizerState.Data;
							break;
						case -1:
							ReportStateError(state);
							currentDoctype.ForceQuirks = true;
							EmitDoctype();
							state = TokenizerState.Data;
							break;
						default:
							ReportStateError(state);
							currentDoctype.ForceQuirks = true;
							state = TokenizerState.BogusDoctype;
							break;
					}
					break;
				// The system identifier runs up to the matching quote; an early '>' ends the
				// doctype with ForceQuirks set.
				case TokenizerState.DoctypeSystemIdentifierDoubleQuoted:
					cx = scanner.Flags();
					switch (cx)
					{
						case '"':
							state = TokenizerState.AfterDoctypeSystemIdentifier;
							break;
						case '\0':
							ReportStateError(state);
							currentDoctype.AppendSystemId('�');
							break;
						case '>':
							currentDoctype.ForceQuirks = true;
							EmitDoctype();
							state = TokenizerState.Data;
							break;
						case -1:
							ReportStateError(state);
							currentDoctype.ForceQuirks = true;
							EmitDoctype();
							state = TokenizerState.Data;
							break;
						default:
							currentDoctype.AppendSystemId((char)cx);
							break;
					}
					break;
				case TokenizerState.DoctypeSystemIdentifierSingleQuoted:
					cx = scanner.Flags();
					switch (cx)
					{
						case '\'':
							state = TokenizerState.AfterDoctypeSystemIdentifier;
							break;
						case '\0':
							ReportStateError(state);
							currentDoctype.AppendSystemId('�');
							break;
						case '>':
							currentDoctype.ForceQuirks = true;
							EmitDoctype();
							state = TokenizerState.Data;
							break;
						case -1:
							ReportStateError(state);
							currentDoctype.ForceQuirks = true;
							EmitDoctype();
							state = TokenizerState.Data;
							break;
						default:
							currentDoctype.AppendSystemId((char)cx);
							break;
					}
					break;
				case TokenizerState.AfterDoctypeSystemIdentifier:
					cx = scanner.Flags();
					switch (cx)
					{
						case '\t':
						case '\n':
						case 12:
						case '\r':
						case ' ':
							break;
						case '>':
							EmitDoctype();
							state = TokenizerState.Data;
							break;
						case -1:
							ReportStateError(state);
							currentDoctype.ForceQuirks = true;
							EmitDoctype();
							state = TokenizerState.Data;
							break;
						// Trailing text after the system identifier goes to BogusDoctype without
						// setting ForceQuirks, unlike the earlier doctype states.
						default:
							ReportStateError(state);
							state = TokenizerState.BogusDoctype;
							break;
					}
					break;
				// Every character up to '>' or end of input is dropped, and the doctype built so
				// far is emitted as it is.
				case TokenizerState.BogusDoctype:
					cx = scanner.Flags();
					switch (cx)
					{
						case '>':
							EmitDoctype();
							state = TokenizerState.Data;
							break;
						case -1:
							EmitDoctype();
							state = TokenizerState.Data;
							break;
					}
					break;
				// Content is emitted as text. A ']' is held back until the next states can tell
				// whether it starts "]]>".
				case TokenizerState.CdataSection:
					cx = scanner.Flags();
					switch (cx)
					{
						case ']':
							this.state = TokenizerState.CdataSectionBracket;
							break;
						case -1:
							ReportStateError(state);
							state = TokenizerState.Data;
							break;
						default:
							EmitCodePoint(cx);
							break;
					}
					break;
				case TokenizerState.CdataSectionBracket:
					cx = scanner.Flags();
					if (cx == ']')
					{
						this.state = TokenizerState.CdataSectionEnd;
					}
					else
					{
						EmitCharacter(']');
						scanner.Clear();
						state = TokenizerState.CdataSection;
					}
					break;
				// For "]]]>", the first two brackets lead here, the third is emitted as ']' while
				// staying in this state, and '>' returns to Data, so one ']' ends up in the text.
				case TokenizerState.CdataSectionEnd:
					cx = scanner.Flags();
					switch (cx)
					{
						case '>':
							state = TokenizerState.Data;
							break;
						case ']':
							EmitCharacter(']');
							break;
						default:
							EmitCharacter(']');
							scanner.Clear();
							state = TokenizerState.CdataSection;
							break;
					}
					break;
				case TokenizerState.CharacterReferenceState:
				{
					// tempBuffer always starts with '&'. If the reference cannot be resolved, the
					// raw text is flushed unchanged: "&amp" stays "&amp" when the lookup fails.
					this.tempBuffer.Length = 0;
					this.tempBuffer.Append('&');
					cx = this.scanner.Flags();
					switch (cx)
					{
						// An '&' followed by whitespace, '"', '&', '<' or end of input is not a
						// reference. tempBuffer holds just "&", which the end state writes out,
						// and the character is read again in returnState, so "a & b" stays "a &
						// b".
						case '\t':
						case '\n':
						case 12:
						case ' ':
						case '"':
						case '&':
						case '<':
						case -1:
						{
							scanner.Clear();
							state = TokenizerState.CharacterReferenceEndState;
							break;
						}

						// The '#' is kept in tempBuffer so that a failed numeric reference can be
						// written out exactly as typed.
						case '#':
						{
							tempBuffer.Append((char)cx);
							state = TokenizerState.NumericCharacterReferenceState;
							break;
						}

						default:
						{
							// The name is a run of ASCII letters and digits plus an optional ';'.
							// For "&copy;", tempBuffer becomes "&copy;" and the lookup key is
							// "copy;", because ToString(1, ...) skips the '&'.
							tempBuffer.Append((char)cx);
							int c;
							// Index() is checked before Flags() takes each character, so the first
							// character outside the run stays in the input for the state that
							// follows.
							while ((c = this.scanner.Index()) != -1 && ((c >= '0' && c <= '9') || (c >= 'A' && c <= 'Z') || (c >= 'a' && c <= 'z')))
							{
								tempBuffer.Append((char)this.scanner.Flags());
							}

							if (this.scanner.Index() == ';')
							{
								tempBuffer.Append((char)(this.scanner.Flags()));
							}

							char[] cval;
							if (!GlyphLookup.TryGetChars(this.tempBuffer.ToString(1, this.tempBuffer.Length - 1), out cval))
							{
								if (this.tempBuffer.Length > 1)
								{
									ReportCharRefError(string.Format(StringDecoder2.GetString(1580320871), this.tempBuffer));
								}

								state = TokenizerState.CharacterReferenceEndState;
							}
							else
							{
								// The character after the name is only looked at here, so
								// returnState handles it afterwards.
								int next = scanner.Index();
								// Inside attribute values, a name without ';' that is followed by
								// '=' or an alphanumeric character is kept as literal text. This
								// keeps query strings like "?a=1&copy=2" intact. The same name in
								// text content is still decoded.
								if ((TokenizerState.AttributeValueDoubleQuoted == returnState ||
								    TokenizerState.AttributeValueSingleQuoted == returnState || TokenizerState.AttributeValueUnquoted == returnState) &&
								    ';' != tempBuffer[tempBuffer.Length - 1] &&
								    ((next == '=') || (next >= '0' && next <= '9') || (next >= 'A' && next <= 'Z') || (next >= 'a' && next <= 'z')))
								{
									state = TokenizerState.CharacterReferenceEndState;
								}
								else
								{
									// A name matched without ';', as in "&copy " in text, reports
									// an error but still uses the looked-up characters.
									if (!(';' == tempBuffer[tempBuffer.Length - 1]))
									{
										ReportCharRefError(string.Format(StringDecoder2.GetString(1580320871), this.tempBuffer));
									}

									// tempBuffer now holds the replacement characters, which the
									// end state writes to the attribute value or to textBuffer.
									this.tempBuffer.Length = 0;
									this.tempBuffer.Append(cval);
									state = TokenizerState.CharacterReferenceEndState;
								}
							}

							break;
						}
					}
					break;
				}
				case TokenizerState.NumericCharacterReferenceState:
					// Every numeric reference starts from 0. An 'x' or 'X' is kept in tempBuffer
					// so a failed reference can still be written out as typed.
					charRefCode = 0;
					cx = this.scanner.Flags();
					switch (cx)
					{
						case 'X':
						case 'x':
							tempBuffer.Append((char)cx);
							state = TokenizerState.HexadecimalCharacterReferenceStartState;
							break;
						default:
							// The character is read again by the decimal start state, which checks
							// for a digit.
							scanner.Clear();
							state = TokenizerState.DecimalCharacterReferenceStartState;
							break;
					}
					break;
				case TokenizerState.HexadecimalCharacterReferenceStartState:
					cx = scanner.Flags();
					// The first digit is only checked here and read again by the next state, which
					// folds it into charRefCode. "&#xZ" fails: "&#x" is written out as text and
					// 'Z' is read again in returnState.
					if ((cx >= '0' && cx <= '9') || (cx >= 'A' && cx <= 'F') || (cx >= 'a' && cx <= 'f'))
					{
						scanner.Clear();
						state = TokenizerState.HexadecimalCharacterReferenceState;
					}
					else
					{
						ReportCharRefError(StringDecoder2.GetString(1580320792));
						scanner.Clear();
						state = TokenizerState.CharacterReferenceEndState;
					}
					break;
				case TokenizerState.DecimalCharacterReferenceStartState:
					cx = this.scanner.Flags();
					// "&#;" fails the same way: "&#" is written out as text and ';' is read again
					// in returnState.
					if (cx >= '0' && cx <= '9')
					{
						scanner.Clear();
						state = TokenizerState.DecimalCharacterReferenceState;
					}
					else
					{
						ReportCharRefError(StringDecoder2.GetString(1580320967));
						scanner.Clear();
						state = TokenizerState.CharacterReferenceEndState;
					}
					break;
				case TokenizerState.HexadecimalCharacterReferenceState:
					cx = this.scanner.Flags();
					// A value already past the Unicode range is held there, so more digits cannot
					// overflow it.
					if (charRefCode > 0x10FFFF)
					{
						// After the clamp, one more digit gives at most 0x110000*16+15 =
						// 0x110000F, far below int.MaxValue and still above 0x10FFFF, so the end
						// state replaces it.
						charRefCode = 0x110000;
					}
					if (cx >= '0' && cx <= '9')
					{
						// Hex digits fold in as code*16 + digit. The offsets map the letters to
						// 10..15: 'A' (0x41) - 0x37 = 10 and 'a' (0x61) - 0x57 = 10. For example,
						// "&#x41;" gives 4*16 + 1 = 65, the letter A.
						charRefCode *= 0x10;
						charRefCode += cx - 0x30;
					}
					else if (cx >= 'A' && cx <= 'F')
					{
						charRefCode *= 0x10;
						charRefCode += cx - 0x37;
					}
					else if (cx >= 'a' && cx <= 'f')
					{
						charRefCode *= 0x10;
						charRefCode += cx - 0x57;
					}
					else if (cx == ';')
					{
						// The ';' ends the reference. Any other non-hex character, as in "&#x41 ",
						// reports an error but keeps the value, and that character is read again
						// later.
						state = TokenizerState.NumericCharacterReferenceEndState;
					}
					else
					{
						ReportCharRefError(StringDecoder2.GetString(1580320792));
						scanner.Clear();
						state = TokenizerState.NumericCharacterReferenceEndState;
					}
					break;
				case TokenizerState.DecimalCharacterReferenceState:
					cx = this.scanner.Flags();
					if (cx >= '0' && cx <= '9')
					{
						// Decimal digits fold in as code*10 + digit. For example, "&#169;" gives
						// ((1*10)+6)*10+9 = 169.
						if (charRefCode <= 0x10FFFF)
						{
							charRefCode *= 10;
							charRefCode += (cx - '0');
						}
					}
					else if (cx == ';')
					{
						state = TokenizerState.NumericCharacterReferenceEndState;
					}
					else
					{
						ReportCharRefError(StringDecoder2.GetString(1580320967));
						scanner.Clear();
						state = TokenizerState.NumericCharacterReferenceEndState;
					}
					break;
				case TokenizerState.NumericCharacterReferenceEndState:
					// 0 and the listed values between 0x80 and 0x9F are replaced one by one; for
					// example "&#128;" becomes 0x20AC. Values in that range that are not listed,
					// such as 0x81, reach the default branch and are kept after an error.
					switch (charRefCode)
					{
						case 0x00:
							ReportCharRefError(StringDecoder2.GetString(1580321014));
							charRefCode = 0xFFFD;
							break;
						case 0x80:
							ReportCharRefError(StringDecoder2.GetString(1580321014));
							charRefCode = 0x20AC;
							break;
						case 0x82:
							ReportCharRefError(StringDecoder2.GetString(1580321014));
							charRefCode = 0x201A;
							break;
						case 0x83:
							ReportCharRefError(StringDecoder2.GetString(1580321014));
							charRefCode = 0x0192;
							break;
						case 0x84:
							ReportCharRefError(StringDecoder2.GetString(1580321014));
							charRefCode = 0x201E;
							break;
						case 0x85:
							ReportCharRefError(StringDecoder2.GetString(1580321014));
							charRefCode = 0x2026;
							break;
						case 0x86:
							ReportCharRefError(StringDecoder2.GetString(1580321014));
							charRefCode = 0x2020;
							break;
						case 0x87:
							ReportCharRefError(StringDecoder2.GetString(1580321014));
							charRefCode = 0x2021;
							break;
						case 0x88:
							ReportCharRefError(StringDecoder2.GetString(1580321014));
							charRefCode = 0x02C6;
							break;
						case 0x89:
							ReportCharRefError(StringDecoder2.GetString(1580321014));
							charRefCode = 0x2030;
							break;
						case 0x8A:
							ReportCharRefError(StringDecoder2.GetString(1580321014));
							charRefCode = 0x0160;
							break;
						case 0x8B:
							ReportCharRefError(StringDecoder2.GetString(1580321014));
							charRefCode = 0x2039;
							break;
						case 0x8C:
							ReportCharRefError(StringDecoder2.GetString(1580321014));
							charRefCode = 0x0152;
							break;
						case 0x8E:
							ReportCharRefError(StringDecoder2.GetString(1580321014));
							charRefCode = 0x017D;
							break;
						case 0x91:
							ReportCharRefError(StringDecoder2.GetString(1580321014));
							charRefCode = 0x2018;
							break;
						case 0x92:
							ReportCharRefError(StringDecoder2.GetString(1580321014));
							charRefCode = 0x2019;
							break;
						case 0x93:
							ReportCharRefError(StringDecoder2.GetString(1580321014));
							charRefCode = 0x201C;
							break;
						case 0x94:
							ReportCharRefError(StringDecoder2.GetString(1580321014));
							charRefCode = 0x201D;
							break;
						case 0x95:
							ReportCharRefError(StringDecoder2.GetString(1580321014));
							charRefCode = 0x2022;
							break;
						case 0x96:
							ReportCharRefError(StringDecoder2.GetString(1580321014));
							charRefCode = 0x2013;
							break;
						case 0x97:
							ReportCharRefError(StringDecoder2.GetString(1580321014));
							charRefCode = 0x2014;
							break;
						case 0x98:
							ReportCharRefError(StringDecoder2.GetString(1580321014));
							charRefCode = 0x02DC;
							break;
						case 0x99:
							ReportCharRefError(StringDecoder2.GetString(1580321014));
							charRefCode = 0x2122;
							break;
						case 0x9A:
							ReportCharRefError(StringDecoder2.GetString(1580321014));
							charRefCode = 0x0161;
							break;
						case 0x9B:
							ReportCharRefError(StringDecoder2.GetString(1580321014));
							charRefCode = 0x203A;
							break;
						case 0x9C:
							ReportCharRefError(StringDecoder2.GetString(1580321014));
							charRefCode = 0x0153;
							break;
						case 0x9E:
							ReportCharRefError(StringDecoder2.GetString(1580321014));
							charRefCode = 0x017E;
							break;
						case 0x9F:
							ReportCharRefError(StringDecoder2.GetString(1580321014));
							charRefCode = 0x0178;
							break;
						default:
							// Surrogates and values above the Unicode range become 0xFFFD before
							// conversion. char.ConvertFromUtf32 throws for both, so this check has
							// to run before it.
							if ((0xD800 <= charRefCode && charRefCode <= 0xDFFF) || charRefCode > 0x10FFFF)
							{
								ReportCharRefError(StringDecoder2.GetString(1580321014));
								charRefCode = 0xFFFD;
							}

							// Control characters and noncharacters are reported but kept as they
							// are.
							if ((0x0001 <= charRefCode && charRefCode <= 0x0008) || (0x000D <= charRefCode && charRefCode <= 0x001F) || (0x007F <= charRefCode && charRefCode <= 0x009F) || (0xFDD0 <= charRefCode && charRefCode <= 0xFDEF) || (0x000B == charRefCode) || (0xFFFE == charRefCode) || (0xFFFF == charRefCode) || (0x1FFFE == charRefCode) || (0x1FFFF == charRefCode) || (0x2FFFE == charRefCode) || (0x2FFFF == charRefCode) || (0x3FFFE == charRefCode) || (0x3FFFF == charRefCode) || (0x4FFFE == charRefCode) || (0x4FFFF == charRefCode) || (0x5FFFE == charRefCode) || (0x5FFFF == charRefCode) || (0x6FFFE == charRefCode) || (0x6FFFF == charRefCode) || (0x7FFFE == charRefCode) || (0x7FFFF == charRefCode) || (0x8FFFE == charRefCode) || (0x8FFFF == charRefCode) || (0x9FFFE == charRefCode) || (0x9FFFF == charRefCode) || (0xAFFFE == charRefCode) || (0xAFFFF == charRefCode) || (0xBFFFE == charRefCode) || (0xBFFFF == charRefCode) || (0xCFFFE == charRefCode) || (0xCFFFF == charRefCode) || (0xDFFFE == charRefCode) || (0xDFFFF == charRefCode) || (0xEFFFE == charRefCode) || (0xEFFFF == charRefCode) || (0xFFFFE == charRefCode) || (0xFFFFF == charRefCode) || (0x10FFFE == charRefCode) || (0x10FFFF == charRefCode))
							{
								ReportCharRefError(StringDecoder2.GetString(1580321014));
							}

							this.tempBuffer.Length = 0;
							// Values from 0x10000 up need a surrogate pair: "&#128512;" (0x1F600)
							// appends two UTF-16 chars, while smaller values fit in one char.
							if (charRefCode >= 0x10000)
							{
								string rval = char.ConvertFromUtf32(charRefCode);
								tempBuffer.Append(rval);
							}
							else
							{
								tempBuffer.Append((char)this.charRefCode);
							}

							state = TokenizerState.CharacterReferenceEndState;
							break;
					}
					break;
				case TokenizerState.CharacterReferenceEndState:
					if (TokenizerState.AttributeValueDoubleQuoted == returnState ||
					    TokenizerState.AttributeValueSingleQuoted == returnState ||
					    TokenizerState.AttributeValueUnquoted == returnState)
					{
						// Append(StringBuilder) copies tempBuffer's current contents, so the next
						// reference can safely clear the buffer.
						currentTag.CurrentAttribute.Value.Append(tempBuffer);
					}
					else
					{
						// Outside attributes, the decoded or literal text joins the surrounding
						// character data in textBuffer.
						EmitText(tempBuffer.ToString());
					}
					// returnState keeps its value until the next '&' sets it again.
					state = returnState;
					break;
			}
		}
		// Text collected before the emitted token is returned first. tokenReady stays true, so the
		// next call skips the loop and returns pendingToken.
		if (textBuffer.Length > 0)
		{
			// The characters token is stored in lastToken, so it is released at the start of the
			// next call like any other token.
			lastToken = HtmlToken.CreateCharacters(pools, textBuffer.ToString());
			pools.GetStringBuilderPool().Return(tempBuffer);
			pools.GetStringBuilderPool().Return(textBuffer);
			return lastToken;
		}
		pools.GetStringBuilderPool().Return(tempBuffer);
		pools.GetStringBuilderPool().Return(textBuffer);
		// Clearing tokenReady here is what lets the next call read input again.
		tokenReady = false;
		lastToken = pendingToken;
		return lastToken;
	}

	/// <summary>
	/// Uses the same scanner test that the markup declaration state uses for its fixed prefixes.
	/// </summary>
	public bool IsNextSequence(string str)
	{
		return scanner.ConsumeText(str);
	}
	/// <summary>
	/// Stores the token for NextToken to return and stops its loop. For start tags it records the
	/// name for IsAppropriateEndTag and, when the tag is self-closing, starts waiting for
	/// EnableResume.
	/// </summary>
	public void EmitToken(HtmlToken token)
	{
		pendingToken = token;
		tokenReady = true;
		/*
		 * When a start tag token is emitted with its self-closing flag set, if the flag is not acknowledged when it is processed by the tree construction stage, that is a parse error.
		 */
		if (token.GetKind() == DomTokenKind.StartTag)
		{
			HtmlToken.StartTagToken startTag = (HtmlToken.StartTagToken)token;
			lastStartTagName = startTag.GetName();
			if (startTag.SelfClosing)
			{
				selfClosingAcknowledged = false;
			}
		}
		else if (token.GetKind() == DomTokenKind.EndTag)
		{
			HtmlToken.EndTagToken endTag = (HtmlToken.EndTagToken)token;
		}
	}
	/*
	 * Utility methods
	 */
	public void EmitText(string str)
	{
		// All text emitters append to textBuffer. Nothing reaches the caller until a token stops
		// the loop.
		textBuffer.Append(str);
	}
	public void EmitCharacter(char c)
	{
		textBuffer.Append(c);
	}
	/// <summary>
	/// The cast keeps only the low 16 bits, so only values that fit in one UTF-16 unit, such as
	/// 0xFFFD, come out unchanged.
	/// </summary>
	public void EmitCodePoint(int c)
	{
		textBuffer.Append((char)c);
	}
	/// <summary>
	/// Start and end tags share currentTag, and isStart picks which pooled factory creates the new
	/// one.
	/// </summary>
	public void CreateTagToken(bool isStart)
	{
		if (isStart)
		{
			currentTag = HtmlToken.CreateStartTag(pools);
		}
		else
		{
			currentTag = HtmlToken.CreateEndTag(pools);
		}
	}
	/// <summary>
	/// Finish is called with the matcher before the tag is stored as the pending token.
	/// </summary>
	public void EmitCurrentTag()
	{
		currentTag.Finish(matcher);
		EmitToken(currentTag);
	}
	public void CreateComment()
	{
		currentComment = HtmlToken.CreateComment(pools);
	}
	public void EmitComment()
	{
		EmitToken(currentComment);
	}
	public void CreateDoctype()
	{
		currentDoctype = HtmlToken.CreateDoctype(pools);
	}
	public void EmitDoctype()
	{
		EmitToken(currentDoctype);
	}
	/// <summary>
	/// The new state is used from the next character read onward; this is how callers enter the raw
	/// text and plain text families.
	/// </summary>
	public void SetState(TokenizerState s)
	{
		state = s;
	}
	/// <summary>
	/// Reports with severity byte 1, using the scanner's Position, Length and Capacity for the
	/// location.
	/// </summary>
	public void ReportError(String m)
	{
		if (matcher != null)
		{
			matcher.Matches(new ParseError((byte)1, m, String.Empty, null, null, new DomLocator(scanner.Position(), scanner.Length(), scanner.Capacity(), -1, null, null)));
		}
	}
	/// <summary>
	/// Reports with severity byte 2. The message is built from a decoded template, the scanner's
	/// Capacity and the state value.
	/// </summary>
	public void ReportStateError(TokenizerState s)
	{
		if (matcher != null)
		{
			matcher.Matches(new ParseError((byte)2, String.Format(StringDecoder2.GetString(1580320929), scanner.Capacity(), s), String.Empty, null, null, new DomLocator(scanner.Position(), scanner.Length(), scanner.Capacity(), -1, null, null)));
		}
	}
	/// <summary>
	/// Wraps the given message in a decoded template and reports it with severity byte 2.
	/// </summary>
	private void ReportCharRefError(String m)
	{
		if (matcher != null)
		{
			matcher.Matches(new ParseError((byte)2, String.Format(StringDecoder2.GetString(1580321647), m), string.Empty, null, null, new DomLocator(scanner.Position(), scanner.Length(), scanner.Capacity(), -1, null, null)));
		}
	}
	/// <summary>
	/// Uses an ordinal, case-sensitive comparison of the end tag's name with the last start tag's
	/// name, and returns false before any start tag has been emitted.
	/// </summary>
	public bool IsAppropriateEndTag()
	{
		if (lastStartTagName == null)
		{
			return false;
		}
		var content = currentTag.GetName();
		return string.Equals(content, lastStartTagName);
	}
	/// <summary>
	/// Acknowledges a self-closing start tag, so the next NextToken call does not report an error
	/// about it.
	/// </summary>
	public void EnableResume()
	{
		selfClosingAcknowledged = true;
	}
	/// <summary>
	/// This method and the three below hand mark handling straight to the scanner without touching
	/// tokenizer state.
	/// </summary>
	public void MarkReader()
	{
		scanner.MarkPosition();
	}
	public void ResetReader()
	{
		scanner.ClearMark();
	}
	/// <summary>
	/// InsertAtMark receives the string unchanged; the state machine sees its effect only through
	/// later scanner reads.
	/// </summary>
	public void ConsumeString(string str)
	{
		scanner.InsertAtMark(str);
	}
	public void ReleaseReader()
	{
		scanner.Reset();
	}
}
