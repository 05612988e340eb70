/*
 * Overloaded entry points taking a Document8, a Url or a string, optionally with a second string
 * and a ServiceHost, and always with ErrorDetails2 and FeatureToggle.
 */
#nullable disable
internal interface IDrawingFactory
{
  /// <summary>
  /// These seven overloads return Failure2 and take a trailing string after the FeatureToggle.
  /// </summary>
  Failure2 Execute(Document8 p0, ErrorDetails2 p1, FeatureToggle p2, string p3);

  Failure2 Execute(Url p0, ErrorDetails2 p1, FeatureToggle p2, string p3);

  Failure2 Execute(Url p0, ServiceHost p1, ErrorDetails2 p2, FeatureToggle p3, string p4);

  Failure2 Execute(string p0, ErrorDetails2 p1, FeatureToggle p2, string p3);

  Failure2 Execute(string p0, ServiceHost p1, ErrorDetails2 p2, FeatureToggle p3, string p4);

  Failure2 Execute(string p0, string p1, ErrorDetails2 p2, FeatureToggle p3, string p4);

  Failure2 Execute(
    string p0,
    string p1,
    ServiceHost p2,
    ErrorDetails2 p3,
    FeatureToggle p4,
    string p5);

  /// <summary>
  /// These seven mirror the inputs above without the trailing string and return a ValueHolder8 of
  /// Document8.
  /// </summary>
  ValueHolder8<Document8> Execute(Document8 p0, ErrorDetails2 p1, FeatureToggle p2);

  ValueHolder8<Document8> Execute(Url p0, ErrorDetails2 p1, FeatureToggle p2);

  ValueHolder8<Document8> Execute(Url p0, ServiceHost p1, ErrorDetails2 p2, FeatureToggle p3);

  ValueHolder8<Document8> Execute(string p0, ErrorDetails2 p1, FeatureToggle p2);

  ValueHolder8<Document8> Execute(string p0, ServiceHost p1, ErrorDetails2 p2, FeatureToggle p3);

  ValueHolder8<Document8> Execute(string p0, string p1, ErrorDetails2 p2, FeatureToggle p3);

  ValueHolder8<Document8> Execute(string p0, string p1, ServiceHost p2, ErrorDetails2 p3, FeatureToggle p4);
}
