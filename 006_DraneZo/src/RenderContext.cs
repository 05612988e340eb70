/// <summary>
/// Holds a model, layout, enabled flag, theme and host for rendering. The constructor stores them
/// through the setters, each can be replaced later, and nothing is checked, so nulls are kept as
/// given.
/// </summary>
internal sealed class RenderContext
{
	private EventBinding model;

	private Layout3 layout;

	private bool enabled;

	private Theme theme;

	private Host host;

	public RenderContext(EventBinding model, Layout3 layout, bool enabled, Theme theme, Host host)
	{
		SetModel(model);
		SetLayout(layout);
		SetEnabled(enabled);
		SetTheme(theme);
		SetHost(host);
	}

	internal EventBinding GetModel()
	{
		return model;
	}

	internal void SetModel(EventBinding value)
	{
		model = value;
	}

	internal Layout3 GetLayout()
	{
		return layout;
	}

	internal void SetLayout(Layout3 value)
	{
		layout = value;
	}

	internal bool GetEnabled()
	{
		return enabled;
	}

	internal void SetEnabled(bool value)
	{
		enabled = value;
	}

	internal Theme GetTheme()
	{
		return theme;
	}

	internal void SetTheme(Theme value)
	{
		theme = value;
	}

	internal Host GetHost()
	{
		return host;
	}

	internal void SetHost(Host value)
	{
		host = value;
	}
}
