/// <summary>
/// Seven game modes, numbered 0 to 6 in order, from Casual to Showcase.
/// </summary>
public enum OyunMode
{
    Casual,
    Competitive,
    Surf,
    Parkour,
    Infinite,
    Speedrun,
    Showcase
}
