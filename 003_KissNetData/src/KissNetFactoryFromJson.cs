/*
 * Converts JSON telegrams into KissNet string telegrams. Newtonsoft deserializes the text into the
 * private JsonData/Header classes. The header telType picks the command, event or answer
 * converter, and its subType picks the telegram class. That class is built from header fields and
 * payload values, gets its TelegramNumber, runs PrepareDataBody, and its Data string is returned.
 * Payload reads go through the Parse*FromDict helpers, which fall back to defaults (-1, false or
 * "") when a key is missing or its text does not parse. Unknown types become an "[ERR] ... NOT
 * IMPLEMENTED" string rather than an exception.
 */
using KissNetData.Answer;
using KissNetData.Command;
using KissNetData.Event;
using Newtonsoft.Json;
using System;
using System.Collections.Generic;
using System.Linq;

namespace KissNetData
{
    /// <summary>
    /// Class to convert a json raw telegram(s) into KissNetData
    /// </summary>
    public class KissNetFactoryFromJson
    {

        /// <summary>
        /// Shape of one JSON telegram: a typed header plus a free-form payload whose values are
        /// read back as text by the Parse*FromDict helpers.
        /// </summary>
        private class JsonData
        {
            [JsonProperty("header")]
            public Header Header { get; set; }

            [JsonProperty("payload")]
            public Dictionary<string, object> Payload { get; set; }
        }

        /// <summary>
        /// Envelope holding several telegrams under "telegrams"; Protocol is deserialized but not
        /// read in this class.
        /// </summary>
        private class JsonArray
        {
            [JsonProperty("telegrams")]
            public List<JsonData> JsonDatas { get; set; }

            [JsonProperty("protocol")]
            public string Protocol { get; set; }
        }

        /// <summary>
        /// Channel and TelegramNumber are ints, so when they are absent from the JSON they stay 0.
        /// </summary>
        private class Header
        {
            [JsonProperty("telType")]
            public string Type { get; set; }

            [JsonProperty("subType")]
            public string SubType { get; set; }

            [JsonProperty("version")]
            public string Version { get; set; }

            [JsonProperty("channel")]
            public int Channel { get; set; }

            [JsonProperty("addressFrom")]
            public string AddressFrom { get; set; }

            [JsonProperty("addressTo")]
            public string AddressTo { get; set; }

            [JsonProperty("telegramNumber")]
            public int TelegramNumber { get; set; }
        }
        

        /// <summary>
        /// Convert a json string into whatever is the appropriate KissNetData format.
        /// </summary>
        /// <param name="jsonArray">The json string as array from which the KissNetData should be parsed</param>
        /// <returns>A valid KissNetTelegram or string.Empty if failed</returns>
        public static string ConvertJsonArrayToKissArray(string jsonArray)
        {
            // Exceptions from deserialization propagate to the caller here, unlike the string
            // overload of ConvertJsonDataToKissData, which catches them.
            var jsonArrays = JsonConvert.DeserializeObject<JsonArray>(jsonArray);
            string result = string.Empty;

            foreach (JsonData jsonData in jsonArrays.JsonDatas)
            {
                // Each result is appended directly with no separator added here, and error strings
                // from unknown types are appended the same way.
                result += ConvertJsonDataToKissData(jsonData);
            }

            return result;
        }

        /// <summary>
        /// Convert a json string into whatever is the appropriate KissNetData format.
        /// </summary>
        /// <param name="jsonData">The json string from which the KissNetData should be parsed</param>
        /// <returns>A valid KissNetTelegram or string.Empty if failed</returns>
        public static string ConvertJsonDataToKissData(string jsonData)
        {
            // Any exception is swallowed and yields string.Empty, including those from dispatch on
            // a missing header or type, telegram constructors and PrepareDataBody.
            try
            {
                return ConvertJsonDataToKissData(JsonConvert.DeserializeObject<JsonData>(jsonData));
            }
            catch (Exception)
            {
                //Nothing to do --> string empty will return
            }

            return string.Empty;
        }


        /// <summary>
        /// Convert a json string into whatever is the appropriate KissNetData format.
        /// </summary>
        /// <param name="jsonData">The json string from which the KissNetData should be parsed</param>
        /// <returns>A valid KissNetTelegram or string.Empty if failed</returns>
        private static string ConvertJsonDataToKissData(JsonData jsonData)
        {
            // Lowercasing makes the telType match case-insensitive, so "Event" and "EVENT" both
            // reach the event branch.
            switch (jsonData.Header.Type.ToLower())
            {
                case "command":
                    return ConvertJsonCommandToKissData(jsonData);
                case "event":
                    return ConvertJsonEventToKissData(jsonData);
                case "answer":
                    return ConvertJsonAnswerToKissData(jsonData);
                default:
                    // Unknown telTypes return a non-empty error text instead of throwing, so
                    // callers cannot rely on an empty string to detect every failure.
                    return "[ERR] [ConvertJsonDataToKissData] NOT IMPLEMENTED: " + jsonData.Header.Type;
            }
        }

        private static string ConvertJsonCommandToKissData(JsonData jsonData)
        {
            KissNetCommandTelegram telegram = null;

            // subType is lowercased as well, so "colorDimmerSet" matches "colordimmerset".
            switch (jsonData.Header.SubType.ToLower())
            {
                case "colordimmerset":
                    // Missing or unparsable hue, saturation or value become -1 through
                    // ParseFloatFromDict.
                    telegram = new KissNetCommandColorDimmerSet(
                        jsonData.Header.AddressFrom,
                        jsonData.Header.AddressTo,
                        jsonData.Header.Channel,
                        ParseFloatFromDict(jsonData.Payload, "hue"),
                        ParseFloatFromDict(jsonData.Payload, "saturation"),
                        ParseFloatFromDict(jsonData.Payload, "value"));
                    break;
                case "shutterset":
                    telegram = new KissNetCommandShutterSet(
                        jsonData.Header.AddressFrom,
                        jsonData.Header.AddressTo,
                        jsonData.Header.Channel,
                        ParseStringFromDict(jsonData.Payload, "command"),
                        ParseFloatFromDict(jsonData.Payload, "height"),
                        ParseFloatFromDict(jsonData.Payload, "lamPos"));
                    break;
                // Recognized but builds nothing, so telegram stays null and the error return after
                // the switch is used.
                case "cameraconfig":
                    break;

                default:
                    return "[ERR] [ConvertJsonCommandToKissData] NOT IMPLEMENTED: " + jsonData.Header.SubType;
            }

            if (telegram != null)
            {
                //Prepare telegram and return data
                telegram.TelegramNumber = jsonData.Header.TelegramNumber;
                // Data is read only after PrepareDataBody has rebuilt the body from the telegram's
                // current fields, including the TelegramNumber set just before.
                telegram.PrepareDataBody();
                return telegram.Data;
            }

            return "[ERR] [ConvertJsonCommandToKissData] NOT IMPLEMENTED: " + jsonData.Header.SubType;
        }

        private static string ConvertJsonEventToKissData(JsonData jsonData)
        {
            KissNetEventTelegram telegram = null;

            switch (jsonData.Header.SubType.ToLower())
            {
                case "colordimmerchange":
                    // The initializer sets Temp after the hue/saturation constructor. With payload
                    // {"hue":0.5,"saturation":1,"value":0.8}, "temperature" is absent, so Temp is
                    // -1 and PrepareDataBody writes only H, S and V, because it skips every value
                    // below 0.
                    telegram = new KissNetEventColorDimmerChange(
                        jsonData.Header.AddressFrom,
                        jsonData.Header.AddressTo,
                        jsonData.Header.Channel,
                        ParseFloatFromDict(jsonData.Payload, "hue"),
                        ParseFloatFromDict(jsonData.Payload, "saturation"),
                        ParseFloatFromDict(jsonData.Payload, "value")) { Temp = ParseIntFromDict(jsonData.Payload, "temperature") };
                    break;
                case "dimmerchange":
                    // value is parsed as an int here, so a payload value of 0.5 fails int.TryParse
                    // and becomes -1.
                    telegram = new KissNetEventDimmerChange(
                        jsonData.Header.AddressFrom,
                        jsonData.Header.AddressTo,
                        jsonData.Header.Channel,
                        ParseIntFromDict(jsonData.Payload, "value"));
                    break;

                case "discovery":
                    // The whole payload is re-serialized to a JSON string and handed to the
                    // discovery telegram as-is.
                    telegram = new KissNetEventDiscovery(
                        jsonData.Header.AddressFrom,
                        jsonData.Header.AddressTo,
                        JsonConvert.SerializeObject(jsonData.Payload));
                    break;
                case "relaychange":
                    // A JSON true reaches the helper as text "True", which bool.TryParse accepts.
                    // A missing or unparsable "state" gives false.
                    telegram = new KissNetEventRelaisChange(
                        jsonData.Header.AddressFrom,
                        jsonData.Header.AddressTo,
                        jsonData.Header.Channel,
                        ParseBoolFromDict(jsonData.Payload, "state"));
                    break;
                case "sensorvaluechange":
                    // In this constructor the sensor type and value come before the channel,
                    // unlike the other event constructors.
                    telegram = new KissNetEventSensorValueChange(
                        jsonData.Header.AddressFrom,
                        jsonData.Header.AddressTo,
                        ParseStringFromDict(jsonData.Payload, "type"),
                        ParseFloatFromDict(jsonData.Payload, "value"),
                        jsonData.Header.Channel,
                        ParseStringFromDict(jsonData.Payload, "unit"));
                    break;
                case "shutterchange":
                    telegram = new KissNetEventShutterChange(
                        jsonData.Header.AddressFrom,
                        jsonData.Header.AddressTo,
                        jsonData.Header.Channel,
                        ParseStringFromDict(jsonData.Payload, "command"),
                        ParseFloatFromDict(jsonData.Payload, "height"),
                        ParseFloatFromDict(jsonData.Payload, "lamPos"));
                    break;

                // This and the following subtypes are recognized but create no telegram, so they
                // fall through to the error return after the switch.
                case "camerachange":
                    break;

                case "shutterconfig":
                    break;

                case "softwareupdate":
                    break;

                case "switchgesture":
                    break;

                case "systemconfig":
                    break;

                case "systeminfo":
                    break;

                default:
                    return "[ERR] [ConvertJsonEventToKissData] NOT IMPLEMENTED: " + jsonData.Header.SubType;
            }

            if (telegram != null)
            {
                // The description is applied only when it is non-blank; otherwise Description is
                // left as the constructor set it.
                string description = ParseStringFromDict(jsonData.Payload, "description");
                if (!string.IsNullOrWhiteSpace(description))
                {
                    telegram.Description = description;
                }

                //Prepare telegram and return data
                telegram.TelegramNumber = jsonData.Header.TelegramNumber;
                telegram.PrepareDataBody();
                return telegram.Data;
            }

            return "[ERR] [ConvertJsonEventToKissData] NOT IMPLEMENTED: " + jsonData.Header.SubType;
        }

        private static string ConvertJsonAnswerToKissData(JsonData jsonData)
        {
            KissNetAnswerTelegram telegram = null;

            switch (jsonData.Header.SubType.ToLower())
            {
                case "ok":
                    // A missing answerTelegramNumber becomes -1, the ParseIntFromDict default.
                    telegram = new KissNetAnswerOk(jsonData.Header.AddressFrom, jsonData.Header.AddressTo, ParseIntFromDict(jsonData.Payload, "answerTelegramNumber"));
                    break;

                case "error":
                    // The error code defaults to 0 rather than -1 when missing or not an integer,
                    // and the int is then cast to ErrorCodes.
                    telegram = new KissNetAnswerError(jsonData.Header.AddressFrom, jsonData.Header.AddressTo, ParseIntFromDict(jsonData.Payload, "answerTelegramNumber"), (Enums.ErrorCodes)ParseIntFromDict(jsonData.Payload, "code", 0), ParseStringFromDict(jsonData.Payload, "text"));
                    break;

                default:
                    return "[ERR] [ConvertJsonAnswerToKissData] NOT IMPLEMENTED: " + jsonData.Header.SubType;
            }

            //Prepare telegram and return data
            telegram.TelegramNumber = jsonData.Header.TelegramNumber;
            // Every non-default case above assigns telegram, so it is never null here.
            telegram.PrepareDataBody();
            return telegram.Data;
        }

        /// <summary>
        /// The key lookup is exact and case-sensitive. A present value is turned into text with
        /// ToString so the typed helpers can reparse it; for example, the JSON integer 3 becomes
        /// "3". A key whose JSON value is null makes ToString throw.
        /// </summary>
        private static string ParseStringFromDict(Dictionary<string, object> dict, string key, string defaultValue = "")
        {
            if (dict.ContainsKey(key))
            {
                return dict[key].ToString();
            }

            return defaultValue;
        }

        private static bool ParseBoolFromDict(Dictionary<string, object> dict, string key, bool defaultValue = false)
        {
            // Missing keys give "", which bool.TryParse rejects, so the default is returned.
            string value = ParseStringFromDict(dict, key);

            if (bool.TryParse(value, out bool boolValue))
            {
                return boolValue;
            }

            return defaultValue;
        }

        /// <summary>
        /// int.TryParse rejects both "2.5" and "", so either returns the default, which is -1
        /// unless the caller passes another value.
        /// </summary>
        private static int ParseIntFromDict(Dictionary<string, object> dict, string key, int defaultValue = -1)
        {
            string value = ParseStringFromDict(dict, key);

            if (int.TryParse(value, out int intValue))
            {
                return intValue;
            }

            return defaultValue;
        }

        /// <summary>
        /// The -1 default matches the "not used" marker that telegrams such as
        /// KissNetEventColorDimmerChange check with &gt;= 0 before writing a value.
        /// </summary>
        private static float ParseFloatFromDict(Dictionary<string, object> dict, string key, float defaultValue = -1)
        {
            string value = ParseStringFromDict(dict, key);

            if (float.TryParse(value, out float floatValue))
            {
                return floatValue;
            }

            return defaultValue;
        }
    }
}
