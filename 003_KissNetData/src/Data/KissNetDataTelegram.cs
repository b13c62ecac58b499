/*
 * Acts as the base for file-transfer telegrams. It splits the body into a data code, a filename
 * and the remaining DataData text that subclasses parse or fill. Subclasses set DataData in their
 * PrepareDataBody and then call this one, which builds DataBody as "|code|F=filename" followed by
 * DataData.
 */
using System;

namespace KissNetData.Data
{
    public class KissNetDataTelegram : KissNetTelegram
    {
        public const string Prefix = "D";
        public const string PrefixFilename = "F";

        private string _dataCode;

        private string _filename;
        private string _dataData;

        public KissNetDataTelegram(string addressFrom, string addressTo, string filename) : base(addressFrom, addressTo)
        {
            Type = Enums.TelegramType.Data;
            Filename = filename;
        }

        public KissNetDataTelegram(string data) : base(data)
        {
            try
            {
                // The first value up to "|" is the data code, then the F parameter is read, and
                // whatever remains of s is kept as DataData for the subclass constructor to parse.
                string s = DataBody;
                DataCode = GetNextValue(ref s, "|", true);
                Filename = GetNextParam(PrefixFilename, ref s, true);
                DataData = s;
            }
            catch (Exception e)
            {
                throw new KissNetException("Unable to create KissNetData", e);
            }
        }

        public string DataCode
        {
            get => _dataCode;
            set => _dataCode = value;
        }

        public string Filename
        {
            get => _filename;
            set => _filename = value;
        }

        public string DataData
        {
            get => _dataData;
            set => _dataData = value;
        }

        public override void PrepareDataBody()
        {
            // For example, code P, filename a.bin and DataData "|O=0|L=3|D=AQID" give
            // "|P|F=a.bin|O=0|L=3|D=AQID".
            DataBody = "|" + DataCode + "|" + PrefixFilename + "=" + Filename + DataData;
        }
    }
}
