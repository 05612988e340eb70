/// <summary>
/// This fluent builder step hands the label to cxiu and returns the same builder for chaining.
/// </summary>
internal sealed class LabelledElement : uad {
	internal sealed class LabelBuilder : BuilderContext.kmh<LabelledElement>
	{
		public global::LabelledElement.LabelBuilder SetLabel(string label)
		{
			cxiu.__nec469c8a50af211113e50938(label);
			return this;
		}
	}
}
