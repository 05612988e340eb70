/// <summary>
/// Handler delegate that receives a sender object and an aom argument.
/// </summary>
internal delegate void ElementHandler(object sender, aom args);
