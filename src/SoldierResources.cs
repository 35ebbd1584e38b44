namespace Soldier
{
    /// <summary>
    /// Texts that the events' property attributes name; a constant, since attributes need one.
    /// </summary>
    public static class SoldierResources
    {
        public const string CategoryEventData = "Event data";
    }
}
