/// <summary>
/// Sandik cesitleri, degersizden degerliye.
/// </summary>
public enum ChestType
{
    WoodChest,
    SilverChest,
    GoldChest,
    JadeChest,
    CrimsonChest,
    LegendaryChest
}
