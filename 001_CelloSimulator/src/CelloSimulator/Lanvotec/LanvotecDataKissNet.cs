/*
 * Communication-key message carrying a "kiss" string, from which KissNetTelegrams objects are
 * built. LanvotecDataConverter picks this type whenever the incoming JSON has a kiss field.
 */
using KissNetData;
using System.Runtime.Serialization;

namespace CelloSimulator.Lanvotec
{
    public class LanvotecDataKissNet : LanvotecCommunicationData
    {
        private string _kiss;
        private KissNetTelegrams _kissNetTelegrams;

        public LanvotecDataKissNet() { }

        public LanvotecDataKissNet(string manufacturerId, string productId, string deviceId, string communicationKey, string kiss) : base(manufacturerId, productId, deviceId, communicationKey)
        {
            Kiss = kiss;
        }

        [DataMember(Name = "kiss", Order = 10, EmitDefaultValue = false)]
        public string Kiss
        {
            get
            {
                return _kiss;
            }
            set
            {
                _kiss = value;
                _kissNetTelegrams = new KissNetTelegrams(value);
            }
        }

        public KissNetTelegrams KissNetTelegrams
        {
            get
            {
                // Builds a new KissNetTelegrams from the stored string on each read, rather than
                // returning the instance made in the Kiss setter.
                return new KissNetTelegrams(_kiss);
            }
        }
    }
}
