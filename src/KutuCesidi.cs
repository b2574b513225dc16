public enum KutuCesidi
{
    Booster,
    // The menu's knife case is the Case the case screen opens. Knife comes first, so the shared
    // value prints as "Knife" and the header reads "KNIFE CASE".
    Knife,
    Case = Knife,
    Glove,
    Spinner
}
