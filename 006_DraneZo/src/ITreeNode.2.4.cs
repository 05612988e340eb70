using System; internal interface ITreeNode { ITreeNode GetParent(); void SetParent(ITreeNode parent); ITreeNode GetNext(); void SetNext(ITreeNode next); void Attach(uui owner); }
