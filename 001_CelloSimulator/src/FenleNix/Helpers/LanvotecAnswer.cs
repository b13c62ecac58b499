/*
 * Reply messages written back as JSON. Each subclass constructor that sets Command uses the
 * lowered enum name, the same spelling LanvotecData.Command yields, and each subclass adds its own
 * payload. Command has Order 20, so it is written after payload fields at 0 and 1; an access key
 * confirmation comes out as communicationkey, expirationinminutes, command. EmitDefaultValue false
 * drops null strings and zero integers.
 */
using System.Runtime.Serialization;

namespace FenleNix.Helpers
{
    [DataContract]
    public class LanvotecAnswer
    {
        [DataMember(Name = "command", Order = 20, EmitDefaultValue = false)]
        public string Command { get; set; }
    }

    /// <summary>
    /// The one-argument form leaves Command null, so only error is written.
    /// </summary>
    public class LanvotecAnswerError : LanvotecAnswer
    {
        public LanvotecAnswerError(string error)
        {
            Error = error;
        }

        /// <summary>
        /// Copies the request's command. For a base or kiss request that is an empty string, which
        /// differs from the null default and so is written as "command": "".
        /// </summary>
        public LanvotecAnswerError(string error, CelloSimulator.Lanvotec.LanvotecData lanvotecData)
        {
            Error = error;
            Command = lanvotecData.Command;
        }

        [DataMember(Name = "error", Order = 0, EmitDefaultValue = false)]
        public string Error { get; set; }
    }
    
    /// <summary>
    /// Sets no Command, so a kiss reply holds only the kiss field.
    /// </summary>
    public class LanvotecAnswerKissNet : LanvotecAnswer
    {
        public LanvotecAnswerKissNet(string kiss)
        {
            Kiss = kiss;
        }

        [DataMember(Name = "kiss", Order = 0, EmitDefaultValue = false)]
        public string Kiss { get; set; }
    }

    public class LanvotecAnswerRegisterDevice : LanvotecAnswer
    {
        public LanvotecAnswerRegisterDevice(string accessKey)
        {
            // Naming the reply with the request's command spelling lets the other side pair them.
            Command = CelloSimulator.Lanvotec.Commands.RegisterDevice.ToString().ToLower();
            AccessKey = accessKey;
        }

        [DataMember(Name = "accesskey", Order = 0, EmitDefaultValue = false)]
        public string AccessKey { get; set; }
    }

    public class LanvotecAnswerPairDevice : LanvotecAnswer
    {
        public LanvotecAnswerPairDevice(string status)
        {
            Command = CelloSimulator.Lanvotec.Commands.PairDevice.ToString().ToLower();
            Status = status;
        }

        [DataMember(Name = "status", Order = 0, EmitDefaultValue = false)]
        public string Status { get; set; }
    }

    public class LanvotecAnswerUnpairDevice : LanvotecAnswer
    {
        public LanvotecAnswerUnpairDevice(string status)
        {
            Command = CelloSimulator.Lanvotec.Commands.UnPairDevice.ToString().ToLower();
            Status = status;
        }

        [DataMember(Name = "status", Order = 0, EmitDefaultValue = false)]
        public string Status { get; set; }
    }

    public class LanvotecAnswerRenewAccessKey : LanvotecAnswer
    {
        public LanvotecAnswerRenewAccessKey(string accessKey)
        {
            Command = CelloSimulator.Lanvotec.Commands.RenewAccessKey.ToString().ToLower();
            AccessKey = accessKey;
        }

        [DataMember(Name = "accesskey", Order = 0, EmitDefaultValue = false)]
        public string AccessKey { get; set; }
    }

    public class LanvotecAnswerAccessKeyConfirm : LanvotecAnswer
    {
        public LanvotecAnswerAccessKeyConfirm(string communicationKey, int expirationInMinutes)
        {
            Command = CelloSimulator.Lanvotec.Commands.AccessKeyConfirm.ToString().ToLower();
            CommunicationKey = communicationKey;
            ExpirationInMinutes = expirationInMinutes;
        }

        [DataMember(Name = "communicationkey", Order = 0, EmitDefaultValue = false)]
        public string CommunicationKey { get; set; }

        /// <summary>
        /// An expiration of 0 equals the int default and is left out of the output.
        /// </summary>
        [DataMember(Name = "expirationinminutes", Order = 1, EmitDefaultValue = false)]
        public int ExpirationInMinutes { get; set; }
    }

    public class LanvotecAnswerCheckAccessKey : LanvotecAnswer
    {
        public LanvotecAnswerCheckAccessKey(int expirationInMinutes)
        {
            Command = CelloSimulator.Lanvotec.Commands.CheckAccessKey.ToString().ToLower();
            ExpirationInMinutes = expirationInMinutes;
        }

        /// <summary>
        /// Same rule: zero minutes leaves the reply with only its command field.
        /// </summary>
        [DataMember(Name = "expirationinminutes", Order = 0, EmitDefaultValue = false)]
        public int ExpirationInMinutes { get; set; }
    }

    public class LanvotecAnswerHello : LanvotecAnswer
    {
        public LanvotecAnswerHello()
        {
            Command = CelloSimulator.Lanvotec.Commands.Hello.ToString().ToLower();
            // Server local time, day.month.year and 24-hour clock with milliseconds, taken when
            // the answer is built.
            Status = "current server time is " + System.DateTime.Now.ToString("dd.MM.yyyy HH:mm:ss.fff");
        }

        [DataMember(Name = "status", Order = 0, EmitDefaultValue = false)]
        public string Status { get; set; }
    }
}
