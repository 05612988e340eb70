using System;
using System.IO;

[Serializable]
internal sealed class StreamCommand : Command2
{
	private bool initialized = false;

	public StreamCommand()
	{
		if (!initialized)
		{
			InitializeArgumentTypes();
			initialized = true;
		}
	}

	private void InitializeArgumentTypes()
	{
		this.coxn = new Type[] { typeof(TextSegment6), typeof(TextSegment6) };
	}

	/// <summary>
	/// Gets the command name.
	/// </summary>
	/// <returns>command name.</returns>
	public override string GetCommandName()
	{
		return StringTable5.Lookup(-844749243);
	}

	/// <summary>
	/// Performs the command.
	/// </summary>
	/// <param name="stack">evaluation stack.</param>
	/// <returns>always true.</returns>
	public override bool Execute(EvalStack stack)
	{
		// The two strings are read in this order, the first into filepath and the second into
		// mode.
		String filepath = stack.PeekAsArrayRef().GetString();
		String mode = stack.PeekAsArrayRef().GetString();
		try{
			if (mode.Equals(StringTable5.Lookup(-845027937)))
			{
				// Standard input is wrapped with the flag false; the standard output and error
				// branches pass no flag.
				stack.Push(new DocumentStream(Console.OpenStandardInput(), false));
			}
			else if (mode.Equals(StringTable5.Lookup(-845027934)))
			{
				stack.Push(new OutputStreamResult(Console.OpenStandardOutput()));
			}
			else if (mode.Equals(StringTable5.Lookup(-845027916)))
			{
				stack.Push(new OutputStreamResult(Console.OpenStandardError()));
			}
			else if (mode.Equals(StringTable5.Lookup(-845027770)) || mode.Equals(StringTable5.Lookup(-845027754)))
			{
				// These two mode values write a message to standard error and report an error on
				// the stack instead of pushing a stream.
				Console.Error.WriteLine(StringTable5.Lookup(-845027743));
				DocumentItem.ReportError(stack, new EmptyResultMarker());
			}
			else
			{
				bool isAppend = filepath.Length > 1 && filepath[1] == '+';
				// A first character of 'w' or 'a' selects an output stream, and only 'a' passes
				// true to it. Any other first character opens a DocumentStream on mode.
				bool isWrite = filepath.Length > 0 && filepath[0] == 'w';
				bool isRead = filepath.Length > 0 && filepath[0] == 'a';

				if (!(isAppend))
				{
					if (isWrite || isRead)
					{
						stack.Push(new OutputStreamResult(mode, isRead, stack.__n10429a5588449eeca357ca7d()));
					}
					else
					{
						stack.Push(new DocumentStream(mode));
					}
				}
				else if (isWrite || isRead)
				{
					stack.Push(new OutputStreamResult(mode, isRead, stack.__n10429a5588449eeca357ca7d()));
				}
				else
				{
					stack.Push(new DocumentStream(mode));
				}

			}
		}catch (FileNotFoundException){
			DocumentItem.ReportError(stack, new FileNotFoundResult());
		}catch (IOException){
			DocumentItem.ReportError(stack, new LabelProvider4());
		}

		return true;
	}
}
