/*
 * Base parser error that records where recognition failed. The main constructor reads the current
 * token type and then, depending on the kind of input stream, the current token with its line and
 * column (token streams), the current tree node and its token (tree inputs, via
 * InitializeFromTreeNode), or the lookahead value with the stream's own position (character
 * streams). GetUnexpectedType reads from the source that matches the same stream kind, and the
 * subclasses' ToString methods rely on it. With null input every field keeps its default.
 */
using System;
using ParserErrors;
using ParseFailures;

namespace ParseFailures
{
	internal class RecognitionError: System.Exception {
		/** Input the error was raised on. */
		[NonSerialized()]
		protected IInputStream inputStream = null;

		/** Type of input element */
		protected int TokenType;

		/** Token that was current when the error occurred. */
		protected IToken currentToken = null;

		/** Tree node that was current when the error occurred. */
		protected Object MatchedItem = null;

		/** Set when line and column were taken from a preceding token and are approximate. */
		public bool Recovered = false;

		/** Lookahead value of the input when the error occurred. */
		protected int LookaheadType;

		/** Line at which the error occurred. */
		protected int Line;

		/** Column at which the error occurred. */
		protected int Column;


		public RecognitionError() 
	: this(null, (Exception)null, null)
	{
		}

		public RecognitionError(IInputStream input)
	: this(null, (Exception)null, input)
	{
		}
		/// <summary>
		/// If an input is both a token stream and a tree input, the tree branch runs second and its
		/// Line and Column overwrite the token values.
		/// </summary>
		public RecognitionError( string message,  System.Exception innerException,  IInputStream input) : base(message, innerException) {
			this.inputStream = input;
			if (input == null) {
				return;
			}
			TokenType = input.imethod_3();
			if (input is ITokenStream) {
				this.currentToken = ((ITokenStream) input).imethod_8(1);
				this.Line = currentToken.imethod_2();
				this.Column = currentToken.imethod_4();
			}
			if (input is ITreeInput) {
				InitializeFromTreeNode(input);
			}
			else if (input is ICharStream) {
				this.LookaheadType = input.imethod_1(1);
				Line = ((ICharStream) input).imethod_8();
				Column = ((ICharStream) input).imethod_9();
			}
			else {
				this.LookaheadType = input.imethod_1(1);
			}
		}


		[System.Runtime.CompilerServices.SpecialName]
		public IToken GetToken() {
			return currentToken;
		}
		[System.Runtime.CompilerServices.SpecialName]
		public Object GetMatchedItem() {
			return MatchedItem;
		}
		[System.Runtime.CompilerServices.SpecialName]
		public int GetLookaheadType() {
			return LookaheadType;
		}
		[System.Runtime.CompilerServices.SpecialName]
		public int GetColumn() {
			return Column;
		}
		[System.Runtime.CompilerServices.SpecialName]
		public int GetLine() {
			return Line;
		}

		[System.Runtime.CompilerServices.SpecialName]
		public virtual int GetUnexpectedType() {
			int tokenType;
			if (inputStream is ITokenStream) {
				// For token streams currentToken was filled in by the constructor, so its type is
				// what was found.
				tokenType = currentToken.imethod_0();
			} else if (inputStream is ITreeInput) {
				ITreeInput nodeStream = (ITreeInput) inputStream;
				ITreeAdaptor adaptor = nodeStream.imethod_8();
				tokenType = adaptor.imethod_8(MatchedItem);
			} else {
				tokenType = LookaheadType;
			}

			return tokenType;
		}

	/// <summary>
	/// Tries in turn the node's token, then an IPositioned node, and finally a token built from the
	/// adaptor's type and text.
	/// </summary>
	protected void InitializeFromTreeNode( IInputStream stream) {
		ITreeInput input = (ITreeInput) stream;
        this.MatchedItem = input.imethod_9(1);
        ITreeAdaptor adaptor = input.imethod_8();
        IToken token = adaptor.imethod_10(MatchedItem);
        if (token != null) {
            this.currentToken = token;
            // A token with no line (0 or less) takes its position from the nearest earlier node
            // whose token has a line, scanning back with offsets -1, -2 and so on; if none is
            // found, Line and Column keep their earlier values and Recovered stays false.
            if (token.imethod_2() <= 0) {
                // find the previous token that carries line info
                int i = -1;
                Object previousNode = input.imethod_9(i);
                while (previousNode != null) {
                    IToken previousToken = adaptor.imethod_10(previousNode);
                    if (previousToken != null && previousToken.imethod_2() > 0) {
                        this.Line = previousToken.imethod_2();
                        this.Column = previousToken.imethod_4();
                        this.Recovered = true; // static info not exact, it's approximate
                        break;
                    }
                    i--;
                    previousNode = input.imethod_9(i);
                }
            }
            else {
                this.Line = token.imethod_2();
                this.Column = token.imethod_4();
            }
        }
        else if (MatchedItem is IPositioned) {
            Line = ((IPositioned) MatchedItem).imethod_6();
            Column = ((IPositioned) MatchedItem).imethod_7();
            if (MatchedItem is NodeWithToken) {
                currentToken = ((NodeWithToken) MatchedItem).vmethod_3();
            }
        }
        else {
            int intType = adaptor.imethod_8(MatchedItem);
            String text = adaptor.imethod_9(MatchedItem);
            // A token is built here so that GetToken still returns a value; Line and Column are
            // left unchanged.
            this.currentToken = new TokenInfo(intType, text);
        }
	}
	}
}
