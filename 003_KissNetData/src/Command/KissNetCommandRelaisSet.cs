/*
 * Command telegram that switches one relay channel on or off, sent as LRSET with ST set to 1 or 0.
 * For channel 2 switched on, the body is "|LRSET|CH=2|ST=1".
 */
namespace KissNetData.Command
{
    public class KissNetCommandRelaisSet : KissNetCommandTelegram
    {
        public const string Prefix = "LRSET";

        // specific params
        protected const string PrefixState = "ST";

        // properties
        private bool _state;

        public KissNetCommandRelaisSet(string addressFrom, string addressTo, int channel, bool state) : base(
            addressFrom, addressTo)
        {
            CommandCode = Prefix;
            Channel = channel;
            State = state;
        }

        public KissNetCommandRelaisSet(string data) : base(data)
        {
            try
            {
                // ST is required, and only the text "1" reads as on; anything else gives off.
                var s = GetCommandData(PrefixState);
                _state = s == "1";
            }
            catch (System.Exception e)
            {
                throw new KissNetException("Unable to create KissNetCommandRelaisSet", e);
            }
        }

        public bool State
        {
            get { return _state; }
            set { _state = value; }
        }

        public override void PrepareDataBody()
        {
            CommandData = string.Empty;
            CommandData += "|" + PrefixState + "=" + (State ? "1" : "0");
            base.PrepareDataBody();
        }

        public override string ParamsAsString
        {
            get
            {
                var result = base.ParamsAsString;
                result += "State=" + State;
                return result;
            }
        }

        public override string TypeAsString
        {
            get { return "Command RelaisSet"; }
        }
    }
}
