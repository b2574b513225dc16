/// <summary>
/// Control schemes; Prefs.ControlType stores each as its int, so an unset pref reads Split.
/// </summary>
public enum ControlTypes
{
    Split,
    Standart,
    Tap,
    Autowalk,
    Joystick,
    Both
}
