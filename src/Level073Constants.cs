/// <summary>
/// Tag names for room 73; balls stop on touching FLOOR_TAG.
/// </summary>
public static class Level073Constants
{
    public const string PICKABLE_TAG = "Pickable";
    public const string FLOOR_TAG = "Floor";
}
