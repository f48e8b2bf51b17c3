/// <summary>
/// Three-valued enum in which None is zero and so the default for any unset field.
/// </summary>
public enum DialougeType
{
    None,
    Normal,
    Door,
}
