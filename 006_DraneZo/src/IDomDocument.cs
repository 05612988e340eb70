/// <summary>
/// COM-visible DOM document contract whose single member, exposed as getElementById, returns an
/// Element6 for a string id.
/// </summary>
[System.Runtime.InteropServices.ComVisible(true)]
[InteropMarker]
[Priority(PriorityLevel.High)]
internal interface IDomDocument {
[DomName("getElementById")]
[HiddenMember]
Element6 GetElementById(string p0);
}
