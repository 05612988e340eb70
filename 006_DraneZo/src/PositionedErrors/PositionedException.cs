/*
 * ReportedException that also records a context name. The name is either set directly or taken
 * from a ParseContext by CaptureContext, which also copies the error location.
 */
using ReportedErrors;

namespace PositionedErrors
{
	internal class PositionedException : ReportedException
	{
		private string contextName;

		public PositionedException(string message)
			: base(message)
		{
		}

		public void CaptureContext(ParseContext context)
		{
			CopyLocation(context.method_3().method_0().method_1());
			contextName = context.method_4().method_17();
		}

		public void SetContextName(string name)
		{
			contextName = name;
		}
	}
}
