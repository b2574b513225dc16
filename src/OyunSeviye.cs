/// <summary>
/// Two levels with explicit values: Easy is 0 and Normal is 1.
/// </summary>
public enum OyunSeviye
{
    Easy = 0,
    Normal = 1
}
