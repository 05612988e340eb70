/*
 * Defines a script-visible input event that carries text data and a composing flag. Create looks
 * up the event type name and hands the init dictionary to CreateFromInit. CreateFromInit marks the
 * init as trusted before the private constructor copies the data and composing values into
 * properties that callers can read but not set.
 */
using System.Collections.Generic;
using System.Runtime.InteropServices;

[ComVisible(true)]
[Scriptable]
[DomName("InputEvent")]
[Priority(PriorityLevel.UserInput)]
internal sealed class InputEvent : UiEvent
{
	private string data;
	
	private bool isComposing;
	
	private InputEvent(string type, InputEventInit init) : base(type, (IDictionary<string, object>)init)
	{
		Data = init.GetData();
		IsComposing = init.GetIsComposing();
	}
	
	internal static DomEvent Create(InputEventInit init)
	{
		string type = StringTable5.Lookup(-844873387);
		InputEventInit eventInit = init;
		return CreateFromInit(type, eventInit);
	}
	
	internal static DomEvent CreateFromInit(string type, InputEventInit init)
	{
		// This has to run before construction, because the base constructor receives the same init
		// dictionary.
		init.SetIsTrusted(true);
		return new InputEvent(type, init);
	}
	
	[DomName("data")]
	public string Data
	{
		get
		{
			return data;
		}
		private set
		{
			data = value;
		}
	}
	
	[DomName("isComposing")]
	public bool IsComposing
	{
		get
		{
			return isComposing;
		}
		private set
		{
			isComposing = value;
		}
	}
	
	internal sealed class InputEventInit : UiEvent.EventInit
	{
		/// <summary>
		/// Both setters store into the base init dictionary under a looked-up key, which the
		/// constructor later reads back through GetData and GetIsComposing.
		/// </summary>
		public void SetData(string value)
		{
			((UiEvent.EventInit)this)[StringTable5.Lookup(-844757998)] = value;
		}
		
		public void SetIsComposing(bool value)
		{
			((UiEvent.EventInit)this)[StringTable5.Lookup(-845009989)] = value;
		}
	}
}
