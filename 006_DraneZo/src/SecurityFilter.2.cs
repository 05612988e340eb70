/// <summary>
/// Passes every message on to the inner sink. Before that it lowers to Suppressed those from
/// IRecordWriter sources whose looked-up boolean property is true while settings are disabled, and
/// those from ItemAdjuster sources whose property is true regardless of settings. Sources match by
/// type-name prefix, and the property must unbox to bool.
/// </summary>
internal sealed class SecurityFilter : IMessageSink
{
	private IMessageSink inner;

	private ColorValue4 settings;

	public SecurityFilter(IMessageSink inner, ColorValue4 settings)
	{
		this.inner = inner;
		this.settings = settings;
	}

	private static string writerTypeName = typeof(IRecordWriter).FullName;

	private static string adjusterTypeName = typeof(ItemAdjuster).FullName;

	public void Deliver(DiagnosticEvent message)
	{
		bool flag = message.GetSource().StartsWith(SecurityFilter.writerTypeName);
		if (flag)
		{
			bool flag2 = (bool)message.GetProperty(StringTable5.Lookup(-843584114));
			if (flag2)
			{
				bool flag3 = !this.settings.IsEnabled();
				if (flag3)
				{
					message.SetSeverity(MessageSeverity.Suppressed);
				}
			}
		}
		else
		{
			bool flag4 = message.GetSource().StartsWith(SecurityFilter.adjusterTypeName);
			if (flag4)
			{
				bool flag5 = (bool)message.GetProperty(StringTable5.Lookup(-843584114));
				if (flag5)
				{
					message.SetSeverity(MessageSeverity.Suppressed);
				}
			}
		}
		this.inner.Deliver(message);
	}
}
