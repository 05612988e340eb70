/// <summary>
/// An event-style handler that takes a sender and an esl argument.
/// </summary>
internal delegate void ValueChangedHandler(object sender, esl e);
