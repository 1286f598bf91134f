/// <summary>
/// The two directions a turn can take: left or right.
/// </summary>
public enum RotateDirection
{
    Left,
    Right
}
