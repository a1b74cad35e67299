/*
 * Wraps one shared serial port from System.IO.Ports behind a lazily created singleton. SetCom must
 * be called first: it stores the port settings and the logging callback, closes any previous port
 * and creates a new, still closed SerialPort. Open, SendSerial and ReceivedSerial then open the
 * port on demand, with Open retrying up to five times. Close drops the port object so the next
 * Open rebuilds it from the stored settings. Opening, closing, reading and writing take portLock,
 * and failures are logged through the optional callback instead of thrown, except in Close.
 */
using System;
using System.IO.Ports;
using System.Linq;
using System.Threading;

namespace Miviro.UniConfig
{
    public class ComPort
    {

        public static byte[] CR = { 13 };
        public static byte[] ESC = { 27 };
        public static byte[] SPACE = { 32 };

        /// <summary>
        /// Null until SetCom or Open creates it, and null again after Close. ReceivedSerial returns
        /// null while it is null, whereas Open recreates it.
        /// </summary>
        public SerialPort systemSerialPort = null;

        /// <summary>
        /// Optional logging callback set by SetCom. Each use checks it for null, so before SetCom,
        /// or with a null delegate, errors go unreported.
        /// </summary>
        private Logging_Delegate log;

        /// <summary>
        /// Settings stored by SetCom so Open can rebuild the port after Close has discarded it;
        /// before SetCom they hold default values such as a null name and a zero baud rate.
        /// </summary>
        private string _portName;
        private Int32 _baudRate;
        private Parity _parity;
        private byte _dataBits;
        private StopBits _stopBits;

        private static readonly Object instanceLock = new Object();
        private static readonly Object portLock = new Object();
        private static ComPort instance = null;
        public static ComPort Instance
        {
            get
            {
                // Double-checked locking: the outer test skips the lock once the instance exists,
                // and the inner test stops a thread that waited on the lock from creating a second
                // instance.
                if (instance == null)
                {
                    lock (instanceLock)
                    {
                        if (instance == null)
                            instance = new ComPort();
                    }
                }
                return instance;
            }
        }

        private ComPort()
        {


        }

        private string GetNamePort()
        {
            return string.Format("{0}", (systemSerialPort != null ? systemSerialPort.PortName : ""));
        }

        public Boolean IsOpen()
        {
            lock (portLock)
            {
                if ((systemSerialPort == null) || (systemSerialPort.IsOpen == false))
                    return false;
                else
                    return true;
            }
        }


        public void SendSerial(byte[] inputByte)
        {
            try
            {
                Open();
                lock (portLock)
                {
                    systemSerialPort.Write(inputByte, 0, inputByte.Length);
                    systemSerialPort.BaseStream.Flush();
                }
            }
            catch (Exception ex)
            {
                if (log != null)
                    log("Problém s odesíláním dat na seriový port: " + GetNamePort() + " - " + ex.Message);
                // A failed send blocks the caller for one second and raises no exception, so the
                // failure shows only in the log.
                Thread.Sleep(1000);
            }
        }


        public Byte[] ReceivedSerial(out Boolean success)
        {
            success = true;

            Byte[] rec;
            lock (portLock)
            {
                // With no port object yet (before SetCom, or after Close) it returns null without
                // trying to open, and success stays true.
                if (systemSerialPort == null)
                    return null;
                rec = new Byte[systemSerialPort.ReadBufferSize];
            }
            Byte[] BytesAvailable = null;
            Int32 length = 0;
            Int32 lenRecBytes = 0;
            try
            {
                // A failed open sets success to false but does not return; IsOpen below is then
                // false and the method returns an empty array.
                if (!this.Open())
                    success = false;
            }
            catch (Exception ex)
            {
                if (log != null)
                    log("Problém s přístupem k seriovému portu: " + GetNamePort());
                if (log != null)
                    log(ex.ToString());
                success = false;
                // Opening threw instead of failing cleanly: returns null with success false.
                return BytesAvailable;
            }

            try
            {
                if (IsOpen())
                {
                    lock (portLock)
                    {
                        // Takes only what has already arrived, in one Read call, without waiting.
                        // With nothing pending the result is an empty array, not null. For
                        // example, with 12 bytes waiting, Read fills rec from offset 0 and the
                        // result holds as many bytes as Read returned, at most 12.
                        if (systemSerialPort.BytesToRead != 0)
                        {
                            length = systemSerialPort.Read(rec, length, systemSerialPort.BytesToRead);
                            lenRecBytes += length;
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                if (log != null)
                    log("Problém s příjmem dat na seriový port: " + GetNamePort());
                if (log != null)
                    log(ex.ToString());
                success = false;
                // On an exception BytesAvailable is still null, so callers get null with success
                // false, which differs from the empty array returned for a quiet line.
                return BytesAvailable;
            }

            BytesAvailable = (from c in rec.Take(lenRecBytes)
                              select c).ToArray();
            return BytesAvailable;
        }


        public void SetCom(string portName, Int32 baudRate, Parity parity, byte dataBits, StopBits stopBits, Logging_Delegate log)
        {
            _portName = portName;
            _baudRate = baudRate;
            _parity = parity;
            _dataBits = dataBits;
            _stopBits = stopBits;
            this.log = log;
            // Close runs outside the try, so an exception it rethrows reaches the caller of
            // SetCom. In that case the new settings are already stored, but no new port object has
            // been made.
            Close();
            try
            {
                lock (portLock)
                {
                    // Creates the port closed; Open opens it later. The properties match the ones
                    // Open uses when it rebuilds the port: no handshake, DTR and RTS off, a
                    // 4096-byte read buffer, null bytes kept, and 1-second read and write
                    // timeouts.
                    systemSerialPort = new SerialPort(_portName, _baudRate, _parity, _dataBits, _stopBits);

                    if (systemSerialPort != null)
                    {
                        systemSerialPort.Handshake = Handshake.None;
                        systemSerialPort.DtrEnable = false;
                        systemSerialPort.RtsEnable = false;
                        systemSerialPort.ReadBufferSize = 4096;
                        systemSerialPort.DiscardNull = false;
                        systemSerialPort.WriteTimeout = 1000;
                        systemSerialPort.ReadTimeout = 1000;
                    }  
                };
            }
            catch (Exception ex)
            {
                if (log != null)
                    log("Není nastavena seriová komunikace");
                if (log != null && ex != null)
                    log(ex.ToString());
            }
        }


        public Boolean Open()
        {
            // Up to five attempts, 200 ms apart, before giving up with false. Each failure is
            // logged with its attempt number as a prefix, for example "3x:".
            for (int i = 0; i < 5; i++)
            {
                try
                {
                    lock (portLock)
                    {
                        if (systemSerialPort == null)
                        {
                            systemSerialPort = new SerialPort(_portName, _baudRate, _parity, _dataBits, _stopBits)
                            {
                                Handshake = Handshake.None,
                                DtrEnable = false,
                                RtsEnable = false,
                                ReadBufferSize = 4096,
                                DiscardNull = false,
                                WriteTimeout = 1000,
                                ReadTimeout = 1000
                            };  
                        }
                        if (!systemSerialPort.IsOpen)
                            systemSerialPort.Open();
                        return true; 
                    }
                }
                catch (Exception x)
                {
                    if (log != null)
                        log((i + 1).ToString() + "x: Není spojení na seriovém portu: " + GetNamePort() + " - " + x.Message);
                    Thread.Sleep(200);
                    continue;
                }
            };
            return false;
        }

        public void Close()
        {
            try
            {
                lock (portLock)
                {
                    if (systemSerialPort != null)
                    {
                        systemSerialPort.Close();
                        systemSerialPort = null;
                    }
                }

            }
            catch (Exception ex)
            {
                if (log != null)
                    log("Chyba při uzavírání seriového portu");
                if (log != null)
                    log(ex.ToString());
                // Logs and then rethrows, so unlike the other members, a failure to close reaches
                // the caller.
                throw ex;
            }
        }
    }
}
