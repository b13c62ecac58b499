/*
 * Command telegram with code YNWCF that can only be built from received text and adds no
 * parameters of its own.
 */
namespace KissNetData.Command
{
    public class KissNetCommandNetworkSettingsSet : KissNetCommandTelegram
    {
        public const string Prefix = "YNWCF";

        public KissNetCommandNetworkSettingsSet(string data) : base(data)
        {
        }
    }
}
