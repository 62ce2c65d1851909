/// <summary>
/// Kind of queue a ManifestValue stands for, fixed when it is parsed.
/// </summary>
public enum ManifestAttribute
{
    NonError,
    Error,
    Audit,
    Type
}
