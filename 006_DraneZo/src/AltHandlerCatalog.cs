using System;

[Serializable]
internal partial class AltHandlerCatalog : Handler
{
}
