/*
 * Request messages of the Lanvotec exchange, with one class per command, all read from and written
 * to JSON through their DataMember attributes. The base holds the manufacturer, product and device
 * ids. LanvotecCommunicationData adds the communication key, and each subclass adds its own
 * payload. LanvotecDataConverter chooses the subclass from the incoming JSON, and the
 * parameterless constructors let it create the object before filling it. The Command getter maps
 * the runtime type back to the lower-case command name.
 */
using Newtonsoft.Json;
using System;
using System.Runtime.Serialization;

namespace CelloSimulator.Lanvotec
{
    [DataContract]
    public class LanvotecData
    {
        /// <summary>
        /// Used by LanvotecDataConverter, which creates an empty object first and fills the
        /// properties from the JSON afterwards; it is also the converter's fallback type.
        /// </summary>
        public LanvotecData() { }

        public LanvotecData(string manufacturerId, string productId, string deviceId)
        {
            ManufacturerId = manufacturerId;
            ProductId = productId;
            DeviceId = deviceId;
        }

        /// <summary>
        /// Order puts the three ids first in written output; with EmitDefaultValue false, an id
        /// left null is omitted rather than written as null.
        /// </summary>
        [DataMember(Name = "manufacturerid", Order = 0, EmitDefaultValue = false)]
        public string ManufacturerId { get; set; }

        [DataMember(Name = "productid", Order = 1, EmitDefaultValue = false)]
        public string ProductId { get; set; }

        [DataMember(Name = "deviceid", Order = 2, EmitDefaultValue = false)]
        public string DeviceId { get; set; }

        /// <summary>
        /// Carries no DataMember attribute, unlike the three ids.
        /// </summary>
        public string OriginalJson { get; set; }

        /// <summary>
        /// The command name is derived from the runtime type, e.g. LanvotecDataPairDevice gives
        /// "pairdevice". Subclasses are tested before bases, which matters because PairDevice and
        /// UnpairDevice both derive from LanvotecCommunicationData.
        /// </summary>
        public string Command
        {
            get
            {
                if(this is LanvotecDataRegisterDevice)
                {
                    // Lowering the enum name gives the spellings LanvotecDataConverter matches,
                    // e.g. RegisterDevice becomes "registerdevice".
                    return Commands.RegisterDevice.ToString().ToLower();
                }
                else if(this is LanvotecDataHello)
                {
                    return Commands.Hello.ToString().ToLower();
                }
                else if(this is LanvotecDataPairDevice)
                {
                    return Commands.PairDevice.ToString().ToLower();
                }
                else if (this is LanvotecDataUnpairDevice)
                {
                    return Commands.UnPairDevice.ToString().ToLower();
                }
                else if (this is LanvotecDataRenewAccessKey)
                {
                    return Commands.RenewAccessKey.ToString().ToLower();
                }
                else if (this is LanvotecDataAccessKeyConfirm)
                {
                    return Commands.AccessKeyConfirm.ToString().ToLower();
                }
                else if (this is LanvotecDataCheckAccessKey)
                {
                    return Commands.CheckAccessKey.ToString().ToLower();
                }

                // The base type, LanvotecCommunicationData and LanvotecDataKissNet have no command
                // and yield an empty string.
                return string.Empty;
            }
        }
    }

    /// <summary>
    /// Base for messages that present a communication key; it has no command of its own.
    /// </summary>
    public class LanvotecCommunicationData : LanvotecData
    {
        public LanvotecCommunicationData() { }

        public LanvotecCommunicationData(string manufacturerId, string productId, string deviceId, string communicationKey) : base(manufacturerId, productId, deviceId)
        {
            CommunicationKey = communicationKey;
        }

        /// <summary>
        /// Order 4 places the key after the ids (0 to 2) and before subclass fields at 10 and up,
        /// so a pair request is written as manufacturerid, productid, deviceid, communicationkey,
        /// username, desc.
        /// </summary>
        [DataMember(Name = "communicationkey", Order = 4, EmitDefaultValue = false)]
        public string CommunicationKey { get; set; }
    }

    /// <summary>
    /// Carries a registering key and no communication key, since it derives from LanvotecData
    /// directly.
    /// </summary>
    public class LanvotecDataRegisterDevice : LanvotecData
    {
        public LanvotecDataRegisterDevice() { }

        public LanvotecDataRegisterDevice(string manufacturerId, string productId, string deviceId, string registeringKey) : base(manufacturerId, productId, deviceId)
        {
            RegisteringKey = registeringKey;
        }

        [DataMember(Name = "registeringkey", Order = 10, EmitDefaultValue = false)]
        public string RegisteringKey { get; set; }
    }

    public class LanvotecDataPairDevice : LanvotecCommunicationData
    {
        public LanvotecDataPairDevice() { }

        public LanvotecDataPairDevice(string manufacturerId, string productId, string deviceId, string communicationKey, string userName, string description) : base(manufacturerId, productId, deviceId, communicationKey)
        {
            UserName = userName;
            Description = description;
        }

        /// <summary>
        /// Orders 10 and 11 keep username ahead of desc in the output.
        /// </summary>
        [DataMember(Name = "username", Order = 10, EmitDefaultValue = false)]
        public string UserName { get; set; }

        [DataMember(Name = "desc", Order = 11, EmitDefaultValue = false)]
        public string Description { get; set; }
    }

    /// <summary>
    /// Adds no fields; only its type differs from the base, and that type is what the Command
    /// getter turns into "unpairdevice".
    /// </summary>
    public class LanvotecDataUnpairDevice : LanvotecCommunicationData
    {
        public LanvotecDataUnpairDevice() { }

        public LanvotecDataUnpairDevice(string manufacturerId, string productId, string deviceId, string communicationKey) : base(manufacturerId, productId, deviceId, communicationKey)
        {
            
        }
    }

    /// <summary>
    /// This class and the two after it each declare their own AccessKey under the same JSON name;
    /// they differ only by type, which decides the command name.
    /// </summary>
    public class LanvotecDataRenewAccessKey : LanvotecData
    {
        public LanvotecDataRenewAccessKey() { }

        public LanvotecDataRenewAccessKey(string manufacturerId, string productId, string deviceId, string accessKey) : base(manufacturerId, productId, deviceId)
        {
            AccessKey = accessKey;
        }

        [DataMember(Name = "accesskey", Order = 10, EmitDefaultValue = false)]
        public string AccessKey { get; set; }
    }

    public class LanvotecDataAccessKeyConfirm : LanvotecData
    {
        public LanvotecDataAccessKeyConfirm() { }

        public LanvotecDataAccessKeyConfirm(string manufacturerId, string productId, string deviceId, string accessKey) : base(manufacturerId, productId, deviceId)
        {
            AccessKey = accessKey;
        }

        [DataMember(Name = "accesskey", Order = 10, EmitDefaultValue = false)]
        public string AccessKey { get; set; }
    }

    public class LanvotecDataCheckAccessKey : LanvotecData
    {
        public LanvotecDataCheckAccessKey() { }

        public LanvotecDataCheckAccessKey(string manufacturerId, string productId, string deviceId, string accessKey) : base(manufacturerId, productId, deviceId)
        {
            AccessKey = accessKey;
        }

        [DataMember(Name = "accesskey", Order = 10, EmitDefaultValue = false)]
        public string AccessKey { get; set; }
    }

    /// <summary>
    /// Carries only the three ids; its type alone gives the command "hello".
    /// </summary>
    public class LanvotecDataHello : LanvotecData
    {
        public LanvotecDataHello() { }
    }
}
