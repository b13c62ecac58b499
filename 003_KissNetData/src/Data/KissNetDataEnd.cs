/*
 * Represents the data telegram that closes a file transfer: it sends only the code "E" and the
 * filename through the base data telegram and adds no fields of its own.
 */
namespace KissNetData.Data
{
    public class KissNetDataEnd : KissNetDataTelegram    
    {
        public const string Prefix = "E";

        public KissNetDataEnd(string addressFrom, string addressTo, string filename) : base(addressFrom, addressTo, filename)
        {
            DataCode = Prefix;
        }

        public KissNetDataEnd(string data) : base(data)
        {
        }

        public override string TypeAsString => "Data End";
    }
}
