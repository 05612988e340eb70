using System.Runtime.CompilerServices; using System; internal interface INodeList : INode, vnf, INodeCollection { INode this[string name] { get; } bis[] ToArray(); void Add(string name); }
