using System; internal interface INode : vnf { tob GetStyle(); bxp GetOwner(); bis GetFirstChild(); bis[] GetChildren(); bool HasChildren(); void AddChild(bis child); void AddText(string text); }
