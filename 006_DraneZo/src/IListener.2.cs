using System; internal interface IListener { void Subscribe(mxm handler); void Unsubscribe(mxm handler); }
