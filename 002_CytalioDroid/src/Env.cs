namespace Cytalio.Droid
{
    /// <summary>
    /// The server environment App sets into Config.ENV; RELEASE selects production in
    /// Config.GetEnvVar.
    /// </summary>
    public static class Env
    {
        public const int RELEASE = (int)AppEnv.TYPE.PRODUCTION;
    }

    /// <summary>
    /// Analytics item ids for events that have no idea or comment behind them.
    /// </summary>
    public static class EventType
    {
        public const int User = 0;
    }
}
