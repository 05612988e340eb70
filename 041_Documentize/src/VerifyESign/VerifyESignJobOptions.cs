using Documentize.Plugin.Shared;

namespace Documentize.VerifyESign;

// Takes no options; the task is identified by its task ID alone.
public sealed class VerifyESignJobOptions { }
