/// <summary>
/// Internal enums for license edition, type and result, deployment environment, response format and
/// hash algorithm, each numbered from zero.
/// </summary>
internal enum LicenseEdition
{
    Professional = 0,
    Enterprise = 1,
}

internal enum EnvironmentKind
{
    Development = 0,
    QA = 1,
    Stage = 2,
    Production = 3,
}

internal enum LicenseType
{
    Evaluation = 0,
    Paid = 1,
}

internal enum LicenseResult
{
    Evaluation = 0,
    Licensed = 1,
}

internal enum ResponseFormat
{
    Xml = 0,
    Json = 1,
}

internal enum HashKind
{
    Sha1 = 0,
    Sha256 = 1,
}
