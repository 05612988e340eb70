using System.Collections.Generic;
using System.Text;

internal sealed class Channel {
	                                    float value;

                       List<IVisitorSink> items    =     new List<IVisitorSink>();
	                                    bool enabled;

public Channel() {
	}

	public float GetValue() {
		return this.value;
	}

	public void SetValue(float a) {
		this.value = a;
	}

	public void SetEnabled(bool a) {
		this.enabled = a;
	}

	public List<IVisitorSink> GetItems() {
		return this.items;
	}
	/// <summary>
	/// Concatenates the sinks' text with no separator. It throws once Release has cleared the list.
	/// </summary>
	public override string ToString() {
		IVisitorSink sink = default(IVisitorSink);
		StringBuilder stringBuilder = new StringBuilder();
		foreach (IVisitorSink current in this.items) {
			sink = current;
			stringBuilder.Append(sink.ToString());
		}
		return stringBuilder.ToString();
	}

	/// <summary>
	/// Disposes every sink, then drops the list. After this, GetItems returns null and a second
	/// call does nothing.
	/// </summary>
	internal void Release() {
		if (this.items == null) {
			return;
		}
		foreach (IVisitorSink sink in this.items) {
			sink.Dispose();
		}
		this.items.Clear();
		this.items = null;
	}
}
