using System;

[Serializable]
internal partial class HandlerCatalog : Handler
{
}
