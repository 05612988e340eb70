using System; internal interface IObjectSink { void Receive(object item); }
