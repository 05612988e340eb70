/// <summary>
/// Holds an ICC color as a profile name and a number list, exposed under the DOM name SVGICCColor.
/// Setting the profile checks read-only state through an error helper before storing it and raising
/// a change notification. Clone copies the profile and clones the list.
/// </summary>
[Scriptable]
[DomName ("SVGICCColor")]
internal sealed class SvgIccColor : ICloneableValue
{
	private string colorProfileValue;
	private readonly SVGNumberList colors;
	internal SvgIccColor (string profile, SVGNumberList colors)
	{
		colorProfileValue = profile;
		this.colors = colors;
	}

	[DomName ("colorProfile")]
	internal string ColorProfile {
		get {
			return colorProfileValue;
		}
		set {
			if (IsReadOnly ())
				ErrorHelper.ThrowErrorCode7 ();
			colorProfileValue = value;
			BrushBase4.AnimationUtil.NotifyChanged (this, StringTable5.Lookup (-844916127));
		}
	}

	[DomName ("colors")]
	internal SVGNumberList Colors {
		get {
			return colors;
		}
	}

	internal override object Clone ()
	{
		return new SvgIccColor (colorProfileValue, (SVGNumberList)colors.Clone ());
	}
}
