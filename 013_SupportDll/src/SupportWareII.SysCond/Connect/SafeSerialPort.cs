using System;
using System.IO;
using System.IO.Ports;

namespace SupportWareII.SysCond.Connect
{
    public class SafeSerialPort : SerialPort
    {
        // variables
        bool userOpen = false;
        /// <summary>
        /// Only set by Open below, which hides SerialPort.Open instead of overriding it. Opening
        /// through a SerialPort-typed reference leaves this null and userOpen false.
        /// </summary>
        Stream customBaseStream;

        #region SerialPort_Overrides
        //
        // The constructors for inheriting classes map 1:1 with the base class
        //
        /// <summary>
        /// コンストラクタ (DataBits を指定する。ポートはまだ開かない)
        /// </summary>
        /// <param name="portName"></param>
        /// <param name="baudRate"></param>
        /// <param name="parity"></param>
        /// <param name="dataBits"></param>
        public SafeSerialPort(string portName, int baudRate, Parity parity, int dataBits)
            : base(portName, baudRate, parity, dataBits)
        {
        }

        public SafeSerialPort(string portName, int baudRate, Parity parity, int dataBits, StopBits stopBits)
            : base(portName, baudRate, parity, dataBits, stopBits)
        {
        }
        #endregion SerialPort_Overrides

        /// <summary>
        /// シリアルポートを開き、BaseStream を保持する。
        /// </summary>
        public void Open()
        {
            // let the old open do its thing
            base.Open();

            // set the flag that the user
            // indeed did allow the serial port
            // to open, if susccess this flag
            // is set to 1
            userOpen = true;

            // "store" a reference to the base stream just in case it 
            // vanishes when be deep down in the unmanaged bits of the realm
            customBaseStream = base.BaseStream;
        }

        /// <summary>
        /// Closes the saved stream only when this class opened the port and IsOpen now reports
        /// false. The base Dispose still runs afterwards.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            // only attempt to close if we know for a fact
            // that the user has opened the serial connection 
            // and it do not still not think that the port is closed
            if (this.userOpen && !this.IsOpen)
            {
                // userOpen is cleared before Close so a second Dispose call skips this block even
                // if Close throws.
                try
                {
                    // don't try to close again
                    userOpen = false;

                    // On the finalizer path (disposing false) the stream object is not touched, as
                    // the standard dispose pattern requires.
                    if (disposing)
                        customBaseStream.Close();
                }
                catch (UnauthorizedAccessException)
                {          
                }
            }

            base.Dispose(disposing);
        }
    }
}
