/*
 * Checks that the JSON converter picks the message class from the "command" field and that answer
 * classes serialize to the expected JSON. It also checks one broadcast address calculation. Every
 * incoming message goes through Read, so each case exercises the same converter.
 */
using System.Linq;
using System.Net;
using CelloSimulator;
using CelloSimulator.Lanvotec;
using FenleNix.Helpers;
using KissNetData.Command;
using Newtonsoft.Json;
using Xunit;

namespace CelloSimulator.Tests
{
    public class LanvotecTests
    {
        /// <summary>
        /// Deserializes through the custom converter, so the runtime type of the result shows which
        /// class the converter chose for the command.
        /// </summary>
        private static LanvotecData Read(string json) => JsonConvert.DeserializeObject<LanvotecData>(json, new LanvotecDataConverter());

        [Fact]
        public void CloudMessagesAreReadIntoTheirTypesAndAnswersAreWritten()
        {
            var echo = new KissNetCommandEcho("000000000001", "AABBCCDDEEFF", "hi") { TelegramNumber = 3 };
            // PrepareDataBody fills echo.Data before it is embedded as the "kiss" field; the
            // converter then parses that data back into a telegram list whose single entry keeps
            // the text "hi".
            echo.PrepareDataBody();
            var kiss = Assert.IsType<LanvotecDataKissNet>(Read(JsonConvert.SerializeObject(new { deviceid = "d1", communicationkey = "k", kiss = echo.Data, command = "hello" })));
            Assert.Equal("k", kiss.CommunicationKey);
            Assert.Equal("hi", Assert.IsType<KissNetCommandEcho>(kiss.KissNetTelegrams.List.Single()).T);

            // Matching on the command ignores case: "PairDevice" comes back as "pairdevice", and
            // "desc" is read into Description.
            var pair = Assert.IsType<LanvotecDataPairDevice>(Read("{\"command\":\"PairDevice\",\"deviceid\":\"d1\",\"username\":\"anna\",\"desc\":\"Kitchen\"}"));
            Assert.Equal(new[] { "pairdevice", "d1", "anna", "Kitchen" }, new[] { pair.Command, pair.DeviceId, pair.UserName, pair.Description });
            // Both "checkaccess" and "checkaccesskey" map to the access-key class, and an unknown
            // command such as "reboot" yields the plain base type.
            Assert.IsType<LanvotecDataCheckAccessKey>(Read("{\"command\":\"checkaccess\"}"));
            Assert.Equal("k1", Assert.IsType<LanvotecDataCheckAccessKey>(Read("{\"command\":\"checkaccesskey\",\"accesskey\":\"k1\"}")).AccessKey);
            Assert.Equal(typeof(LanvotecData), Read("{\"command\":\"reboot\",\"deviceid\":\"d1\"}").GetType());

            // Answer fields come first and the command last in the written JSON.
            Assert.Equal("{\"communicationkey\":\"c\",\"expirationinminutes\":5,\"command\":\"accesskeyconfirm\"}",
                JsonConvert.SerializeObject(new LanvotecAnswerAccessKeyConfirm("c", 5)));
            // The error answer takes its command from the message it answers.
            Assert.Equal("{\"error\":\"denied\",\"command\":\"pairdevice\"}", JsonConvert.SerializeObject(new LanvotecAnswerError("denied", pair)));
            // With an expiration of 0 the answer serializes to the command alone.
            Assert.Equal("{\"command\":\"checkaccesskey\"}", JsonConvert.SerializeObject(new LanvotecAnswerCheckAccessKey(0)));
        }

        [Fact]
        public void BroadcastAddressIsComputedFromAddressAndMask()
        {
            Assert.Equal(IPAddress.Parse("10.15.15.255"), NicHelper.GetBroadcastAddress(IPAddress.Parse("10.15.3.7"), IPAddress.Parse("255.255.240.0")));
        }
    }
}
