/// <summary>
/// Four map choices, each stored as its position, with Columns as 0.
/// </summary>
public enum InfiniteMap
{
    Columns,
    Helena,
    Cyberpunk,
    Lava
}
