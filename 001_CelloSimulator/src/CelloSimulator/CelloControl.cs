/*
 * Shows one device's status as a row of labels and, while a stress test runs, a live availability
 * chart and a latency gauge, all fed from the Cello container's send/receive records. A stress
 * test starts after a short random delay and then runs on its own background thread, which sends
 * echo telegrams at the manager's interval until stopped. DataReceived matches each OK answer to
 * its send record, which feeds the latency and availability figures that UpdateUI turns into
 * labels and chart points on its next call. The same answers drive a firmware update, which sends
 * queued data telegrams one at a time and only moves on once each one is acknowledged.
 */
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Timers;
using System.Windows.Forms;
using static CelloSimulator.CelloManager;
using KissNetData;
using KissNetData.Answer;
using KissNetData.Command;
using KissNetData.Data;
using LiveCharts;
using LiveCharts.Configurations;
using LiveCharts.Wpf;
using static CelloSimulator.MainForm;
using CelloSimulator.Winforms.Cartesian.ConstantChanges;
using Timer = System.Threading.Timer;

namespace CelloSimulator
{
    public partial class CelloControl : UserControl
    {
        /// <summary>
        /// The send thread currently allowed to run; a thread whose reference no longer matches
        /// this field exits its loop.
        /// </summary>
        private Thread _sendDataThread;
        /// <summary>
        /// Set before the delayed thread starts, so a second StartStressTest during the delay does
        /// nothing.
        /// </summary>
        private bool _runStresstest = false;
        private Timer _startDelayTimer;
        /// <summary>
        /// Static, so one lock is shared by every CelloControl; it serialises DataReceived against
        /// UpdateUI's reading and replacing of SendReceiveList.
        /// </summary>
        private static object _sendReceiveLock = new object();
        /// <summary>
        /// True between the update button turning a firmware update on and the last packet being
        /// acknowledged, or the button being pressed again.
        /// </summary>
        private bool _isUpdating = false;
        private System.Timers.Timer _firmwareUpdateTimer;
        private bool _updateOngoing = false;
        public CelloContainer Cello { get; set; }
        public CelloDebugInfo DebugInfo { get; set; }

        private MainForm _mainForm { get; set; }

        public DateTime LastGraphUpdate { get; set; }
        public int ErrorCount { get; set; }

        /// <summary>
        /// Fills the labels, then styles the latency gauge and the availability chart. Nothing is
        /// plotted until UpdateUI runs with a stress test active.
        /// </summary>
        public CelloControl(MainForm mainForm)
        {
            InitializeComponent();

            _mainForm = mainForm;
            UpdateUI(true);
            ErrorCount = 0;
            angularGauge1.Value = 0;
            angularGauge1.FromValue = 0;
            // The gauge spans 0 to 200 ms, matching the 200 ms cap and fallback that
            // CalculateForTimespan returns.
            angularGauge1.ToValue = 200;
            angularGauge1.TicksForeground = System.Windows.Media.Brushes.White;
            angularGauge1.Base.Foreground = System.Windows.Media.Brushes.White;
            angularGauge1.Base.FontWeight = System.Windows.FontWeights.Bold;
            angularGauge1.Base.Background = System.Windows.Media.Brushes.Transparent;
            angularGauge1.Base.FontSize = 9;

            angularGauge1.SectionsInnerRadius = 0.5;
            angularGauge1.Wedge = 280;
            angularGauge1.DisableAnimations = true;

            // Four coloured bands over 0–200: 0–30, 30–60, 60–100 and 100–200.
            angularGauge1.Sections.Add(new AngularSection
            {
                FromValue = 0,
                ToValue = 30,
                Fill = new System.Windows.Media.SolidColorBrush(System.Windows.Media.Color.FromRgb(0, 140, 0))
            });
            angularGauge1.Sections.Add(new AngularSection
            {
                FromValue = 30,
                ToValue = 60,
                Fill = new System.Windows.Media.SolidColorBrush(System.Windows.Media.Color.FromRgb(37, 200, 30))
            });

            angularGauge1.Sections.Add(new AngularSection
            {
                FromValue = 60,
                ToValue = 100,
                Fill = new System.Windows.Media.SolidColorBrush(System.Windows.Media.Color.FromRgb(247, 166, 37))
            });

            angularGauge1.Sections.Add(new AngularSection
            {
                FromValue = 100,
                ToValue = 200,
                Fill = new System.Windows.Media.SolidColorBrush(System.Windows.Media.Color.FromRgb(254, 57, 57))
            });



            cartesianChart1.Series = new SeriesCollection
            {
                new LineSeries
                {
                    Values = new ChartValues<double> {0}
                }
            };
            cartesianChart1.Hoverable = false;
            cartesianChart1.DataTooltip = null;
            cartesianChart1.LegendLocation = LiveCharts.LegendLocation.None;

            cartesianChart1.AxisX = new AxesCollection();
            cartesianChart1.DisableAnimations = true;

            // Registers a global LiveCharts mapping for MeasureModel: X is the timestamp in ticks
            // and Y is the value, so the X axis works in ticks.
            Charting.For<MeasureModel>(Mappers.Xy<MeasureModel>()
                .X(model => model.DateTime.Ticks)   //use DateTime.Ticks as X
                .Y(model => model.Value));           //use the value property as Y

            // ChartValues is the collection that UpdateUI appends to; the series below is bound to
            // it.
            ChartValues = new ChartValues<MeasureModel>();
            cartesianChart1.Series = new SeriesCollection
            {
                new LineSeries
                {
                    Values = ChartValues,
                    PointGeometrySize = 4,
                    StrokeThickness = 2
                }
            };

            cartesianChart1.AxisX.Add(new LiveCharts.Wpf.Axis()
            {
                DisableAnimations = true,
                //lets set how to display the X Labels
                LabelFormatter = value => new DateTime((long)value).ToString("mm:ss"),
                //clean the chart
                ShowLabels = false,
                Separator = new LiveCharts.Wpf.Separator()
                {
                    //Step forces the distance between each separator in the X axis
                    Step = TimeSpan.FromSeconds(1).Ticks
                }
            });
            // Sets an initial time window, so the empty chart already shows the last ten seconds.
            SetAxisLimits(DateTime.Now);

        }
        public ChartValues<MeasureModel> ChartValues { get; set; }


        /// <summary>
        /// Moves the X window to run from 10 s before now to 1 s after it. Example: now at 12:00:20
        /// shows 12:00:10 to 12:00:21. The Y range is widened to at least 50–100, replacing any
        /// limit above 100, below 50 or still unset (NaN).
        /// </summary>
        private void SetAxisLimits(DateTime now)
        {
            cartesianChart1.AxisX[0].MaxValue = now.Ticks + TimeSpan.FromSeconds(1).Ticks; // lets force the axis to be 1 second ahead
            cartesianChart1.AxisX[0].MinValue = now.Ticks - TimeSpan.FromSeconds(10).Ticks;
            // AxisY[0] is only read once the Y axes are attached to a chart.
            if (cartesianChart1.AxisY.Chart != null)
            {
                if (cartesianChart1.AxisY[0].MaxValue > 100 || double.IsNaN(cartesianChart1.AxisY[0].MaxValue))
                    cartesianChart1.AxisY[0].MaxValue = 100;
            }
            if (cartesianChart1.AxisY.Chart != null)
            {
                if (cartesianChart1.AxisY[0].MinValue < 50 || double.IsNaN(cartesianChart1.AxisY[0].MinValue))
                    cartesianChart1.AxisY[0].MinValue = 50;
            }
        }


        /// <summary>
        /// Returns (availability %, average latency ms) for sends in the one-second window from t+1
        /// s ago to t ago; a default t of zero means 1 s. Example: t = 2 s with 10 sends and 8
        /// answers averaging 45 ms gives (80, 45). An empty window or any exception gives (0, 200).
        /// </summary>
        private KeyValuePair<double, double> CalculateForTimespan(TimeSpan t = new TimeSpan())
        {
            try
            {
                if (t == new TimeSpan())
                    t = TimeSpan.FromSeconds(1);

                var filteredbag = new ConcurrentBag<CelloSendRecieveInfo>();
                var latencies = new List<double>();

                // The window lies t in the past so that recent sends have had time to be answered
                // before they count as lost.
                foreach (var currElem in Cello.SendReceiveList.Where(celloSendRecieveInfo =>
                    celloSendRecieveInfo.SendTime >= DateTime.Now.Subtract(t.Add(TimeSpan.FromSeconds(1))) && celloSendRecieveInfo.SendTime <= DateTime.Now.Subtract(t)).ToList())
                {
                    filteredbag.Add(currElem);
                    // A ReceiveTime still at its default means no answer has arrived, so that
                    // record adds no latency.
                    if (currElem.ReceiveTime != default(DateTime))
                    {
                        latencies.Add(currElem.Latency.TotalMilliseconds);
                    }
                }

                if (filteredbag.Any())
                {
                    int receivecnt = filteredbag.Count(currElem => currElem.ReceiveTime != default(DateTime));
                    double availibility = 0;
                    if (receivecnt > 0)
                        availibility = (float)receivecnt / filteredbag.Count * 100;

                    // Answers are present but none carry a latency, so the gauge shows its top
                    // value; averages above 200 are held at 200.
                    double latency = latencies.Any() ? latencies.Average() : 200;
                    if (latency > 200)
                        latency = 200;

                    return (new KeyValuePair<double, double>(availibility, latency));
                }


            }
            catch
            {
            }
            return (new KeyValuePair<double, double>(0, 200));
        }

        /// <summary>
        /// Same window as CalculateForTimespan, but returns only the percentage answered. With no
        /// sends in the window the float division is 0/0, giving NaN. Exceptions are rethrown.
        /// </summary>
        private double CalculateAvailibilityForLast(TimeSpan t = new TimeSpan())
        {
            try
            {
                if (t == new TimeSpan())
                    t = TimeSpan.FromSeconds(1);

                var filteredbag = new ConcurrentBag<CelloSendRecieveInfo>();

                foreach (var fil in Cello.SendReceiveList.Where(o =>
                    o.SendTime >= DateTime.Now.Subtract(t.Add(TimeSpan.FromSeconds(1))) && o.SendTime <= DateTime.Now.Subtract(t)).ToList())
                {
                    filteredbag.Add(fil);
                }
                var overall = filteredbag.Count;

                return ((float)filteredbag.Count(o => (o.ReceiveTime != default(DateTime))) / overall) * 100;
            }
            catch (Exception e)
            {
                throw;
            }
        }

        /// <summary>
        /// Average latency in ms over the same window. Average throws on an empty list when nothing
        /// was answered; the catch turns that, or any other error, into 200.
        /// </summary>
        private double CalculateLatencyForLast(TimeSpan t = new TimeSpan())
        {
            try
            {
                if (t == new TimeSpan())
                    t = TimeSpan.FromSeconds(1);

                var filteredbag = new List<double>();

                foreach (var fil in Cello.SendReceiveList.Where(o =>
                    o.SendTime >= DateTime.Now.Subtract(t.Add(TimeSpan.FromSeconds(1))) && o.SendTime <= DateTime.Now.Subtract(t)).ToList())
                {
                    if (fil.ReceiveTime != default(DateTime))
                    {
                        filteredbag.Add(fil.Latency.TotalMilliseconds);
                    }


                }
                return (filteredbag.Average());
            }
            catch (Exception e)
            {
            }
            return 200;
        }

        /// <summary>
        /// Refreshes every label from Cello and DebugInfo. While a stress test runs, it adds at
        /// most one chart point per second. When Cello is null it only hides the chart and gauge
        /// and sets the two buttons.
        /// </summary>
        public void UpdateUI(bool init = false)
        {
            if (Cello != null)
            {


                // The error suffix appears only after an unmatched answer has raised ErrorCount.
                Label_Cello_Desc.Text = Cello.Desc + ((ErrorCount > 0) ? " ( err: " + ErrorCount + ")" : "");
                Label_Mac.Text = Cello.Mac;
                Label_IP.Text = Cello.Ip;

                // double.MinValue marks "no latency yet", as set by ResetTestValues; until then
                // the label keeps its previous text.
                if (Cello.MinLatency != double.MinValue)
                {
                    Label_Latency_desc.Text = "Min / Avg / Max" + Environment.NewLine + Cello.MinLatency.ToString("0") +
                                              " / " + Cello.AvgLatency.ToString("0") +
                                              " / " + Cello.MaxLatency.ToString("0");
                }

                lock (_sendReceiveLock)
                {
                    if (Cello.SendCount > 0)
                    {
                        Label_Send_Receive.Text = Cello.SendCount.ToString("") + " / " + Cello.ReceiveCount.ToString("0") + ((Cello.ReceiveCount > 0)
                            ? " [" + (Cello.ReceiveCount / Cello.SendCount * 100).ToString("000.00") + "%]"
                            : "--0%--");
                    }

                    // Runs at most once a second, so frequent UpdateUI calls do not flood the
                    // chart.
                    if ((DateTime.Now - LastGraphUpdate).TotalSeconds > 1)
                    {
                        LastGraphUpdate = DateTime.Now;

                        if (cartesianChart1.Visible && _runStresstest)
                        {
                            DateTime now = DateTime.Now;
                            // Uses the window from 3 s to 2 s ago, giving answers two seconds to
                            // arrive before the point is plotted.
                            KeyValuePair<double, double> retVal = CalculateForTimespan(TimeSpan.FromSeconds(2));
                            ChartValues.Add(new MeasureModel
                            {
                                DateTime = now,
                                Value = retVal.Key
                            });

                            angularGauge1.Value = retVal.Value;

                            SetAxisLimits(now);

                            // Keeps at most 30 points, about the last 30 seconds at one point per
                            // second.
                            if (ChartValues.Count > 30) ChartValues.RemoveAt(0);


                            // Keeps only records sent within the last 15 s and swaps in a fresh
                            // bag. This is done under the lock so DataReceived never searches a
                            // list that is half replaced.
                            var removeoldbag = new ConcurrentBag<CelloSendRecieveInfo>();
                            foreach (var testresult in Cello.SendReceiveList.Where(sendReceive => sendReceive.SendTime >= DateTime.Now.Subtract(TimeSpan.FromSeconds(15))).ToList())
                            {
                                removeoldbag.Add(testresult);
                            }
                            Cello.SendReceiveList = removeoldbag;
                        }
                    }
                }



                if (DebugInfo != null)
                {
                    // Free heap prefers the value from the latest OK answer's code over the one
                    // reported in DebugInfo.
                    Label_Hardware.Text = DebugInfo.Hardware +
                                          " Heap [" + (!string.IsNullOrWhiteSpace(Cello.FreeHeap) ? Cello.FreeHeap : DebugInfo.FreeHeap) + "]";
                    Label_RSSI.Text = DebugInfo.RSSI;
                }
                else if (!string.IsNullOrWhiteSpace(Cello.FreeHeap))
                {
                    Label_Hardware.Text = "Heap [" + Cello.FreeHeap + "]";

                }




                if (Cello == null || (string.IsNullOrWhiteSpace(Cello.Mac) && button_Identify.Visible))
                {
                    button_Identify.Visible = false;
                }
                else if (!button_Identify.Visible)
                {
                    button_Identify.Visible = true;
                }


                if (_runStresstest == false)
                {
                    angularGauge1.Visible = false;
                    cartesianChart1.Visible = false;
                }
                else
                {
                    if (!angularGauge1.Visible)
                    {
                        angularGauge1.Visible = true;
                        cartesianChart1.Visible = true;
                    }
                }
            }
            else
            {
                angularGauge1.Visible = false;
                cartesianChart1.Visible = false;
            }


            // This assignment runs last, so the identify button ends up visible exactly when a
            // Cello is set.
            button_Identify.Visible = Cello != null;

            // During an update the button shows how many packets are still queued, counting the
            // one awaiting its ack.
            buttonUpdate.Text = _isUpdating
                ? _firmwareTelegrams.Count + " packets"
                : "Update";

        }

        /// <summary>
        /// One semicolon-separated line: description, MAC, IP, RSSI, hardware, send count, receive
        /// count, receive ratio and min/avg/max latency. Missing DebugInfo fields come out empty.
        /// </summary>
        public string GenerateDebugString()
        {
            return (Cello.Desc + ";" + Cello.Mac + ";" + Cello.Ip + ";" + DebugInfo?.RSSI + ";" +
                    DebugInfo?.Hardware + ";" + Cello.SendCount +
                    ";" + Cello.ReceiveCount + ";" + (Cello.ReceiveCount / Cello.SendCount * 100).ToString("000.00") + ";" +
                    Cello.MinLatency.ToString("0") + " ; " + Cello.AvgLatency.ToString("0") +
                    " ; " + Cello.MaxLatency.ToString("0"));

        }

        /// <summary>
        /// Sends one echo per Interval until _runStresstest is cleared or a newer send thread has
        /// started. An exception is logged and ends this thread.
        /// </summary>
        private void SendStressTestTask()
        {
            while (_runStresstest && _sendDataThread == Thread.CurrentThread)
            {
                try
                {
                    // A new echo telegram is built each round, so changes to the manager's payload
                    // or interval apply from the next send.
                    var kissnet = new KissNetCommandEcho(_mainForm.GetCelloDeviceId(), Cello.Mac, _mainForm.celloManager.Payload);
                    _mainForm.SendToUdp(kissnet, Cello);
                }
                catch (Exception e)
                {
                    Console.WriteLine(e);
                    return;
                }
                Thread.Sleep(_mainForm.celloManager.Interval);
            }
        }

        /// <summary>
        /// Only KissNetAnswerOk is handled; other telegram types pass through the switch unchanged.
        /// Exceptions are logged and rethrown to the caller.
        /// </summary>
        public void DataReceived(KissNetTelegram telegram)
        {

            try
            {
                switch (telegram)
                {
                    case KissNetAnswerOk answerOk:
                        lock (_sendReceiveLock)
                        {

                            // Answers are paired with send records by telegram number. The first
                            // matching record is taken.
                            var elem = Cello.SendReceiveList.FirstOrDefault(sendReceive => sendReceive.PackageNumber == answerOk.AnswerTelegramNumber);


                            if (elem == null)
                            {
                                ErrorCount++;
                                _mainForm.AddLineToConsoleThreadSafe($"Error -> Item was not contained in list: {answerOk.AnswerTelegramNumber}", ConsoleLogEntry.EnumLogType.Error);
                                // Leaves the switch without touching counters. The lock is still
                                // released, because leaving the lock block does that.
                                break;
                            }

                            elem.ReceiveTime = DateTime.Now;
                            Cello.ReceiveCount++;
                            Cello.AddnewLatency(elem.Latency.TotalMilliseconds);

                            // A nonzero answer code is kept as the free-heap text that UpdateUI
                            // shows.
                            if (answerOk.Code != 0)
                            {
                                Cello.FreeHeap = $"{answerOk.Code}";
                            }

                            if (_isUpdating)
                            {
                                // Runs while _sendReceiveLock is still held, so firmware acks are
                                // handled in the same order as the answers arrive.
                                FirmwareUpdateOkReceived(answerOk);
                            }

                        }

                        break;
                }

            }
            catch (Exception e)
            {
                Console.WriteLine(e);
                throw;
            }

        }

        /// <summary>
        /// Starts one device's test after a random 1–199 ms delay (Next's upper bound is
        /// exclusive), which spreads out the first sends when many controls start together.
        /// </summary>
        public void StartStressTest()
        {

            if (_runStresstest == false)
            {
                // The timer fires once, because its period is Timeout.Infinite.
                _startDelayTimer = new System.Threading.Timer(StartStressTestThread, null, RandomGenerator.Next(1, 200), Timeout.Infinite);
                _runStresstest = true;
            }
        }

        private void StartStressTestThread(object state)
        {
            // The timer fires on a thread-pool thread, so the button is coloured on the UI thread.
            BeginInvoke((Action)(() => Button_StressTest.BackColor = System.Drawing.Color.Green));

            // Only the first control to start records the shared test start time; ResetTestValues
            // clears it again.
            if (_mainForm.TestStartDateTime == DateTime.MinValue)
                _mainForm.TestStartDateTime = DateTime.Now;


            // Assigning the field before Start makes the new thread the only one that passes the
            // loop check in SendStressTestTask.
            _sendDataThread = new Thread(SendStressTestTask)
            {
                IsBackground = true,
                Priority = ThreadPriority.Normal
            };
            _sendDataThread.Start();
        }

        /// <summary>
        /// Only clears the flag. The send thread exits after finishing its current sleep, or once a
        /// restart has started a newer one.
        /// </summary>
        public void StopStressTest()
        {
            if (_runStresstest)
            {
                _runStresstest = false;
                Button_StressTest.BackColor = Control.DefaultBackColor;
            }
        }

        /// <summary>
        /// Clears the counters and latency figures and puts back the "no latency" marker, so the
        /// next test's statistics start from nothing.
        /// </summary>
        public void ResetTestValues()
        {
            Cello.SendCount = 0;
            Cello.ReceiveCount = 0;
            Cello.MinLatency = double.MinValue;
            Cello.MaxLatency = double.MinValue;
            Cello.AvgLatency = 0;
            _mainForm.TestStartDateTime = DateTime.MinValue;
        }

        private void Button_StressTest_Click(object sender, EventArgs e)
        {
            // A control with no Cello or no MAC acts as the "all devices" row: its button starts
            // or stops every device through the manager and sets only its own flag locally.
            bool macNotSpecified = Cello == null || string.IsNullOrWhiteSpace(Cello.Mac);
            if (_runStresstest)
            {
                if (macNotSpecified)
                {
                    _mainForm.celloManager.StopStressTestAllCellos();
                    _runStresstest = false;
                }
                else
                {
                    StopStressTest();
                }
            }
            else
            {
                if (macNotSpecified)
                {
                    _runStresstest = true;
                    _mainForm.celloManager.StartStressTestAllCellos();
                }
                else
                {
                    StartStressTest();
                }
            }
        }

        /// <summary>
        /// Sends a configuration telegram to this device's MAC, passing a null container to
        /// SendToUdp, unlike the echo and firmware sends.
        /// </summary>
        private void button_Identify_Click(object sender, EventArgs e)
        {
            if (Cello == null)
                return;
            var kissnet = new KissNetTelegram(_mainForm.GetCelloDeviceId(), Cello.Mac);
            kissnet.DataBody =
                "|YSCFG|CFG=Identify|V=0";
            _mainForm.SendToUdp(kissnet, null);
        }

        /// <summary>
        /// Sets the same animation switch on the gauge and the chart.
        /// </summary>
        public void SetAnimation(bool disableAnimation)
        {
            angularGauge1.DisableAnimations = disableAnimation;
            cartesianChart1.DisableAnimations = disableAnimation;
        }

        /// <summary>
        /// Pending firmware packets in send order. The head is the packet in flight and stays
        /// queued until its ack arrives.
        /// </summary>
        private ConcurrentQueue<KissNetDataTelegram> _firmwareTelegrams = new ConcurrentQueue<KissNetDataTelegram>();

        /// <summary>
        /// Each press toggles the update. Starting reads the current firmware file into telegrams,
        /// sends the first one at once and arms a 30 s resend timer. Stopping discards the queue
        /// and the timer.
        /// </summary>
        private void buttonUpdate_Click(object sender, EventArgs e)
        {
            // A fresh queue on every press, so packets left from a stopped update are never sent.
            _firmwareTelegrams = new ConcurrentQueue<KissNetDataTelegram>();
            _isUpdating = !_isUpdating;

            if (_isUpdating)
            {
                KissNetDataTelegram firstTelegram = null;
                foreach (var dTel in KissNetFactory.CreateDataTelegramsByFile(_mainForm.GetCelloDeviceId(), Cello.Mac, CelloConfigurator.GetCurrentFirmwarePath()))
                {
                    if (firstTelegram == null)
                        firstTelegram = dTel;
                    _firmwareTelegrams.Enqueue(dTel);
                }
                _mainForm.SendToUdp(firstTelegram, Cello);


                _firmwareUpdateTimer = new System.Timers.Timer();
                _firmwareUpdateTimer.Elapsed += FirmwareUpdateTimerOnElapsed;
                _firmwareUpdateTimer.Interval = 30000;
                _firmwareUpdateTimer.Start();
            }
            else
            {

                _firmwareUpdateTimer.Stop();
                _firmwareUpdateTimer = null;
            }

        }

        /// <summary>
        /// Resends the head packet. This happens either because its ack did not arrive within 30 s,
        /// or 250 ms after the previous packet was acknowledged.
        /// </summary>
        private void FirmwareUpdateTimerOnElapsed(object sender, ElapsedEventArgs elapsedEventArgs)
        {
            // Peek, not dequeue: only a matching ack in FirmwareUpdateOkReceived removes a packet.
            _firmwareTelegrams.TryPeek(out var fTelegram);
            if (fTelegram != null)
                _mainForm.SendToUdp(fTelegram, Cello);
            // Setting Interval on a running System.Timers.Timer restarts its countdown. Each
            // packet therefore waits 30 s for its ack before being resent. The field is null once
            // the update has stopped, so the timer that fired is the one set.
            ((System.Timers.Timer)sender).Interval = 30000;
        }

        /// <summary>
        /// Handles an ack during an update. It counts only if it comes from the head packet's
        /// destination and carries that packet's telegram number. Other OK answers leave the queue
        /// untouched.
        /// </summary>
        private void FirmwareUpdateOkReceived(KissNetAnswerOk answer)
        {
            _firmwareTelegrams.TryPeek(out var fTelegram);
            if (fTelegram != null && answer.AddressFrom == fTelegram.AddressTo && fTelegram.TelegramNumber == answer.AnswerTelegramNumber)
            {
                _firmwareTelegrams.TryDequeue(out fTelegram);
                // Shortens the wait so the timer sends the next head packet 250 ms from now
                // instead of waiting out the 30 s resend delay.
                _firmwareUpdateTimer.Interval = 250;
            }

            // When the last packet has been acknowledged, the timer stops and the update flag
            // clears, so UpdateUI shows "Update" again.
            if (_firmwareUpdateTimer != null && (_firmwareTelegrams.Count == 0))
            {
                _firmwareUpdateTimer.Stop();
                _firmwareUpdateTimer = null;
                _isUpdating = false;
            }
        }
    }
}
