/*
 * Wraps a System.IO.Ports.SerialPort as an IConnection that reopens itself. The constructor and
 * the pass-through properties configure the port. OpenConnection opens it and reports progress
 * through ConnectionStateChanged. On success it starts a background observer thread that checks
 * IsOpen every second; on failure it starts a thread that waits ten seconds and calls
 * OpenConnection again. Incoming bytes are drained in SerialPort_DataReceived and raised as one
 * DataReceived array per driver event, and CloseConnection aborts both helper threads before
 * closing the port so neither reopens it.
 */
using System;
using System.Collections.Generic;
using System.IO.Ports;
using System.Threading;

namespace InterfacesAndClasses2.Connection.Serial
{
    public class SerialPortConnection : IConnection
    {
        /// <summary>
        /// Runs ObserveConnection; it is replaced on each successful open and is aborted and
        /// cleared by CloseConnection.
        /// </summary>
        private Thread _connectionObserverThread;
        /// <summary>
        /// Holds the pending ten-second retry so that a new failure or CloseConnection can abort
        /// it.
        /// </summary>
        private Thread _waitAndRetryToOpenConnectionThread;
        private SerialPort _serialPort;
        private string _comPort;
        /// <summary>
        /// Set after each successful Open so that the next Frame error is swallowed once; other
        /// error types are not swallowed and do not clear it.
        /// </summary>
        private bool _ignoreFirstFrameError;

        public string ShortDisplayText
        {
            // Returns the text given to the constructor, not the normalized port name: "3" shows
            // as "3" while PortName is "COM3".
            get { return _comPort; }
        }

        public string TypeAsString
        {
            get { return "COM"; }
        }

        public SerialPort SerialPort
        {
            get { return _serialPort; }
        }

        public string ComPort
        {
            get { return _comPort; }
        }

        /// <summary>
        /// Setting this changes only the SerialPort; _comPort, and so ComPort and ShortDisplayText,
        /// keep the constructor value.
        /// </summary>
        public string Portname
        {
            get { return SerialPort.PortName; }
            // Accepts "3" or "com3"; a bare number gets the "COM" prefix. The prefix check is
            // case-insensitive, here and in the constructor.
            set { SerialPort.PortName = value.ToUpper().StartsWith("COM") ? value : "COM" + value; }
        }

        public int Baudrate
        {
            get { return SerialPort.BaudRate; }
            set { SerialPort.BaudRate = value; }
        }

        public StopBits StopBits
        {
            get { return SerialPort.StopBits; }
            set { SerialPort.StopBits = value; }
        }

        public Parity Parity
        {
            get { return SerialPort.Parity; }
            set { SerialPort.Parity = value; }
        }

        public int Databits
        {
            get { return SerialPort.DataBits; }
            set { SerialPort.DataBits = value; }
        }

        public bool UseDtr
        {
            get { return SerialPort.DtrEnable; }
            set { SerialPort.DtrEnable = value; }
        }

        public bool UseRts
        {
            get { return SerialPort.RtsEnable; }
            set { SerialPort.RtsEnable = value; }
        }

        public Handshake Handshake
        {
            get { return SerialPort.Handshake; }
            set { SerialPort.Handshake = value; }
        }


        /// <summary>
        /// Configures the port without opening it; the defaults give 9600 baud, 8 data bits, no
        /// parity, one stop bit, DTR on, RTS off and no handshake. ErrorReceived is attached once
        /// here, while DataReceived is attached in OpenConnection.
        /// </summary>
        public SerialPortConnection(string comPort, int baudRate = 9600, System.IO.Ports.StopBits stopBits = System.IO.Ports.StopBits.One, System.IO.Ports.Parity parity = System.IO.Ports.Parity.None, int dataBits = 8, bool dtrEnable= true, Handshake handshake = Handshake.None, bool rtsEnable = false)
        {
            _comPort = comPort;
            _serialPort = new SerialPort();
            _serialPort.ErrorReceived += SerialPort_ErrorReceived;
            // comPort must not be null. Only the prefix is tested and nothing is upper-cased:
            // "com3" stays "com3" and "3" becomes "COM3".
            SerialPort.PortName = ComPort.ToUpper().StartsWith("COM") ? ComPort : "COM" + ComPort;
            SerialPort.BaudRate = baudRate;
            SerialPort.StopBits = stopBits;
            SerialPort.Parity = parity;
            SerialPort.DataBits = dataBits;
            SerialPort.DtrEnable = dtrEnable;
            SerialPort.Handshake = handshake;
            SerialPort.RtsEnable = rtsEnable;
        }

        /// <summary>
        /// Turns driver error events into ConnectionStateChanged messages, except the single Frame
        /// error allowed right after an open.
        /// </summary>
        private void SerialPort_ErrorReceived(object sender, SerialErrorReceivedEventArgs e)
        {
            if (_ignoreFirstFrameError && e.EventType == SerialError.Frame)
            {
                _ignoreFirstFrameError = false;
                return;
            }
            if (ConnectionStateChanged != null)
            {
                ConnectionStateChanged.Invoke(this, new ConnectionStateEventArgs(true, "[ERR] Error received from COM port: '" + e.EventType + "'", false));
            }
        }

        /// <summary>
        /// Reflects only SerialPort.IsOpen; OpenConnection and the observer decide everything from
        /// it.
        /// </summary>
        public bool HasConnection()
        {
            return SerialPort.IsOpen;
        }

        public void OpenConnection()
        {
            // Returning early when already open keeps a second call from reopening the port or
            // starting another observer thread.
            if (HasConnection())
            {
                return;
            }

            // Removing before adding keeps one subscription however often retries and the observer
            // call this; otherwise each reopen would add a handler and each arrival would be
            // raised once per handler.
            SerialPort.DataReceived -= SerialPort_DataReceived;
            SerialPort.DataReceived += SerialPort_DataReceived;

            if (ConnectionStateChanged != null)
            {
                ConnectionStateChanged.Invoke(this, new ConnectionStateEventArgs(false, "Opening serial port", true));
                ConnectionStateChanged.Invoke(this, new ConnectionStateEventArgs(false, "COM settings : '"
                                                                                        + SerialPort.PortName + "' BaudRate: '"
                                                                                        + SerialPort.BaudRate + "' StopBits: '"
                                                                                        + SerialPort.StopBits + "' Parity: '"
                                                                                        + SerialPort.Parity + "' DataBits: '"
                                                                                        + SerialPort.DataBits + "'", true));
            }
            // A failed Open is only reported here; the check below chooses between observer and
            // retry.
            try
            {
                SerialPort.Open();
                _ignoreFirstFrameError = true;
            }
            catch (Exception ex)
            {
                if (ConnectionStateChanged != null)
                {
                    ConnectionStateChanged.Invoke(this, new ConnectionStateEventArgs(false, "[ERR] Error : '" + ex.Message + "'", true));
                }
            }

            // Reads IsOpen again rather than trusting the try block, so the result event and the
            // thread choice follow the port's actual state.
            var hasConnection = HasConnection();
            var resultString = "Port '" + SerialPort.PortName + (hasConnection ? "' ready..." : "' NOT ready...");

            if (ConnectionStateChanged != null)
            {
                ConnectionStateChanged.Invoke(this, new ConnectionStateEventArgs(hasConnection, resultString));
            }

            // The observer is a background thread, so it does not keep the process alive.
            if (hasConnection)
            {
                //Initialize the connection observer thread
                _connectionObserverThread = new Thread(ObserveConnection);
                _connectionObserverThread.IsBackground = true;
                _connectionObserverThread.Start();
                return;
            }
            //try to connect again in ten seconds; a retry still waiting from an earlier call is stopped,
            //so the field holds the only one and CloseConnection can abort it
            if (_waitAndRetryToOpenConnectionThread != null && _waitAndRetryToOpenConnectionThread != Thread.CurrentThread)
                _waitAndRetryToOpenConnectionThread.Abort();
            // Unlike the observer, this thread is not marked background, so it keeps the process
            // running during its ten-second wait.
            _waitAndRetryToOpenConnectionThread = new Thread(WaitAndRetryToOpenConnection);
            _waitAndRetryToOpenConnectionThread.Start();
        }


        /// <summary>
        /// Runs on its own thread; the empty catch keeps an exception from the sleep or from
        /// OpenConnection from escaping the thread.
        /// </summary>
        private void WaitAndRetryToOpenConnection()
        {
            try
            {
                Thread.Sleep(10000);
                // The retry calls OpenConnection, which starts yet another retry thread if it
                // fails again. Retries continue until the port opens or CloseConnection aborts the
                // thread.
                OpenConnection();
            }
            catch (Exception)
            {
            }
        }

        /// <summary>
        /// Runs on the thread SerialPort uses for its events. It reads byte by byte until
        /// BytesToRead is zero, so bytes that arrive while draining join the same array, and one
        /// message may be split across several events.
        /// </summary>
        private void SerialPort_DataReceived(object sender, SerialDataReceivedEventArgs e)
        {
            try
            {
                var bytes = new List<byte>();
                while (SerialPort.BytesToRead > 0)
                {
                    bytes.Add((byte)SerialPort.ReadByte());
                }

                // Raised even when nothing was pending, in which case the array is empty.
                if (DataReceived != null)
                {
                    DataReceived.Invoke(this, new DataReceivedEventArgs(bytes.ToArray()));
                }
            }
            catch (Exception ex)
            {
                // Read errors become a state event and are not rethrown on the SerialPort event
                // thread.
                if (ConnectionStateChanged != null)
                {
                    ConnectionStateChanged.Invoke(this, new ConnectionStateEventArgs(true, "[ERR] Error while reading Serial Data : '" + ex.Message + "'", false));
                }
            }
        }

        /// <summary>
        /// Stops the observer first; otherwise its next check would find the port closed, report
        /// the loss and reopen it.
        /// </summary>
        public void CloseConnection()
        {
            if (_connectionObserverThread != null)
            {
                _connectionObserverThread.Abort();
            }
            _connectionObserverThread = null;
            if (_waitAndRetryToOpenConnectionThread != null)
            {
                // A pending retry would reopen the port after the deliberate close.
                _waitAndRetryToOpenConnectionThread.Abort();
            }
            _waitAndRetryToOpenConnectionThread = null;
            try
            {
                // The closed message is raised only when Close does not throw; a failure is
                // reported instead.
                SerialPort.Close();
                if (ConnectionStateChanged != null)
                {
                    ConnectionStateChanged.Invoke(this, new ConnectionStateEventArgs(false, "Comport : '" + SerialPort.PortName + "'closed", true));
                }
            }
            catch (Exception ex)
            {
                if (ConnectionStateChanged != null)
                {
                    ConnectionStateChanged.Invoke(this, new ConnectionStateEventArgs(true, "[ERR] Error while closing COM port: '" + ex.Message, false));
                }
            }
        }

        /// <summary>
        /// Writes synchronously on the caller's thread; bytes must not be null, and a failure from
        /// SerialPort.Write reaches the caller as an exception, not as an event.
        /// </summary>
        public void SendData(byte[] bytes)
        {
            _serialPort.Write(bytes, 0, bytes.Length);
        }

        /// <summary>
        /// Checks IsOpen every 1000 ms. On loss it reports, calls OpenConnection on this thread and
        /// exits; that call starts either a new observer or a retry thread, so one loop runs per
        /// successful open.
        /// </summary>
        private void ObserveConnection()
        {
            while (true)
            {
                if (!HasConnection())
                {
                    if (ConnectionStateChanged != null)
                    {
                        ConnectionStateChanged.Invoke(this, new ConnectionStateEventArgs(false, "Connection to port '" + SerialPort.PortName + "' lost..."));
                    }
                    OpenConnection();
                    return;
                }
                try
                {
                    Thread.Sleep(1000);
                }
                catch
                {
                }
            }
        }

        public event EventHandler<DataReceivedEventArgs> DataReceived;

        public event EventHandler<ConnectionStateEventArgs> ConnectionStateChanged;
    }
}
