/*
 * Represents the data telegram that opens a file transfer, describing the kind of data, total
 * length, encoding and MD5 checksum. The string constructor reads these from the data section, in
 * the same order PrepareDataBody writes them: T, L, E, MD5. The base data telegram adds the code
 * "S" and the filename in front.
 */
using System;

namespace KissNetData.Data
{
    public class KissNetDataStart : KissNetDataTelegram
    {
        public const string Prefix = "S";

        /// <summary>
        /// Only a named constant: the constructor stores whatever encoding it is given and does not
        /// fall back to this value.
        /// </summary>
        public const string DefaultEncoding = "BASE64";

        public const string PrefixDataType = "T";
        public const string PrefixLength   = "L";
        public const string PrefixEncoding = "E";
        public const string PrefixMd5      = "MD5";

        /// <summary>
        /// Expected DataType values; DataType itself is a free string.
        /// </summary>
        public const string TypeFirmware   = "FIRMWARE";
        public const string TypeFile       = "FILE"; 

        private string _dataType;
        private long _length;
        private string _md5;
        private string _encoding;

        public KissNetDataStart(string addressFrom, string addressTo, string filename, string dataType, long length, string encoding, string md5) : base(addressFrom, addressTo, filename)
        {
            DataCode = Prefix;
            DataType = dataType;
            Length = length;
            Encoding = encoding;
            MD5 = md5;
        }

        public KissNetDataStart(string data) : base(data)
        {
            try
            {
                // Any missing or unreadable parameter is rethrown as a KissNetException.
                string s = DataData;
                DataType = GetNextParam(KissNetDataStart.PrefixDataType, ref s, true);
                // Length is a long, so it can describe files over 2 GB; text that does not parse
                // leaves it at 0.
                long.TryParse(GetNextParam(KissNetDataStart.PrefixLength, ref s, true), out _length);
                Encoding = GetNextParam(KissNetDataStart.PrefixEncoding, ref s, true);
                MD5 = GetNextParam(KissNetDataStart.PrefixMd5, ref s, true);
            }
            catch (Exception e)
            {
                throw new KissNetException("Unable to create KissNetDataStart", e);
            }
        }

        public string DataType
        {
            get => _dataType;
            set => _dataType = value;
        }

        public string MD5
        {
            get => _md5;
            set => _md5 = value;
        }

        public long Length
        {
            get => _length;
            set => _length = value;
        }

        public string Encoding
        {
            get => _encoding;
            set => _encoding = value;
        }

        public override string TypeAsString => "Data Start";

        /// <summary>
        /// For example, type FILE, length 1024, encoding BASE64 and a checksum give
        /// "|T=FILE|L=1024|E=BASE64|MD5=&lt;checksum&gt;".
        /// </summary>
        public override void PrepareDataBody()
        {
            DataData = "|" + PrefixDataType + "=" + DataType;
            DataData += "|" + PrefixLength + "=" + Length;
            DataData += "|" + PrefixEncoding + "=" + Encoding;
            DataData += "|" + PrefixMd5 + "=" + MD5;
            base.PrepareDataBody();
        }
    }
}
