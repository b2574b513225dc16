/// <summary>
/// Ten map choices, numbered 0 to 9 in order, with Careful first.
/// </summary>
public enum SpeedrunMap
{
    Careful,
    Mood,
    Serenity,
    Ether,
    Fearless,
    Niwa,
    Blocks,
    Pillar,
    Starlight,
    MoodNight
}
