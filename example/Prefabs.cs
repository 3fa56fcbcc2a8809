namespace Example
{
    // The Resources prefabs that the scripts load by name.
    public static class Prefabs
    {
        public static void Register()
        {
            PlayerPrefabs.Register();
            WorldPrefabs.Register();
        }
    }
}
