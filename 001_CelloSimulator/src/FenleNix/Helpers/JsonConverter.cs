/*
 * Read-only Json.NET converter that turns incoming JSON into the matching LanvotecData subclass.
 * ReadJson loads the whole object, asks Create for an empty instance of the right type, then lets
 * the serializer fill that instance from the same JSON. A kiss field wins over command, and an
 * absent or unknown command yields a plain LanvotecData.
 */
using CelloSimulator.Lanvotec;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using System;

namespace FenleNix.Helpers
{
    public class LanvotecDataConverter : JsonCreationConverter<LanvotecData>
    {
        protected override LanvotecData Create(Type objectType, JObject jObject)
        {
            // Checked first, so JSON with both kiss and command becomes LanvotecDataKissNet.
            if (FieldExists("kiss", jObject))
            {
                return new LanvotecDataKissNet();
            }
            else if (FieldExists("command", jObject))
            {
                // Matched in lower case. Incoming messages may spell the access check "checkaccess"
                // or as Commands.CheckAccessKey lowered ("checkaccesskey"); both are read.
                switch(FieldValue("command", jObject).ToLower())
                {
                    case "registerdevice":
                        return new LanvotecDataRegisterDevice();
                    case "pairdevice":
                        return new LanvotecDataPairDevice();
                    case "unpairdevice":
                        return new LanvotecDataUnpairDevice();
                    case "renewaccesskey":
                        return new LanvotecDataRenewAccessKey();
                    case "accesskeyconfirm":
                        return new LanvotecDataAccessKeyConfirm();
                    case "checkaccess":
                    case "checkaccesskey":
                        return new LanvotecDataCheckAccessKey();
                    case "hello":
                        return new LanvotecDataHello();
                }
            }

            return new LanvotecData();
        }

        private bool FieldExists(string fieldName, JObject jObject)
        {
            // Key lookup is case-sensitive, so "Command" is not found; only the value is lowered.
            // A key holding JSON null still counts as present.
            return jObject[fieldName] != null;
        }

        private string FieldValue(string fieldName, JObject jObject)
        {
            if (FieldExists(fieldName, jObject))
            {
                return jObject[fieldName].Value<string>();
            }

            return string.Empty;
        }

        /// <summary>
        /// Not reached through Json.NET because CanWrite is false; writing falls back to the
        /// default contract.
        /// </summary>
        public override void WriteJson(JsonWriter writer, object value, JsonSerializer serializer)
        {
            throw new NotSupportedException();
        }
    }

    public abstract class JsonCreationConverter<T> : JsonConverter
    {
        protected abstract T Create(Type objectType, JObject jObject);

        /// <summary>
        /// Accepts LanvotecData and every subclass, so one registration covers all message types.
        /// </summary>
        public override bool CanConvert(Type objectType)
        {
            return typeof(T).IsAssignableFrom(objectType);
        }

        public override bool CanWrite
        {
            get { return false; }
        }

        public override object ReadJson(JsonReader reader, Type objectType, object existingValue, JsonSerializer serializer)
        {
            JObject jObject = JObject.Load(reader);
            T target = Create(objectType, jObject);
            // Load consumed the reader, so Populate reads again from the loaded JObject.
            serializer.Populate(jObject.CreateReader(), target);
            return target;
        }
    }
}
