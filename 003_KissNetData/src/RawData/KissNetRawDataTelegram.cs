using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;

namespace KissNetData.RawData
{
    /// <summary>
    /// This telegram is defining a raw data container to transmit raw-data between server, client or gateway
    /// Either direction is allowed and must be allowed by processes which are sending or receiving telegrams
    /// There are a few fields to define what type of data is send so that both sides can check and work with the data within this telegram.
    /// The most important thing is to know the datatype ("T") so that kissnet can decide whether the data are forwarded to specific clients.
    /// The seconds imporant field is the data ("D") which represents the data itself.
    /// Third you can decide wether the data are encoded in bytes ("BYTES") or base64 ("BASE64").
    /// The default is base64 because this is less to type in the core of the gateway and it's also less bytes to transport.
    /// </summary>
    public class KissNetRawDataTelegram : KissNetTelegram
    {
        /// <summary>
        /// Prefix of this telegram
        /// </summary>
        public const string Prefix = "R";

        /// <summary>
        /// Default encoding of this telegram is BASE64
        /// </summary>
        public const string DefaultEncoding = "BASE64";

        /// <summary>
        /// Encoding of the data as semicolon separated byte values
        /// </summary>
        public const string BytesEncoding = "BYTES";

        /// <summary>
        /// Keys inside the body: T is the data type, TD an optional description, E the optional
        /// encoding and D the payload, written in this order.
        /// </summary>
        public const string PrefixDataType = "T";
        public const string PrefixDataTypeDescription = "TD";
        public const string PrefixEncoding = "E";
        public const string PrefixData = "D";

        private string _dataType;
        private string _dataTypeDescription;
        private byte[] _dataBytes;
        private string _dataEncoding;

        /// <summary>
        /// Create with custom addresses
        /// </summary>
        /// <param name="addressFrom">The transport layer address from (server address)</param>
        /// <param name="addressTo">The transport layer address to (client address)</param>
        public KissNetRawDataTelegram(string addressFrom, string addressTo)
            : base(addressFrom, addressTo)
        {
            Type = Enums.TelegramType.RawData;
        }

        /// <summary>
        /// Create KissNetRawDataTelegram based on a string
        /// </summary>
        /// <param name="data"></param>
        public KissNetRawDataTelegram(string data)
            : base(data)
        {
            try
            {
                string unprefixedBody = DataBody;
                // Parameters are read from unprefixedBody in order, each read consuming its part,
                // so T has to come first and D last.
                DataType = GetNextParam(PrefixDataType, ref unprefixedBody, true);

                //Handling of optional data type description
                if (IsNextParam(PrefixDataTypeDescription, unprefixedBody))
                {
                    DataTypeDescription = GetNextParam(PrefixDataTypeDescription, ref unprefixedBody, true);
                }

                //Handling of optional endocing
                if (IsNextParam(PrefixEncoding, unprefixedBody))
                {
                    // The encoding is upper-cased on read, so "bytes" and "BYTES" are treated the
                    // same.
                    DataEncoding = GetNextParam(PrefixEncoding, ref unprefixedBody, true).ToUpper();
                }

                //Handling of optional encoding
                if (string.Equals(DataEncoding, BytesEncoding, StringComparison.CurrentCultureIgnoreCase))
                {
                    string byteStr = GetNextParam(PrefixData, ref unprefixedBody, true);
                    string[] bytesStr = byteStr.Split(';');

                    List<byte> bytesList = new List<byte>();
                    foreach(string byteStrValue in bytesStr)
                    {
                        byte byteValue = 0;
                        // Empty fields and values that are not 0-255 are dropped silently, so
                        // "1;;300;4" gives the bytes {1, 4}.
                        if (!string.IsNullOrWhiteSpace(byteStrValue))
                        {
                            if(byte.TryParse(byteStrValue, out byteValue))
                            {
                                bytesList.Add(byteValue);
                            }
                        }
                    }

                    this._dataBytes = new byte[bytesList.Count];
                    bytesList.CopyTo(this._dataBytes);
                }
                else
                {
                    //Base64
                    string base64Data = GetNextParam(PrefixData, ref unprefixedBody, true);
                    // With no E key DataEncoding stays null, which takes this base64 branch,
                    // matching the documented default.
                    this._dataBytes = Convert.FromBase64String(base64Data);
                }
            }
            catch (Exception ex)
            {
                // Every parse failure, including bad base64, is wrapped so callers only need to
                // catch KissNetException.
                throw new KissNetException("Unable to create KissNetRawData", ex);
            }
        }

        /// <summary>
        /// Specific data type
        /// </summary>
        public string DataType
        {
            get
            {
                return _dataType;
            }
            set
            {
                _dataType = value;
            }
        }

        /// <summary>
        /// Additional description for the data type
        /// </summary>
        public string DataTypeDescription
        {
            get
            {
                return _dataTypeDescription;
            }
            set
            {
                _dataTypeDescription = value;
            }
        }

        /// <summary>
        /// The byte array data
        /// </summary>
        public byte[] DataBytes
        {
            get
            {
                return _dataBytes;
            }
            set
            {
                _dataBytes = value;
            }
        }

        /// <summary>
        /// The data as UTF8 encoded string
        /// </summary>
        public string DataBytesAsUtf8
        {
            get
            {
                if (_dataBytes != null)
                {
                    return Encoding.UTF8.GetString(_dataBytes);
                }

                return string.Empty;
            }
        }

        /// <summary>
        /// The encoding of the byte array as string within the telegram 
        /// </summary>
        public string DataEncoding
        {
            get
            {
                return _dataEncoding;
            }
            set
            {
                _dataEncoding = value;
            }
        }

        /// <summary>
        /// Prepare the data body by filling up all properties
        /// </summary>
        public override void PrepareDataBody()
        {
            // The E key is written only when DataEncoding is set, so a null encoding goes out as
            // base64 with no E, which the parser also reads as base64.
            DataBody = "|" + PrefixDataType + "=" + DataType;

            if (!string.IsNullOrEmpty(DataTypeDescription))
            {
                DataBody += "|" + PrefixDataTypeDescription + "=" + DataTypeDescription;
            }

            if(!string.IsNullOrEmpty(DataEncoding))
            {
                DataBody += "|" + PrefixEncoding + "=" + DataEncoding;
            }

            DataBody += "|" + PrefixData +"=";

            if(string.Equals(DataEncoding, BytesEncoding, StringComparison.CurrentCultureIgnoreCase))
            {
                // _dataBytes must not be null here; for example {1, 2} gives "D=1;2" once the
                // trailing ';' is trimmed.
                foreach(byte b in _dataBytes)
                {
                    DataBody += b.ToString() + ";";
                }

                DataBody = DataBody.TrimEnd(';');
            }
            else
            {
                //base64 is default
                DataBody += Convert.ToBase64String(_dataBytes);
            }
        }
    }
}
