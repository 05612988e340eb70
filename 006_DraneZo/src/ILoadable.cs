/*
 * A style sheet and media rule that is loaded from a source string and has a settable ready flag.
 */
using System;
using System.Security.Cryptography.X509Certificates;

internal interface ILoadable : IStyleSheet2, IMediaRule
{
	void Load(string source);

	Boolean IsReady { set; get; }
}
