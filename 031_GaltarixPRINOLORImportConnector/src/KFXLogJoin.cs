// Join to 025's logger: where a file imports both the connector's Config.Logging namespace and
// Galtarix.Common.DORVOLINLog, the bare name Logger means the common file logger.
global using Logger = Galtarix.Common.DORVOLINLog.Logger;
