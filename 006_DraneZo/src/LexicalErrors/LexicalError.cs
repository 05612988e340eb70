/*
 * Exception for lexer failures that carries an integer code next to its message. The long
 * constructor builds the message from position data through BuildErrorMessage, which uses
 * EscapeString to make the offending character and the preceding text printable. The ErrorCode
 * statics name codes 0 to 3, but the constructors do not check them, so any int may be passed.
 */
using System;
using System.Text;

namespace LexicalErrors
{
	internal class LexicalError : Exception {

		/// <summary>
		/// Stays 0 when the parameterless constructor is used, which equals ErrorCodeNone.
		/// </summary>
		int errorCode;

		public LexicalError()
		{
		}

		public LexicalError(String message,int code) : base(message) {

			errorCode = code;
		}

		public LexicalError(bool eofSeen,int lexicalState,int errorLine,int errorColumn,String errorAfter,char currentChar, int code) : this(BuildErrorMessage(eofSeen,lexicalState,errorLine,errorColumn,errorAfter,currentChar),code)
		{
		}

		public static int ErrorCodeNone = 0;
		public static int ErrorCodeLexical = 1;
		public static int ErrorCodeSyntax = 2;
		public static int ErrorCodeSemantic = 3;

		public static String EscapeString (String text) {
			StringBuilder strBuf = new StringBuilder();
			for (int i=0;i<text.Length;i++) {
				switch(text[i]) {
					case (char)0 :
						continue;
					case '\n' :
						strBuf.Append("\\n");
						continue;
					case '\t' :
						strBuf.Append("\\t");
						continue;
					case '\b' :
						strBuf.Append("\\b");
						continue;
		  			case '\r' :
						strBuf.Append("\\r");
						continue;
					case '\f' :
						strBuf.Append("\\f");
						continue;
					case '\\' :
						strBuf.Append("\\\\");
						continue;
					case '\'' :
						strBuf.Append("\\\'");
						continue;
					case '\"' :
						strBuf.Append("\\\"");
						continue;
					default :
			  			char c;
						if (((c=text[i])<0x20) || (c>'~')) {
							String s = "0000" + ((int)c).ToString("X");
							strBuf.Append("\\u" +s.Substring(s.Length - 4, 4));
					  	} else {
							strBuf.Append(c);
				  		}
				  continue;
				}
	  		}
			return strBuf.ToString();
		}

		protected static String BuildErrorMessage(bool eofSeen,int lexicalState,int errorLine, int errorColumn,String errorAfter,char currentChar) {
		   // With eofSeen true the character is replaced by <EOF>; otherwise it is shown escaped
		   // together with its numeric code, e.g. a tab prints as "\t" (9).
		   return "Lexical error at line " + 
					  errorLine + ", column " + 
					  errorColumn + ".  Encountered: " + 
					  (eofSeen ? "<EOF> " : ("\"" + EscapeString(string.Empty + currentChar) + "\"" + " (" + (int)currentChar + "), ")) +
					  "after : \"" + EscapeString(errorAfter) + "\"";
		}

	   public override string Message
	   {				
		   get
		   {
			   return base.Message;
		   }
	   }
	}
}
