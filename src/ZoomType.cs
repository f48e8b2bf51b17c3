/// <summary>
/// Single-member enum; None is zero, so every default ZoomType value is None.
/// </summary>
public enum ZoomType
{
    None,
}
