/// <summary>
/// Evaluates expressions and reports on its own state. Evaluate takes a string or an IMutableText,
/// the latter optionally with two ints, together with a double and returns a double, and
/// EvaluateChar does the same for a single char. Overloads with an out yib array also hand back an
/// array, and one void overload returns two doubles and a flag through out parameters. TryEvaluate
/// turns an aez or a string into an IMutableText and reports success as a bool. Start, Stop and
/// Reset sit beside the state queries IsStarted, IsReady, IsOpen and IsClosed, and Sin, Cos, Tan
/// and Abs are standalone numeric helpers.
/// </summary>
internal interface IExpressionEvaluator : IContentNode, PdfObject, IDocumentNode3
{
    ttt GetSettings();
    ttt GetLeft();
    ttt GetRight();
    IDocumentNode6 GetOperator();
    apv GetOptions2();
    wel GetValue();
    apv GetResult();
    wel GetOutput();
    bool IsValid();
    bool IsEmpty();
    bool IsComplete();
    void SetComplete(bool p0);
    bool IsDefined();
    bool IsNumeric();
    string GetText();
    string GetName3();
    string GetSymbol();
    double Evaluate(string p0, double p1);
    double Evaluate(string p0, double p1, out yib[] p2);
    double Evaluate(IMutableText p0, double p1);
    double Evaluate(IMutableText p0, double p1, out yib[] p2);
    void Evaluate(IMutableText p0, double p1, out double p2, out double p3, out yib[] p4, out bool p5, bool p6);
    double Evaluate(IMutableText p0, int p1, int p2, double p3);
    double Evaluate(IMutableText p0, int p1, int p2, double p3, out yib[] p4);
    double Evaluate(IMutableText p0, int p1, int p2, double p3, out yib[] p4, bool p5);
    double EvaluateChar(char p0, double p1);
    double GetTotal();
    string Format(IMutableText p0, bool p1);
    string Format(IMutableText p0);
    double Sin(double p0);
    double Cos(double p0);
    double Tan(double p0);
    double Abs(double p0);
    bool TryEvaluate(aez p0, out IMutableText p1, IEnabledState p2);
    bool TryEvaluate(string p0, out IMutableText p1, IEnabledState p2);
    ITextFormatter3 GetFormatter();
    void Start();
    void Stop();
    void Reset();
    bool IsStarted();
    bool IsReady();
    bool IsClosed();
    bool IsOpen();
}
