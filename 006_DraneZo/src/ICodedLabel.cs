/// <summary>
/// Getter and setter pairs for a string label and a short code.
/// </summary>
internal interface ICodedLabel{string GetLabel();void SetLabel(string label);
short GetCode();void SetCode(short code);
}
