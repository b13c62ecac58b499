/*
 * Tests that telegrams survive a round trip between objects, telegram text and JSON. Most tests
 * build a telegram, turn it into text with the Write helper, and parse the text back through
 * KissNetFactory or KissNetTelegrams. They then compare the parsed fields or the types. Other
 * tests cover how bad input is handled, a decimal-comma culture, splitting a file into data
 * telegrams, and the CRC-16 check value.
 */
using System;
using System.Globalization;
using System.IO;
using System.Linq;
using KissNetData;
using KissNetData.Answer;
using KissNetData.Command;
using KissNetData.Data;
using KissNetData.Event;
using KissNetData.RawData;
using Newtonsoft.Json;
using Xunit;

namespace KissNetData.Tests
{
    public class KissNetTelegramTests
    {
        /// <summary>
        /// Two fixed addresses. Tests use them as sender and receiver, and swap them for answers
        /// and events.
        /// </summary>
        private const string Pc = "000000000001";
        private const string Cello = "AABBCCDDEEFF";

        /// <summary>
        /// Sets the telegram number before PrepareDataBody, so the number is part of the text that
        /// Data returns.
        /// </summary>
        private static string Write(KissNetTelegram telegram, int number)
        {
            telegram.TelegramNumber = number;
            telegram.PrepareDataBody();
            return telegram.Data;
        }

        [Fact]
        public void TextWithSeveralTelegramsParsesIntoTypedClassesAndCollectsBadOnes()
        {
            var raw = new KissNetRawDataTelegram(Pc, Cello) { DataType = "LOG", DataBytes = new byte[] { 1, 2, 3 } };
            // The CRC was computed for T=x, so after the swap to T=y the text no longer matches
            // its CRC.
            string wrongCrc = Write(new KissNetCommandEcho(Pc, Cello, "x"), 9).Replace("|T=x|", "|T=y|");
            string content = Write(new KissNetCommandEcho(Pc, Cello, "hi"), 1)
                             + Write(new KissNetEventHello(Cello, Pc, "127.0.0.2", "Kitchen"), 2)
                             + wrongCrc
                             + Write(new KissNetAnswerOk(Cello, Pc, 1) { Code = 5 }, 3)
                             + Write(new KissNetDataEnd(Pc, Cello, "fw.bin"), 4)
                             + "X|garbage\r"
                             + Write(raw, 5);

            // Parsing the whole text keeps the five good telegrams in their original order. The
            // CRC failure and the garbage line are collected as exceptions instead of stopping the
            // parse.
            var telegrams = new KissNetTelegrams(content);

            Assert.Equal(new[] { typeof(KissNetCommandEcho), typeof(KissNetEventHello), typeof(KissNetAnswerOk), typeof(KissNetDataEnd), typeof(KissNetRawDataTelegram) },
                telegrams.List.Select(t => t.GetType()));
            Assert.Equal(2, telegrams.Exceptions.Count);
            // The CRC error comes first because the bad telegram appears before the garbage line
            // in the text.
            Assert.Contains("CRC", telegrams.Exceptions[0].Message);
            Assert.Equal(new byte[] { 1, 2, 3 }, ((KissNetRawDataTelegram)telegrams.List[4]).DataBytes);
            // Parsing a single telegram through the factory throws, unlike the collection, which
            // records errors.
            Assert.Throws<KissNetException>(() => KissNetFactory.CreateTelegram(wrongCrc));
        }

        [Fact]
        public void TelegramBuiltFromFieldsParsesBackToTheSameValues()
        {
            // Parsing echo text gives back the addresses, the number 17 given to Write, the
            // command code and the text field.
            var echo = (KissNetCommandEcho)KissNetFactory.CreateTelegram(Write(new KissNetCommandEcho(Pc, Cello, "payload"), 17));
            Assert.Equal(new object[] { Pc, Cello, 17, "YECHO", "payload" }, new object[] { echo.AddressFrom, echo.AddressTo, echo.TelegramNumber, echo.CommandCode, echo.T });

            // The answer has its own number, 3, and refers to telegram 17 through
            // AnswerTelegramNumber.
            var ok = (KissNetAnswerOk)KissNetFactory.CreateTelegram(Write(new KissNetAnswerOk(Cello, Pc, 17) { Code = 20480, Text = "heap" }, 3));
            Assert.Equal(new object[] { 17, 20480, "heap", Enums.TelegramType.Answer }, new object[] { ok.AnswerTelegramNumber, ok.Code, ok.Text, ok.Type });

            var hello = (KissNetEventHello)KissNetFactory.CreateTelegram(Write(new KissNetEventHello(Cello, Pc, "127.0.0.2", "Kitchen", true), 4));
            // Channel is expected as 1 even though this constructor is given no channel.
            Assert.Equal(new object[] { "127.0.0.2", "Kitchen", true, 1 }, new object[] { hello.Ip, hello.Desc, hello.IsMaster, hello.Channel });

            // This telegram carries only a raw body. The factory picks the config command type
            // from that body, and the body text must come back unchanged.
            var identify = new KissNetTelegram(Pc, Cello) { DataBody = "|YSCFG|CFG=Identify|V=0" };
            var config = KissNetFactory.CreateTelegram(identify.Data);
            Assert.IsType<KissNetCommandSystemConfig>(config);
            Assert.Equal("|YSCFG|CFG=Identify|V=0", config.DataBody);
        }

        [Fact]
        public void JsonOfATelegramConvertsBackToTelegramText()
        {
            var shutter = new KissNetCommandShutterSet(Pc, Cello, 2, "HL", 0.5f, 0.25f) { TelegramNumber = 8 };
            // PrepareJson fills JsonData, and the telegram type must appear in the JSON as
            // "command".
            shutter.PrepareJson();
            string json = JsonConvert.SerializeObject(shutter.JsonData);
            Assert.Contains("\"telType\":\"command\"", json);

            // The body is prepared so that Data holds the text that the JSON conversion should
            // reproduce.
            shutter.PrepareDataBody();
            Assert.Equal(shutter.Data, KissNetFactoryFromJson.ConvertJsonDataToKissData(json));

            // The array wraps the shutter JSON and an OK answer that refers to telegram 8. The
            // converted text parses into both telegrams in order.
            string array = "{\"protocol\":\"kiss\",\"telegrams\":[" + json + ",{\"header\":{\"telType\":\"answer\",\"subType\":\"ok\",\"addressFrom\":\"" + Cello +
                           "\",\"addressTo\":\"" + Pc + "\",\"telegramNumber\":9},\"payload\":{\"answerTelegramNumber\":8}}]}";
            var both = new KissNetTelegrams(KissNetFactoryFromJson.ConvertJsonArrayToKissArray(array));
            Assert.Equal(8, ((KissNetAnswerOk)both.List[1]).AnswerTelegramNumber);
            Assert.Equal(2, both.List.Count);

            // Malformed input fails in two different ways: an unknown telType yields text starting
            // with [ERR], while JSON that cannot be parsed yields an empty string.
            Assert.StartsWith("[ERR]", KissNetFactoryFromJson.ConvertJsonDataToKissData("{\"header\":{\"telType\":\"weather\"},\"payload\":{}}"));
            Assert.Equal(string.Empty, KissNetFactoryFromJson.ConvertJsonDataToKissData("{not json"));
        }

        [Fact]
        public void DecimalsWrittenUnderACommaCultureParseBackTheSame()
        {
            var culture = CultureInfo.CurrentCulture;
            // de-DE writes decimals with a comma, so this checks that writing and parsing do not
            // depend on the current culture.
            CultureInfo.CurrentCulture = new CultureInfo("de-DE");
            try
            {
                var dimmer = (KissNetCommandDimmerSet)KissNetFactory.CreateTelegram(Write(new KissNetCommandDimmerSet(Pc, Cello, 1, 0.5f), 1));
                var shutter = (KissNetCommandShutterSet)KissNetFactory.CreateTelegram(Write(new KissNetCommandShutterSet(Pc, Cello, 1, "HL", 0.5f, 0.25f), 2));
                var color = (KissNetEventColorDimmerChange)KissNetFactory.CreateTelegram(Write(new KissNetEventColorDimmerChange(Cello, Pc, 1, 0.5f, 0.25f, 0.75f), 3));
                string directorText = Write(new KissNetCommandDirectorSet(Pc, Cello, 1, "CEL", 22.5f), 4);
                var director = (KissNetCommandDirectorSet)KissNetFactory.CreateTelegram(directorText);
                Assert.Equal(new[] { 0.5f, 0.5f, 0.25f, 0.5f, 0.25f, 0.75f, 22.5f }, new[] { dimmer.Value, shutter.Height, shutter.LamPos, color.H, color.S, color.V, director.Value });
                // Even under the comma culture, the written text uses a dot.
                Assert.Contains("|V=22.5|", directorText);
            }
            finally
            {
                // The culture is restored in finally so that a failed assertion does not leave
                // other tests running under de-DE.
                CultureInfo.CurrentCulture = culture;
            }
        }

        [Fact]
        public void WheelGestureKeepsItsAngle()
        {
            // The angle must survive the round trip together with the clockwise wheel gesture.
            var wheel = new KissNetEventSwitchGesture(Cello, Pc) { SwitchGesture = Enums.SwitchGesture.WheelClockwise, SwitchAngle = 15 };
            var parsed = (KissNetEventSwitchGesture)KissNetFactory.CreateTelegram(Write(wheel, 1));
            Assert.Equal(new object[] { Enums.SwitchGesture.WheelClockwise, 15 }, new object[] { parsed.SwitchGesture, parsed.SwitchAngle });
        }

        [Fact]
        public void WhiteLightJsonConvertsBackWithItsTemperature()
        {
            // This constructor takes a temperature of 2700 and a value of 0.5. Its JSON must
            // convert back to the same text as its prepared body.
            var white = new KissNetEventColorDimmerChange(Cello, Pc, 1, 2700, 0.5f) { TelegramNumber = 2 };
            white.PrepareJson();
            white.PrepareDataBody();
            Assert.Equal(white.Data, KissNetFactoryFromJson.ConvertJsonDataToKissData(JsonConvert.SerializeObject(white.JsonData)));
        }

        [Fact]
        public void FileIsSplitIntoStartPacketsAndEndThatRebuildTheFile()
        {
            string path = Path.GetTempFileName();
            // The byte cast wraps, so the 1300 bytes run 0 to 255 repeatedly.
            var bytes = Enumerable.Range(0, 1300).Select(i => (byte)i).ToArray();
            File.WriteAllBytes(path, bytes);
            try
            {
                // Each telegram from the file is written and parsed again, so the checks below
                // apply to parsed objects.
                var parsed = KissNetFactory.CreateDataTelegramsByFile(Pc, Cello, path)
                    .Select(t => KissNetFactory.CreateTelegram(Write(t, 1))).ToList();

                var start = Assert.IsType<KissNetDataStart>(parsed.First());
                // The start telegram carries the file's MD5 and its full length of 1300.
                Assert.Equal(KissNetFactory.ComputeMd5Hash(path), start.MD5);
                Assert.Equal(1300, start.Length);
                Assert.IsType<KissNetDataEnd>(parsed.Last());
                var packets = parsed.OfType<KissNetDataPacket>().ToList();
                // Packets start every 512 bytes, so 1300 bytes give offsets 0, 512 and 1024. The
                // last packet holds 276 bytes.
                Assert.Equal(new[] { 0, 512, 1024 }, packets.Select(p => p.Offset));
                // Joining the packet bytes in order must rebuild the file exactly.
                Assert.Equal(bytes, packets.SelectMany(p => p.DataBytes));
            }
            finally
            {
                File.Delete(path);
            }
            // Once the file is deleted, splitting it gives an empty sequence instead of throwing.
            Assert.Empty(KissNetFactory.CreateDataTelegramsByFile(Pc, Cello, path));
        }

        [Fact]
        public void Crc16IsCcittFalse()
        {
            // 0x29B1 is the standard check value that CRC-16 CCITT-FALSE gives for the input
            // "123456789".
            Assert.Equal(0x29B1, KissNetTelegram.CalculateCrc16("123456789"));
        }

        [Fact]
        public void MissingMandatoryParametersAndBadHeadersAreRefused()
        {
            // A data start whose fields come out of order misses its mandatory length.
            var start = new KissNetDataTelegram(Pc, Cello, "fw.bin") { DataCode = "S", DataData = "|T=FIRMWARE|E=BASE64|L=5|MD5=x" };
            Assert.Throws<KissNetException>(() => KissNetFactory.CreateTelegram(Write(start, 1)));
            // A packet whose length does not match its data.
            var packet = new KissNetDataTelegram(Pc, Cello, "fw.bin") { DataCode = "P", DataData = "|O=0|L=4|D=AQID" };
            Assert.Throws<KissNetException>(() => KissNetFactory.CreateTelegram(Write(packet, 1)));
            // A number that is not a number, and an unknown type letter.
            var header = new KissNetCommandEcho(Pc, Cello).Data.Replace("|0|", "|x|");
            Assert.Throws<KissNetException>(() => new KissNetTelegram(header));
            // A telegram marked with the Unknown type can be written but not parsed back by the
            // factory.
            var unknown = new KissNetTelegram(Pc, Cello) { Type = Enums.TelegramType.Unknown };
            Assert.Throws<KissNetException>(() => KissNetFactory.CreateTelegram(unknown.Data));
        }
    }
}
