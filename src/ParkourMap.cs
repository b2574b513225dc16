/// <summary>
/// Fourteen map choices, each numbered by its order, with Highline as 0.
/// </summary>
public enum ParkourMap
{
    Highline,
    Infinity,
    Iceworld,
    Safebounce,
    BeyondSpace,
    Airdrop,
    OnTheClouds,
    Alter,
    Tutorial,
    Eztrap,
    Arena,
    Skyscraper,
    TrapTest,
    Danger
}
