/*
 * Command telegram that carries one EIB message: a source address, a target address and a data
 * string. These are stored as the EAF, EAT and D parameters of the command data. Building for
 * sending fixes the code to DEIB and the channel to 0. Parsing lets the base constructor fill the
 * parameter table and then reads all three values from it. DEIB has four characters, so the base
 * Category property reports Unknown for it.
 */
namespace KissNetData.Command
{
    public class KissNetCommandDataEib : KissNetCommandTelegram
    {
        public const string Prefix = "DEIB";

        // specific params
        protected const string PrefixEibAddressFrom = "EAF";
        protected const string PrefixEibAddressTo = "EAT";
        protected const string PrefixEibData = "D";

        // properties
        private string _eibAddressFrom;
        private string _eibAddressTo;
        private string _eibData;

        public KissNetCommandDataEib(string addressFrom, string addressTo, string eibAddressFrom, string eibAddressTo,
            string eibData) :
            base(addressFrom, addressTo)
        {
            CommandCode = Prefix;
            // Channel 0 keeps the base class from adding a CH parameter, so the body is
            // "|DEIB|EAF=..|EAT=..|D=..".
            Channel = 0;
            EibAddressFrom = eibAddressFrom;
            EibAddressTo = eibAddressTo;
            EibData = eibData;
        }

        public KissNetCommandDataEib(string data) : base(data)
        {
            try
            {
                // All three parameters are required, and keys are matched without regard to case.
                // If one is missing, GetCommandData throws and the whole parse fails with the
                // wrapped exception below.
                _eibAddressFrom = GetCommandData(PrefixEibAddressFrom);
                _eibAddressTo = GetCommandData(PrefixEibAddressTo);
                _eibData = GetCommandData(PrefixEibData);
            }
            catch (System.Exception e)
            {
                throw new KissNetException("Unable to create KissNetCommandEibData", e);
            }
        }

        public string EibAddressFrom
        {
            get { return _eibAddressFrom; }
            set { _eibAddressFrom = value; }
        }

        public string EibAddressTo
        {
            get { return _eibAddressTo; }
            set { _eibAddressTo = value; }
        }

        public string EibData
        {
            get { return _eibData; }
            set { _eibData = value; }
        }

        public override void PrepareDataBody()
        {
            // Starts from empty so that repeated calls rebuild the same text instead of appending
            // to the previous result.
            CommandData = string.Empty;
            CommandData += "|" + PrefixEibAddressFrom + "=" + EibAddressFrom;
            CommandData += "|" + PrefixEibAddressTo + "=" + EibAddressTo;
            CommandData += "|" + PrefixEibData + "=" + EibData;
            base.PrepareDataBody();
        }

        public override string ParamsAsString
        {
            get
            {
                var result = base.ParamsAsString;
                result += "eibAddressFrom=" + EibAddressFrom + ", ";
                result += "eibAddressTo=" + EibAddressTo + ", ";
                result += "eibData=" + EibData;
                return result;
            }
        }

        public override string TypeAsString
        {
            get { return "Command EibData"; }
        }
    }
}
