' Put in front of the Compliance Kit's event handlers while it is being upgraded: cancels the
' operation so that no handler runs against a half-installed Compliance Kit.
Err.Raise MFScriptCancel, "The Compliance Kit is being upgraded. Please try again when the upgrade is complete."
