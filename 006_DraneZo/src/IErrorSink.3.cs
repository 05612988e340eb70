using System; internal interface IErrorSink : jae { void OnIOError(object sender, System.IO.IOException exception); void OnCode(object sender, int code); }
