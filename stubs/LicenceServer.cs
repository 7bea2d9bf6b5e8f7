// Stand-in for the licence server that UI_Register sends a registration key to. The server is not
// here, so it refuses every key.
public static class LicenceServer
{
    public static bool Register(string key)
    {
        return false;
    }
}
