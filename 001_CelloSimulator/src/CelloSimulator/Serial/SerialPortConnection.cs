/*
 * Wraps a SerialPort as an IConnection that keeps trying to stay open. OpenConnection opens the
 * port. On success it starts a background thread that checks IsOpen every second and calls
 * OpenConnection again once the port is lost; on failure it starts a background thread that waits
 * ten seconds and tries again. CloseConnection aborts both threads before closing the port so
 * neither reopens it. Open, read and close failures are sent as ConnectionStateChanged messages
 * instead of thrown, and events may be raised on the observer, retry or SerialPort worker threads.
 */
using System;
using InterfacesAndClasses2.Connection;
using System.Collections.Generic;
using System.IO.Ports;
using System.Threading;
using System.Windows.Forms;
using System.Linq;

namespace CelloSimulator.Serial
{
    public class SerialPortConnection : IConnection
    {
        /// <summary>
        /// Set by each successful OpenConnection; a running observer ends by itself after handing
        /// over to OpenConnection.
        /// </summary>
        private Thread _connectionObserverThread;
        private Thread _waitAndRetryToOpenConnectionThread;
        private SerialPort _serialPort;
        private string _comPort;
        /// <summary>
        /// True from each successful Open until the next frame error, which is then swallowed once;
        /// it stays true if no frame error comes, so a later one is dropped instead.
        /// </summary>
        private bool _ignoreFirstFrameError;

        public string ShortDisplayText {
            get {
                // Returns the string given to the constructor, so "3" shows as "3" though the port
                // is named "COM3"; the Portname setter does not change it.
                return _comPort;
            }
        }

        public string TypeAsString {
            get {
                return "COM";
            }
        }

        public event EventHandler<DataReceivedEventArgs> DataReceived;
        public event EventHandler<ConnectionStateEventArgs> ConnectionStateChanged;

        public SerialPort SerialPort
        {
            get
            {
                return _serialPort;
            }
        }

        public string ComPort
        {
            get
            {
                return _comPort;
            }
        }

        public string Portname
        {
            get
            {
                return SerialPort.PortName;
            }
            set
            {
                // "COM" is prefixed unless already present in any case: "3" gives "COM3", and
                // "com3" is kept as "com3".
                SerialPort.PortName = value.ToUpper().StartsWith("COM") ? value : "COM" + value;
            }
        }

        public int Baudrate
        {
            get
            {
                return SerialPort.BaudRate;
            }
            set
            {
                SerialPort.BaudRate = value;
            }
        }

        public StopBits StopBits
        {
            get
            {
                return SerialPort.StopBits;
            }
            set
            {
                SerialPort.StopBits = value;
            }
        }

        public Parity Parity
        {
            get
            {
                return SerialPort.Parity;
            }
            set
            {
                SerialPort.Parity = value;
            }
        }

        public int Databits
        {
            get
            {
                return SerialPort.DataBits;
            }
            set
            {
                SerialPort.DataBits = value;
            }
        }

        public bool UseDtr
        {
            get
            {
                return SerialPort.DtrEnable;
            }
            set
            {
                SerialPort.DtrEnable = value;
            }
        }

        public bool UseRts
        {
            get
            {
                return SerialPort.RtsEnable;
            }
            set
            {
                SerialPort.RtsEnable = value;
            }
        }

        public Handshake Handshake
        {
            get
            {
                return SerialPort.Handshake;
            }
            set
            {
                SerialPort.Handshake = value;
            }
        }

        /// <summary>
        /// Sets 115200 baud, 8 data bits, no parity, one stop bit, DTR on, RTS off and no
        /// handshake; the port is not opened here.
        /// </summary>
        public SerialPortConnection(string comPort)
        {
            _comPort = comPort;

            _serialPort = new SerialPort();
            // Subscribed once here, while DataReceived is attached in OpenConnection.
            _serialPort.ErrorReceived += SerialPort_ErrorReceived;

            SerialPort.PortName = ComPort.ToUpper().StartsWith("COM") ? ComPort : "COM" + ComPort;
            SerialPort.BaudRate = 115200;
            SerialPort.StopBits = StopBits.One;
            SerialPort.Parity = Parity.None;
            SerialPort.DataBits = 8;
            SerialPort.DtrEnable = true;
            SerialPort.Handshake = Handshake.None;
            SerialPort.RtsEnable = false;
        }

        private void SerialPort_ErrorReceived(object sender, SerialErrorReceivedEventArgs e)
        {
            // Only a frame error is skipped, and only the first one after an open; every other
            // error type is reported.
            if(_ignoreFirstFrameError && e.EventType == SerialError.Frame)
            {
                _ignoreFirstFrameError = false;
                return;
            }

            if (ConnectionStateChanged != null)
            {
                ConnectionStateChanged(this, new ConnectionStateEventArgs(true, "[ERR] Error received from COM port: '" + e.EventType.ToString() + "'", false));
            }
        }

        public bool HasConnection()
        {
            return SerialPort.IsOpen;
        }

        public void OpenConnection()
        {
            // Returns without messages or new threads when the port is already open, so repeated
            // calls start nothing.
            if(HasConnection())
            {
                return;
            }

            // Removing before adding keeps exactly one handler attached however often
            // OpenConnection runs.
            SerialPort.DataReceived -= SerialPort_DataReceived;
            SerialPort.DataReceived += SerialPort_DataReceived;

            if (ConnectionStateChanged != null)
            {
                ConnectionStateChanged(this, new ConnectionStateEventArgs(false, "Opening serial port", true));

                ConnectionStateChanged(this, new ConnectionStateEventArgs(false, "COM settings : '" + SerialPort.PortName
                                                                                            + "' BaudRate: '" + SerialPort.BaudRate.ToString()
                                                                                            + "' StopBits: '" + SerialPort.StopBits.ToString()
                                                                                            + "' Parity: '" + SerialPort.Parity.ToString()
                                                                                            + "' DataBits: '" + SerialPort.DataBits.ToString()
                                                                                            + "'", true));
            }

            try
            {
                SerialPort.Open();
                // Set only after Open succeeds; a failed open leaves the flag as it was.
                _ignoreFirstFrameError = true;
            }
            catch (Exception e)
            {
                if (ConnectionStateChanged != null)
                {
                    ConnectionStateChanged(this, new ConnectionStateEventArgs(false, "[ERR] Error : '" + e.Message + "'", true));
                }
            }

            // The outcome is read from IsOpen after the attempt, not from whether Open threw.
            bool result = HasConnection();
            string text = "Port '" + SerialPort.PortName + (result ? "' ready..." : "' NOT ready...");

            if (ConnectionStateChanged != null)
            {
                ConnectionStateChanged(this, new ConnectionStateEventArgs(result, text));
            }

            if(result)
            {
                // A new observer is started for each successful open; background threads do not
                // keep the process alive on exit.
                _connectionObserverThread = new Thread(ObserveConnection);
                _connectionObserverThread.IsBackground = true;
                _connectionObserverThread.Start();
            }
            else
            {
                // A retry still waiting from an earlier call is stopped, so the field holds the only
                // one and CloseConnection can abort it.
                if (_waitAndRetryToOpenConnectionThread != null && _waitAndRetryToOpenConnectionThread != Thread.CurrentThread)
                    _waitAndRetryToOpenConnectionThread.Abort();
                // When this call runs on the retry thread itself, the check above leaves that
                // thread alone; it starts its successor here and then ends.
                _waitAndRetryToOpenConnectionThread = new Thread(WaitAndRetryToOpenConnection);
                _waitAndRetryToOpenConnectionThread.IsBackground = true;
                _waitAndRetryToOpenConnectionThread.Start();
            }
        }

        /// <summary>
        /// Runs on its own thread: a ten-second pause, then one OpenConnection, which on failure
        /// starts the next retry. The empty catch ends the thread quietly on any exception from the
        /// sleep or from OpenConnection.
        /// </summary>
        private void WaitAndRetryToOpenConnection()
        {
            try
            {
                Thread.Sleep(10000);
                OpenConnection();
            }
            catch
            {

            }
        }

        /// <summary>
        /// Drains every byte buffered at this moment into one event, so a sender's message may
        /// arrive split over several events or joined with the next; if nothing is buffered, an
        /// empty array is raised.
        /// </summary>
        private void SerialPort_DataReceived(object sender, SerialDataReceivedEventArgs e)
        {
            try
            {
                List<byte> receivedBytes = new List<byte>();

                while(SerialPort.BytesToRead > 0)
                {
                    receivedBytes.Add((byte)SerialPort.ReadByte());
                }

                if(DataReceived != null)
                {
                    DataReceived(this, new DataReceivedEventArgs(receivedBytes.ToArray()));
                }
            }
            catch(Exception exc)
            {
                if (ConnectionStateChanged != null)
                {
                    ConnectionStateChanged(this, new ConnectionStateEventArgs(true, "[ERR] Error while reading Serial Data : '" + exc.Message + "'", false));
                }
            }
        }

        /// <summary>
        /// The observer is aborted first because, left running, it would see the closed port as
        /// lost and open it again; the retry thread is aborted for the same reason.
        /// </summary>
        public void CloseConnection()
        {
            if(_connectionObserverThread != null)
            {
                _connectionObserverThread.Abort();
            }
            _connectionObserverThread = null;

            if(_waitAndRetryToOpenConnectionThread != null)
            {
                _waitAndRetryToOpenConnectionThread.Abort();
            }
            _waitAndRetryToOpenConnectionThread = null;

            try
            {
                SerialPort.Close();

                if(ConnectionStateChanged != null)
                {
                    ConnectionStateChanged(this, new ConnectionStateEventArgs(false, "Comport : '" + SerialPort.PortName + "' closed", true));
                }
            }
            catch (Exception exc)
            {
                if (ConnectionStateChanged != null)
                {
                    ConnectionStateChanged(this, new ConnectionStateEventArgs(true, "[ERR] Error while closing COM port: '" + exc.Message, false));
                }
            }
        }

        /// <summary>
        /// Not wrapped like the other calls, so a write to a closed port or a null array throws to
        /// the caller.
        /// </summary>
        public void SendData(byte[] bytes)
        {
            _serialPort.Write(bytes, 0, bytes.Length);
        }

        /// <summary>
        /// Polls once a second. On loss it calls OpenConnection from this thread, which starts
        /// either a fresh observer or a retry, and then returns so only one observer runs.
        /// </summary>
        private void ObserveConnection()
        {
            while(true)
            {
                if(!HasConnection())
                {
                    if(ConnectionStateChanged != null)
                    {
                        ConnectionStateChanged(this, new ConnectionStateEventArgs(false, "Connection to port '" + SerialPort.PortName + "' lost..."));
                    }

                    OpenConnection();

                    return;
                }

                try
                {
                    // An interrupt during the sleep is swallowed and polling carries on.
                    Thread.Sleep(1000);
                }
                catch
                {
                    
                }
            }
        }
    }
}
