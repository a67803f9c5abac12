/// <summary>
/// Signed route direction: Left is -1, Right is 1, and Unknown is 0, which is also the default.
/// </summary>
public enum RouteDirection
{
    Left = -1,
    Right = 1,
    Unknown = 0
}
