internal interface ILabeledNode : IFontSource { string GetCopyright(); }
