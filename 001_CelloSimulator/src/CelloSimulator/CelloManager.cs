/*
 * Keeps one UI control per simulated device in a Hashtable keyed by the device's Mac string, and
 * sends stress-test, reset and animation commands to every control. Device records arrive from the
 * main form as a list of CelloContainer objects. UpdateCellosFromMain copies that list, creates
 * controls only for Macs not yet seen, and returns all known controls. CelloContainer accumulates
 * latency statistics, CelloSendRecieveInfo times one request, and CelloDebugInfo fills its string
 * properties from a "name=value;" text. Payload holds the text chosen by SetPayloadSize.
 */
using System;
using System.Collections;
using System.Collections.Concurrent;
using System.Collections.Generic;

namespace CelloSimulator
{
    public class CelloManager
    {
        public List<CelloContainer> Cellos { get; set; }

        public Hashtable MacToCelloControls { get; set; }

        /// <summary>
        /// Creates a Random on the first read and returns that same instance afterwards. Because
        /// the backing property is static, every CelloManager shares it.
        /// </summary>
        public static Random RandomGenerator
        {
            get
            {
                if (RandomGen == null)
                {
                    RandomGen = new Random();
                }
                return RandomGen;
            }
        }

        private static Random RandomGen { get; set; }

        public int Interval { get; set; }

        public string Payload = "abcdefghijklmnopqrstuvwxyz1234";
            
        public CelloManager()
        {
            Cellos = new List<CelloContainer>();
            MacToCelloControls = new Hashtable();
            Interval = 100;
        }

        public List<CelloControl> UpdateCellosFromMain(List<CelloManager.CelloContainer> cellos, MainForm main)
        {
            // The new list holds the same CelloContainer objects, so later adds or removes on the
            // caller's list do not change Cellos.
            Cellos = new List<CelloContainer>(cellos);
            UpdateCelloControls(main);
            List<CelloControl> celloList = new List<CelloControl>();
            // Controls are never removed, so this also returns controls for Macs missing from the
            // new list. Hashtable enumeration order is unspecified.
            foreach (CelloControl cc in MacToCelloControls.Values)
            {
                celloList.Add(cc);
            }
            return celloList;
        }

        public void UpdateCelloControls(MainForm main)
        {
            foreach (CelloContainer c in Cellos)
            {
                // add new cellos to hashtable (data/gui)
                if (!MacToCelloControls.ContainsKey(c.Mac))
                {
                    // A Mac that already has a control keeps it, along with its old Cello
                    // reference. A new container with a known Mac does not replace that reference.
                    MacToCelloControls[c.Mac] = new CelloControl(main)
                    {
                        Cello = c
                    };
                }
            }
        }

        public void DebugDataForCello(CelloDebugInfo celloDebugInfo)
        {
            // Debug info for a Mac that has no control yet is dropped without notice.
            if (MacToCelloControls.ContainsKey(celloDebugInfo.Mac))
            {
                ((CelloControl)(MacToCelloControls[celloDebugInfo.Mac])).DebugInfo = celloDebugInfo;
            }
        }

        public CelloControl GetCelloControlByMac(string mac)
        {
            // Returns null for an unknown Mac, so callers must check the result.
            if (MacToCelloControls.ContainsKey(mac))
            {
                return (CelloControl)MacToCelloControls[mac];
            }
            return null;
        }

        public void StartStressTestAllCellos()
        {
            foreach (CelloControl cc in MacToCelloControls.Values)
            {
                cc.StartStressTest();
            }
        }

        public void StopStressTestAllCellos()
        {
            foreach (CelloControl cc in MacToCelloControls.Values)
            {
                cc.StopStressTest();
            }
        }

        public void ResetAllTestValues()
        {
            foreach (CelloControl cc in MacToCelloControls.Values)
            {
                cc.ResetTestValues();
            }
        }

        public void SetAnimationStatus(bool disabled)
        {
            foreach (CelloControl cc in MacToCelloControls.Values)
            {
                cc.SetAnimation(disabled);
            }
        }

        public void SetPayloadSize(int payloadSize)
        {
            // Sizes 1 to 5 give payloads of 8, 30, 56, 112 and 224 characters. Any other value
            // leaves Payload unchanged.
            switch (payloadSize)
            {
                case 1: Payload = "abcd1234"; break;
                case 2: Payload = "abcdefghijklmnopqrstuvwxyz1234"; break;
                case 3: Payload = "abcdefghijklmnopqrstuvwxyz123456789012345678901234567890"; break;
                case 4: Payload = "abcdefghijklmnopqrstuvwxyz123456789012345678901234567890abcdefghijklmnopqrstuvwxyz123456789012345678901234567890"; break;
                case 5:
                    Payload = "abcdefghijklmnopqrstuvwxyz123456789012345678901234567890abcdefghijklmnopqrstuvwxyz123456789012345678901234567890" +
                              "abcdefghijklmnopqrstuvwxyz123456789012345678901234567890abcdefghijklmnopqrstuvwxyz123456789012345678901234567890";
                    break;
            }
        }

        public class CelloContainer
        {
            public string Mac { get; set; }
            public string Ip { get; set; }
            public string Desc { get; set; }
            public string Hardware { get; set; }
            public string FreeHeap { get; set; }

            public double SendCount { get; set; }
            public double ReceiveCount { get; set; }
            public double MinLatency { get; set; }                          
            public double MaxLatency { get; set; }
            public double AvgLatency { get; set; }

            public ConcurrentBag<string> Requests { get; set; }
            public ConcurrentBag<CelloSendRecieveInfo> SendReceiveList { get; set; }

            // add latency for avg and min/max computation
            public void AddnewLatency(double latency)
            {
                // The average is updated before min and max. It depends on ReceiveCount already
                // counting this sample.
                AddToAvg(latency);
                // Set Min
                if (MinLatency == Double.MinValue || MinLatency > latency) {
                    MinLatency = latency;
                }
                // Set Max
                if (MaxLatency == Double.MinValue || MaxLatency < latency)
                {
                    MaxLatency = latency;
                }
            }

            // add new latency to avg
            private void AddToAvg(double newValue)
            {
                if (AvgLatency == Double.MinValue)
                {
                    AvgLatency = 0;
                }
                // Running mean avg += (x - avg) / n, with n taken from ReceiveCount. For example,
                // with avg 10 after one receive, a latency of 20 with ReceiveCount 2 gives 10 +
                // (20 - 10) / 2 = 15.
                AvgLatency += (newValue - AvgLatency) / ReceiveCount;
            }
        }

        public class CelloSendRecieveInfo
        {
            public DateTime SendTime { get; set; }
            public DateTime ReceiveTime { get; set; }

            public TimeSpan Latency
            {
                // Computed on each read. Until ReceiveTime is assigned it holds the default
                // DateTime, so the span is negative.
                get { return ReceiveTime - SendTime;  }
            }
            public int PackageNumber { get; set; }
            public string Content { get; set; }
        }

        public class CelloDebugInfo
        {
            public string Mac { get; set; }
            public string Hardware { get; set; }
            public string Firmware { get; set; }
            public string StartupTime { get; set; }
            public string SSID { get; set; }
            public string RSSI { get; set; }
            public string FreeHeap { get; set; }
            public string Temp { get; set; }
            public string TempF { get; set; }
            public string TempB { get; set; }
            public string Spiffs { get; set; }
            public string Valve { get; set; }
            public string ValveP { get; set; }
            public string SetPoint { get; set; }
            public string Relais { get; set; }
            public string Dip { get; set; }

            public CelloDebugInfo(string input)
            {
                // For example, "Mac=aa;Temp=21" sets Mac to "aa" and Temp to "21". Segments
                // without '=' are skipped.
                var splits = input.Split(';');
                foreach (var split in splits)
                {
                    if (split.IndexOf('=') >= 0)
                    {
                        string variableName = split.Substring(0, split.IndexOf('='));
                        // The value keeps everything after the first '=', so "Dip=a=b" stores
                        // "a=b".
                        string value = split.Substring(split.IndexOf('=') + 1);
                        // GetProperty matches public property names case-sensitively. An unmatched
                        // name returns null, and the null-conditional call then skips that
                        // segment.
                        var celloDebugInfoPropertyInfo = this.GetType().GetProperty(variableName);
                        celloDebugInfoPropertyInfo?.SetValue(this, value, null);                        
                    }
                }
            }
        }
    }
}
