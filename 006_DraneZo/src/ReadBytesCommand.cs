/*
 * Stack command that fills a byte buffer from a source stream, pushing the filled part and a flag
 * telling whether the whole buffer was filled.
 */
using System;
using System.Drawing.Drawing2D;
using System.Linq;
using System.Web;
using System.IO;

[Serializable]
internal sealed class ReadBytesCommand : Command2
{
	 private bool initialized;

	 public ReadBytesCommand()
	 {
		if (!initialized)
		{
			InitializeOperandTypes();
			initialized = true;
		}
	 }

	 
	 public override string GetName()
	 {
		return StringTable5.Lookup(-845022291);
	 }

	 
	 private void InitializeOperandTypes()
	 {
		coxn = new System.Type[] {typeof(Directive), typeof(TextSegment6)};
	 }

	 
	 public override bool Execute(EvalStack stack)
	 {
		TextSegment6 buffer = stack.PeekAsArrayRef();
		Directive source = stack.PeekAsEventValue();
		// An empty buffer is an error, and nothing is read.
		if (buffer.GetCount() <= 0)
		{
			DocumentItem.ReportError(stack, new DisplayNameProvider());
		}
		else
		{
			try
			{
				System.IO.Stream input = new FlateDecoder(((DocumentStream)source).__n7459589e0b68beeb1227b0ca(), true);
				for (int index = 0; index < buffer.GetCount(); index++)
				{
					int value = input.ReadByte();
					// At end of stream, the bytes read so far are pushed with false: a 4-byte
					// buffer over 2 remaining bytes pushes a 2-byte slice.
					if (value < 0)
					{
						stack.Push((DocumentItem)buffer.Slice(0, index));
						stack.Push(false);
						return true;
					}

					buffer.SetCharAt(index, value & 255);
				}

				stack.Push((DocumentItem)buffer.Tail(0));
				stack.Push(true);
			}
			catch (System.IO.IOException)
			{
				DocumentItem.ReportError(stack, new ErrorInfo());
			}
			catch (System.InvalidCastException)
			{
				// Raised when the source is not a DocumentStream.
				DocumentItem.ReportError(stack, new NamedPlaceholder());
			}
		}

		return true;
	 }
}
