public enum ControlTypes
{
    Standart,
    Tap,
    Autowalk,
    Joystick,
    Both,
    Split
}
