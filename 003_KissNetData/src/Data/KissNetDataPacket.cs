/*
 * Represents one chunk of a file transfer, carrying its byte offset, its length and the bytes as
 * Base64. On receipt, the parameters are read in the order O, L, D from the data section the base
 * class left behind, and the stated length is checked against the decoded bytes. On sending,
 * PrepareDataBody fills DataData and the base class places it after the data code and filename.
 */
using System;

namespace KissNetData.Data
{
    public class KissNetDataPacket : KissNetDataTelegram
    {
        public const string Prefix       = "P";
        public const string PrefixOffset = "O";
        public const string PrefixLength = "L";
        public const string PrefixData   = "D";

        /// <summary>
        /// _dataSize holds only the received L value, used for the check; on sending, the length is
        /// taken from DataBytes.
        /// </summary>
        private int _offset;
        private int _dataSize;
        private byte[] _dataBytes;

        public KissNetDataPacket(string addressFrom, string addressTo, string filename, int offset, byte[] dataBytes) : base(addressFrom, addressTo, filename)
        {
            DataCode = Prefix;
            Offset = offset;
            DataBytes = dataBytes;
        }

        public KissNetDataPacket(string data) : base(data)
        {
            try
            {
                // Parameters are read from s in the same order PrepareDataBody writes them; offset
                // or length text that does not parse becomes 0.
                string s = DataData;
                int.TryParse(GetNextParam(PrefixOffset, ref s, true), out _offset);
                int.TryParse(GetNextParam(PrefixLength, ref s, true), out _dataSize);
                string dataString = GetNextParam(PrefixData, ref s, true);
                _dataBytes = Convert.FromBase64String(dataString);
                // For example, L=3 with D=AQID decodes to bytes 01 02 03 and passes; L=4 with the
                // same data is rejected.
                if (_dataSize != _dataBytes.Length) 
                    throw new KissNetException("Data size and length of data do not match");
            }
            catch (Exception e)
            {
                throw new KissNetException("Unable to create KissNetData", e);
            }
        }

        public int Offset
        {
            get => _offset;
            set => _offset = value;
        }

        public byte[] DataBytes
        {
            get => _dataBytes;
            set => _dataBytes = value;
        }

        /// <summary>
        /// For offset 0 and bytes 01 02 03 this gives "|O=0|L=3|D=AQID".
        /// </summary>
        public override void PrepareDataBody()
        {
            DataData = "|" + PrefixOffset + "=" + Offset;
            DataData += "|" + PrefixLength + "=" + DataBytes.Length;
            DataData += "|" + PrefixData + "=" + Convert.ToBase64String(_dataBytes);
            base.PrepareDataBody();
        }

        public override string TypeAsString => "Data Packet";
    }
}
