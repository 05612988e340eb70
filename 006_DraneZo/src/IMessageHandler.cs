/// <summary>
/// Handles a single ParseRuleBase passed to it.
/// </summary>
internal interface IMessageHandler {
void Handle(ParseRuleBase p0);
}
