/*
 * Builds an element tree from an XmlNode. Each non-text child becomes a new XmlTextElement that is
 * linked and added before it loads recursively. Text children set the text, so the last one wins.
 */
using System.Xml;

internal sealed class XmlTextElement : ChildNode5 {
	private string text;

	internal string GetText() {
		return text;
	}

	internal void SetText(string A_1) {
		text = A_1;
	}

	public override ChildNode5 CreateInstance() {
		return new XmlTextElement();
	}

	internal override bool IsContainer() {
		return true;
	}

	internal void LoadFromXml(XmlNode A_1) {
		if (A_1 == null) {
			return;
		}
		cfpo(A_1.LocalName);
		foreach (XmlNode childNode in A_1.ChildNodes) {
			if (!(childNode is XmlText)) {
				XmlTextElement element = new XmlTextElement();
				element.cfpq(this);
				cfpr().gfwn(element);
				element.LoadFromXml(childNode);
				continue;
			}
			SetText(childNode.Value);
		}
	}
}
