/*
 * Polls a battery through a serial adapter and shows its readings on a window with a fixed layout.
 * A worker thread runs ReadSMBusData. When SMBusRead is 3 it first calls AutoGetCommPort to find a
 * port that answers. It then sends 30-byte request frames with SendDataPack and waits in
 * WaitResponsion. Meanwhile _comm_DataReceived, raised on the serial port's own thread, assembles
 * a reply frame, checks it, and copies its data into bSMBusDataBuffer. ShowSMBusData displays the
 * results, always through Invoke. The static fields SMBusRead, Comm_OK, Run and BattInit are
 * shared across these threads and steer the loop, and each button handler stops the worker, shows
 * a dialog and then starts a new worker.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using System.Threading;
using System.IO.Ports;
using System.IO;
using System.Diagnostics;
using MycheckBox; 
using MyTextBox;


namespace BATT1._39
{
    public class Form1 : Form
    {
        /// <summary>
        /// Temperature text in degrees written by the 0x08 case of ShowSMBusData, without the
        /// suffix that the display adds. Form4OK copies it into the report, and it stays "N/A"
        /// until the first reading arrives.
        /// </summary>
        public static string TempStr = "N/A"; 
       
        public static string sCurrentFilePath = "";
        public static string SmBusDataTxt = "";
        
        public static string sAppPath = Directory.GetCurrentDirectory();

        /// <summary>
        /// Every frame in both directions is this long. Byte 0 is 0xAA, byte 1 is the command and
        /// byte 2 the register address. In replies byte 3 is a status and bytes 4 to 28 carry 25
        /// data bytes. Byte 29 holds the low byte of the sum of bytes 0 to 28.
        /// </summary>
        private const byte bDataPackLength = 30;
        public static int BattSn = 1;
        public static int RxdOK = 1;
        public static int Run = 1;

        /// <summary>
        /// Set while _comm_DataReceived runs, so that CloseSerialPort can wait up to 3 s for a
        /// frame in progress before it closes the port.
        /// </summary>
        public static bool _isReceiving = false;
        /// <summary>
        /// A pool of port objects that all share one receive handler. ComCnt selects the slot in
        /// use, and only that slot is read, written or closed.
        /// </summary>
        public static SerialPort[] _comm = new SerialPort[300];

        /// <summary>
        /// Holds the bytes of one incoming frame, which can arrive across several DataReceived
        /// events. bInBufferCount is the number of bytes stored so far.
        /// </summary>
        private byte[] bSerialPortInBuffer = new byte[bDataPackLength];
        private byte bInBufferCount = 0;
        /// <summary>
        /// Set by the receive handler when a reply matches, and polled by WaitResponsion. Callers
        /// clear it before each send, so a reply to an earlier request is not taken as the answer.
        /// </summary>
        public bool isCurrentOperationFinished = false;
        public bool isCurrentErrorFinished = false;
        public static string com = "COM1";
        /// <summary>
        /// 1 after a port opened or a write was attempted, and 0 after a close, a failed open or a
        /// device removal. ReadSMBusData reopens the port when it finds 0 here.
        /// </summary>
        public static int Comm_OK = 0;
        /// <summary>
        /// Value of register 0x03. Bit 15 selects the capacity unit label shown for registers 0x0F,
        /// 0x10 and 0x18.
        /// </summary>
        public static int BattMode =0 ;
        /// <summary>
        /// The poll thread sets this to 1 when it returns. A value of 2 makes SendDataPack and
        /// WaitResponsion give up at once.
        /// </summary>
        public static int exit = 0;
        public static int ms100 = 0;
        public static int RunTimer = 0;
        /// <summary>
        /// ComCnt is the active slot in _comm. ComCntOK becomes 1 once a port has answered, and
        /// from then on each SerialPortInitialize call moves to a fresh slot.
        /// </summary>
        public static int ComCnt = 0;
        public static int ComCntOK = 0;
        public static int SMBusRead = 0;
        /// <summary>
        /// Tracks whether the fixed battery data has been read. It is 0 before the read, becomes 2
        /// after register 0x22 has been shown, and becomes 3 when the battery reads as absent.
        /// While it is above 0, the poll loop skips the last four table entries.
        /// </summary>
        public static int BattInit = 0;
        /// <summary>
        /// The 25 data bytes of the last accepted reply to command 0x01. Index 0 is the low byte of
        /// a word value.
        /// </summary>
        byte[] bSMBusDataBuffer = new byte[bDataPackLength];
        byte[] bEEPRomDataBuffer = new byte[bDataPackLength];
		public bool boot = false;

        private System.Windows.Forms.PictureBox pictureBox2;
        
        private System.Windows.Forms.Button button1;
        private MycheckBox.MyCheckBox myCheckBox1;
        private MycheckBox.MyCheckBox myCheckBox2;
        private MycheckBox.MyCheckBox myCheckBox3;
        private MycheckBox.MyCheckBox myCheckBox4;
        private MycheckBox.MyCheckBox myCheckBox5;
        private MycheckBox.MyCheckBox myCheckBox6;
        private MycheckBox.MyCheckBox myCheckBox7;
        private MycheckBox.MyCheckBox myCheckBox8;
        private MycheckBox.MyCheckBox myCheckBox9;
        private MycheckBox.MyCheckBox myCheckBox10;
        private MycheckBox.MyCheckBox myCheckBox11;
        private MycheckBox.MyCheckBox myCheckBox12;
        private MycheckBox.MyCheckBox myCheckBox13;
        private MyTextBox.MyTextBox myTextBox1;
        private MyTextBox.MyTextBox myTextBox2;
        private MyTextBox.MyTextBox myTextBox3;
        private MyTextBox.MyTextBox myTextBox4;
        private MyTextBox.MyTextBox myTextBox5;
        private MyTextBox.MyTextBox myTextBox6;
        private MyTextBox.MyTextBox myTextBox7;
        private MyTextBox.MyTextBox myTextBox8;
        private MyTextBox.MyTextBox myTextBox9;
        private MyTextBox.MyTextBox myTextBox10;
        private MyTextBox.MyTextBox myTextBox11;
        private MyTextBox.MyTextBox myTextBox12;
        private MyTextBox.MyTextBox myTextBox13;
        private MyTextBox.MyTextBox myTextBox14;
        private MyTextBox.MyTextBox myTextBox15;
        private MyTextBox.MyTextBox myTextBox16;
        private MyTextBox.MyTextBox myTextBox17;
        private MyTextBox.MyTextBox myTextBox18;
        private MyTextBox.MyTextBox myTextBox19;
        private MyTextBox.MyTextBox myTextBox20;
        private MyTextBox.MyTextBox myTextBox21;
		/// <summary>
		/// myCheck[k] and myBox[k] are filled in Form1_Load in control-number order, so index k
		/// means control k+1. SetCheck and SetMyBox depend on that order.
		/// </summary>
		MyCheckBox[] myCheck = new MyCheckBox[13];
		MyTextBox.MyTextBox[] myBox = new MyTextBox.MyTextBox[21];
        private IContainer components = null;
        public static Thread thReadSMBusData;
        private PictureBox pictureBox3;

        private MycheckBox.MyCheckBox myCheckBox14;
        private MycheckBox.MyCheckBox myCheckBox15;
        private MycheckBox.MyCheckBox myCheckBox16;
        private MycheckBox.MyCheckBox myCheckBox17;
        private MycheckBox.MyCheckBox myCheckBox18;
        private MycheckBox.MyCheckBox myCheckBox19;
        private MycheckBox.MyCheckBox myCheckBox20;
        private MycheckBox.MyCheckBox myCheckBox21;
        private MycheckBox.MyCheckBox myCheckBox22;
        private MycheckBox.MyCheckBox myCheckBox23;
        private MycheckBox.MyCheckBox myCheckBox24;
        private MycheckBox.MyCheckBox myCheckBox25;
        private MycheckBox.MyCheckBox myCheckBox26;
        private Button button2;
        private Button button3;
        private PictureBox pictureBox5;
        private System.Windows.Forms.Timer timer1;
        private System.Windows.Forms.Timer timer2;
        private System.IO.Ports.SerialPort serialPort1; 
        private Label label1;
        private Label label2;
        private Label label3;
        private Label label4;
        private Label label5;
        private Label label6;

        public Form1()
        {
            InitializeComponent();
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                if (components != null)
                {
                    components.Dispose();
                }
            }
            base.Dispose(disposing);
        }

 #region Form1 Load


        private void Form1_Load(object sender, EventArgs e)
        {
            label4.Text = "";
            label5.Text = "";

			// These arrays must be filled before the poll thread starts, because SetCheck and
			// SetMyBox index them on every pass.
			myCheck[0] = myCheckBox1;
			myCheck[1] = myCheckBox2;
			myCheck[2] = myCheckBox3;
			myCheck[3] = myCheckBox4;
			myCheck[4] = myCheckBox5;
			myCheck[5] = myCheckBox6;
			myCheck[6] = myCheckBox7;
			myCheck[7] = myCheckBox8;
			myCheck[8] = myCheckBox9;
			myCheck[9] = myCheckBox10;
			myCheck[10] = myCheckBox11;
			myCheck[11] = myCheckBox12;
			myCheck[12] = myCheckBox13;
			myBox[0] = myTextBox1;
			myBox[1] = myTextBox2;
			myBox[2] = myTextBox3;
			myBox[3] = myTextBox4;
			myBox[4] = myTextBox5;
			myBox[5] = myTextBox6;
			myBox[6] = myTextBox7;
			myBox[7] = myTextBox8;
			myBox[8] = myTextBox9;
			myBox[9] = myTextBox10;
			myBox[10] = myTextBox11;
			myBox[11] = myTextBox12;
			myBox[12] = myTextBox13;
			myBox[13] = myTextBox14;
			myBox[14] = myTextBox15;
			myBox[15] = myTextBox16;
			myBox[16] = myTextBox17;
			myBox[17] = myTextBox18;
			myBox[18] = myTextBox19;
			myBox[19] = myTextBox20;
			myBox[20] = myTextBox21;
            timer2.Start();

 #region 建立可自行選擇路徑的檔案
            // The data folder path is kept on the first line of pwer.DDL in the working directory.
            // If the file cannot be read or holds no path, it is created pointing at "SMBUS DATA"
            // there, and the folder is created if missing.
            string sAppFs = Directory.GetCurrentDirectory(); //取得應用程式目錄
            try
            {
                StreamReader Rpwer = new StreamReader(sAppFs + "\\pwer.DDL");
                sCurrentFilePath = Rpwer.ReadLine();
                Rpwer.Close();
                if (string.IsNullOrEmpty(sCurrentFilePath)) throw new IOException();
            }
            catch
            {     //creat a file---pwert file
                StreamWriter wpwer = new StreamWriter(sAppFs + "\\pwer.DDL", false);

                sCurrentFilePath = sAppFs + "\\SMBUS DATA";
                wpwer.WriteLine(sAppFs + "\\SMBUS DATA");
                wpwer.Flush();
                wpwer.Close();
            }


            if (!Directory.Exists(sCurrentFilePath))			 //if not exit then create
            {
                Directory.CreateDirectory(sCurrentFilePath);
            }
			#endregion			

			// All 300 port objects get the same handler. The handler reads only _comm[ComCnt], so
			// an event raised by any other slot reads the active one.
			for(int i=0; i<300 ; i++) _comm[i] = new SerialPort("COM1", 19200);
			for(int i=0 ; i<300 ; i++) _comm[i].DataReceived += new SerialDataReceivedEventHandler(_comm_DataReceived);


            // State 3 makes the poll thread search the ports before its first register read.
            SMBusRead = 3;

            // pictureBox2 starts hidden and is first shown by the poll thread; make its window here on
            // the UI thread, or it is not painted again when a dialog over it closes.
            _ = pictureBox2.Handle;

            thReadSMBusData = new Thread(new ThreadStart(ReadSMBusData));
            thReadSMBusData.Start();
            timer1.Start();
        }
 #endregion

        protected override void WndProc(ref Message m)
        {
            const int WM_DEVICECHANGE = 0x219;
            const int DBT_DEVICEREMOVECOMPLETE = 0x8004;
            int cnt;
            // A device-removal broadcast clears Comm_OK. The next poll pass then tries to reopen
            // the remembered port before sending, and a read failure switches to a new search.
            if (m.Msg == WM_DEVICECHANGE)
            {
                if (m.WParam.ToInt32() == DBT_DEVICEREMOVECOMPLETE)
                {
					Comm_OK = 0;
                    try
                    {
                    }
                    catch
                    {
                        System.Environment.Exit(0);
                        cnt = System.Environment.TickCount;
                        while (System.Environment.TickCount - cnt < 1000)
                            Application.DoEvents();
                        Comm_OK = 0;
                    }
                }
            }
            base.WndProc(ref m);

        }

        public bool SerialPortInitialize(string sPortName)
        {
            try
            {
                // Closes the current slot first, which waits for any frame being received and
                // clears Comm_OK.
                if (_comm[ComCnt].IsOpen) CloseSerialPort();
                
                // While ports are still being searched, ComCntOK is 0 and each candidate reuses
                // the same slot. After a port has answered, every reopen moves to the next slot.
                // For example, the first reopen uses slot 1, the next uses slot 2, and so on up to
                // 298, after which the application restarts.
                if (ComCntOK == 1)
                {
                    if(ComCnt < 298) ComCnt ++;
                    else Application.Restart();
                }
                _comm[ComCnt].PortName = sPortName;
                _comm[ComCnt].BaudRate = 19200;
                _comm[ComCnt].DtrEnable = true;
                _comm[ComCnt].ReadBufferSize = 60;
                _comm[ComCnt].ReadTimeout = 1000;
                _comm[ComCnt].RtsEnable = true;
                _comm[ComCnt].WriteBufferSize = 60;
                _comm[ComCnt].WriteTimeout = 1000;

                // Open throws if the port is missing or busy. The catch then reports failure
                // through Comm_OK = 0 and a false result.
                _comm[ComCnt].Open();
                Comm_OK = 1;
                return true;
            }
            catch
            {
                 Comm_OK = 0;
                return false;
            }
        }
        public void CloseSerialPort()
        {
            Comm_OK = 0;
            int cnt;
            try
            {
                if (_comm[ComCnt].IsOpen)
                {
                    cnt = System.Environment.TickCount;

                    // Waits until the receive handler finishes or 3000 ms pass, pumping messages
                    // meanwhile, so a frame is not cut off by the close.
                    while (
                        ((System.Environment.TickCount - cnt) < 3000) &&
                         _isReceiving)
                        Application.DoEvents();

                    Comm_OK = 0;
                    // Both driver buffers are discarded before closing, so no stale bytes remain
                    // when the slot is opened again.
                    _comm[ComCnt].DiscardInBuffer();
                    _comm[ComCnt].DiscardOutBuffer();
                    _comm[ComCnt].Close();
                    // Pauses for 1000 ms after the close, pumping messages, before returning.
                    cnt = System.Environment.TickCount;
                    while (System.Environment.TickCount - cnt < 1000)
                        Application.DoEvents();
                }
            }
            catch
            {
                cnt = System.Environment.TickCount;
                while (System.Environment.TickCount - cnt < 1000)
                    Application.DoEvents();
                Comm_OK = 0;
            }
        }

        private void _comm_DataReceived(object sender, SerialDataReceivedEventArgs e)
        {

            // Runs on the serial port's event thread, not on the UI thread. That is why it only
            // touches buffers and flags.
            _isReceiving = true;
            byte[] rec;
            try
            {
                // Takes whatever bytes have arrived. A reply may come split over several events.
                Int32 cnt = _comm[ComCnt].BytesToRead;
                rec = new byte[cnt];
                _comm[ComCnt].Read(rec, 0, cnt);
            }
            catch
            {
                _isReceiving = false;
                return;
            }

            if (rec.Length < 1)
            {
                _isReceiving = false;
                return;
            }
            int i = 0;

            // Appends at bInBufferCount and stops at the buffer end, so bytes past the 30th in the
            // same read are not stored.
            for (int j = bInBufferCount; (i < rec.Length) && (j < bSerialPortInBuffer.Length); i++, j++)
            {
                bSerialPortInBuffer[j] = rec[i];
            }
            // The count advances by the full chunk length. For example, if 20 bytes are stored and
            // 12 more arrive, the count becomes 32 and the frame is treated as complete.
            bInBufferCount += (byte)rec.Length;
            if (bInBufferCount < bDataPackLength)
            {
                _isReceiving = false;
                return;
            }
            // Resets the count before checking, so the next event starts a new frame whether or
            // not this one is accepted.
            bInBufferCount = 0;
            byte[] v = bSerialPortInBuffer;

            int checkSum = 0;

            for (i = 0; i < (v.Length - 1); i++)
            {
                checkSum += v[i];
            }

            // A frame whose first byte is not 0xAA is dropped. ClearMSCommBuffer also discards the
            // driver's pending input, so the stream can line up again.
            if (v[0] != 0xAA)
            {
                ClearMSCommBuffer();
                _isReceiving = false;
                return;
            }

            // The checksum is the sum of bytes 0 to 28 modulo 256. For example, bytes 0xAA, 0x01,
            // 0x03 followed by zeros give 0xAE, which must match byte 29.
            if ((byte)(checkSum % 256) != v[29])
            {
                ClearMSCommBuffer();
                _isReceiving = false;
                return;
            }
            switch (v[1])
            {
                // Reply to a register read. Status 0x0F copies the 25 data bytes. Status 0x03
                // writes 0xFF into the low word, which ReadSMBusData reads as 0xFFFF, meaning no
                // battery.
                case 0x01:
                    if (v[3] == 0x0F || v[3] == 0x03)
                    {
                        if (v[3] == 0x0F)
                        {
                            for (byte cTemp = 4; cTemp < v.Length - 1; cTemp++)
                            {
                                bSMBusDataBuffer[cTemp - 4] = v[cTemp];
                            }
                        }
                        else
                        {
                            bSMBusDataBuffer[0] = 0xFF;
                            bSMBusDataBuffer[1] = 0xFF;
                        }

                        // Both accepted statuses complete the wait. Any other status leaves
                        // WaitResponsion to time out.
                        isCurrentOperationFinished = true;
                    }
                    break;
                // Reply to the 0x87 probe that AutoGetCommPort sends. Only status 0x0F counts as
                // an answer.
                case 0x87:
                    if (v[3] == 0x0F)
                    {
                        isCurrentOperationFinished = true;
                    }
                    break;
            }
            _isReceiving = false;
        }

        public void SendDataPack(byte bCommandCode, byte bAddress, Int32 iData)
        {
            // Builds a request in the same 30-byte format as replies. Bytes 3 to 28 stay 0, and
            // iData is not placed in the frame.
            byte[] txData = new byte[bDataPackLength];
            txData[0] = 0xAA;
            txData[1] = bCommandCode;
            txData[2] = bAddress;
           int checkSum = 0;
			// Same checksum as the receive check. For command 0x87 and address 0x00 the sum is
			// 0xAA + 0x87 = 0x131, so byte 29 is 0x31.
			for(int i=0 ; i<(txData.Length-1) ; i++)
			{
				checkSum  += txData[i];
			}
			txData[txData.Length-1] = (byte)(checkSum % 256);
            try
            {
                // Comm_OK is set before the Run and exit checks, so a skipped send still leaves it
                // at 1. A failed write closes the port, which sets it back to 0.
                Comm_OK = 1;
                if(Run == 0) return;
                if(exit == 2) return;                
                _comm[ComCnt].Write(txData, 0, bDataPackLength);
            }
            catch
            {
                CloseSerialPort();
            }
        }
        private void ClearMSCommBuffer()
        {
            // Drops any partly assembled frame together with the driver's input, so the next reply
            // is built from its first byte.
            bInBufferCount = 0;
            try
            {
                _comm[ComCnt].DiscardInBuffer();
            }
            catch
            {
                CloseSerialPort();
            }

        }

        public bool WaitResponsion(int iWaitTimes)
        {
            try
            {
                int i;
                // Each pass waits about 5 ms while pumping messages, then checks the flag. A count
                // of 50 gives about 250 ms and 200 gives about 1 s.
                for (i = 0; i < iWaitTimes; ++i)
                {
                    // Stopping through Run or exit reports the same as a timeout, so callers check
                    // Run again to tell the two apart.
                    if (Run == 0) return (false);
                    if(exit == 2) return(false);

                   int cnt = System.Environment.TickCount;
                   while (System.Environment.TickCount - cnt < 5) Application.DoEvents();

                    if (isCurrentOperationFinished) { break; }

                }
                // The loop count reaches iWaitTimes only if the flag was never seen set.
                if (i == iWaitTimes) { 
                    return false; 
                }
                
                return true;
            }
            catch
            {
                // An exception while waiting is reported as a reply.
                return true;
            }
        }

        /// <summary>
        /// Tries each listed port name from the last down to the first. On each, it opens the port,
        /// sends 0x87 and waits up to about 1 s. The first port that answers is kept: ComCntOK = 1,
        /// CommOk(1), and SMBusRead becomes 2. If none answers, it shows the no-adapter picture
        /// through CommOk(1000), and SMBusRead stays 3, so the next pass searches again.
        /// </summary>
        public void AutoGetCommPort()
        {
            int i, cnt;
            RxdOK = 0;
			String[] commPortNames;
            commPortNames = SerialPort.GetPortNames();
            try
            {
				// Candidates are tried from the last name returned by GetPortNames down to the
				// first.
				i = commPortNames.Length - 1;
				for (; i >= 0; i--)
				{
					com = commPortNames[i];
                    // This method runs on the poll thread, so the label showing the port being
                    // tried is updated through Invoke.
                    this.Invoke((MethodInvoker)delegate { label1.Text = com; });
                    if (Run == 0) return;

                    Boolean comm = false;
                    try
                    {
                        comm = SerialPortInitialize(com);
                    }
                    catch
                    {
                        RxdOK = 0;
                    }
					if (comm)
					{
                        if (Run == 0) return;
                        // A short pause after opening, then the flag is cleared so that only a
                        // reply to this probe can end the wait.
                        System.Threading.Thread.Sleep(30);
                        isCurrentOperationFinished = false;
						SendDataPack(0x87, 0x00, 0);
                        if (Run == 0) return;
						if (WaitResponsion(200) == false)
						{
							RxdOK = 0;
							CloseSerialPort();
						}
						else
						{
							ComCntOK = 1;
                            RxdOK = 1;
                            this.Invoke((MethodInvoker)delegate { CommOk(1); });
							return;
						}
					}
					else
					{
                        if (Run == 0) return;
                        try
                        {
                            RxdOK = 0;
                            CloseSerialPort();
                        }
                        catch
                        {
                            RxdOK = 0;
                        }
					}
                    // Waits 500 ms, pumping messages, before trying the next candidate.
                    cnt = System.Environment.TickCount;
                    while (System.Environment.TickCount - cnt < 500)
                        Application.DoEvents();
				}
                RxdOK = 0;
                this.Invoke((MethodInvoker)delegate { CommOk(1000); });
            }
            catch
            {
            }
        }
		/// <summary>
		/// Returns k+1 for the first checked box myCheck[k] with k ≥ i, or 30 if none is checked.
		/// Any i above 12 returns i+1. The poll loop polls table entry j only when SetCheck(j-1)
		/// equals j, that is, when myCheck[j-1] itself is checked. For example, if j is 3,
		/// myCheck[2] is unchecked and myCheck[3] is checked, the result is 4 and entry 3 is
		/// skipped. Entries from 14 up always pass.
		/// </summary>
		byte SetCheck(int i)
		{
			if (i > 12) return((byte)(i+1));
			else
			{
				for (int k=i;k<13;k++)
				{
					if (myCheck[k].Checked) return((byte)(k+1));
				}
			}
			return(30);
		}

		/// <summary>
		/// Colors one display box DarkGoldenrod. It runs right after ShowSMBusData has set every
		/// box to Lime, so the box just updated stands out. An index of 21 or more, or 13 once
		/// BattInit is above 0, leaves the colors as they are. Below 13, the index moves forward to
		/// the first checked box.
		/// </summary>
		void SetMyBox(int i)
		{
            int j=0;
			if (i > 20)  return;
            if (i == 13 && BattInit > 0) return;
			if (i < 13)
            {
                j = i;
                for (; j < 13; j++)
                {
                    if (myCheck[j].Checked)
                    {
                        break;
                    }
                }
            }
            else j = i;
			myBox[j].ForeColor = Color.DarkGoldenrod;
		}

        /// <summary>
        /// Worker-thread poll loop. SMBusRead acts as a state: 3 means search for the adapter, 2
        /// means it has answered, 0 means stop. The loop runs until SMBusRead is 0 or Run is 0. Run
        /// = 0 makes it set exit = 1 and return. The form's controls are changed only through
        /// Invoke, on the thread that made them.
        /// </summary>
        private void ReadSMBusData()
        {
            byte f;
            int v, j;

            // Registers polled in order, one per pass of the inner loop. Index j also selects the
            // check box, via SetCheck, and, through bBoxes, the display box that SetMyBox marks.
            // Reordering this table shifts that mapping. Register 0x03 must stay first because its
            // 0xFFFF result is treated as no battery.
            byte[] bRegisters = { 0x03, 0x08, 0x09, 0x0A, 0x0C, 0x0D, 0x0E, 0x0F, 0x10, 0x17, 0x13, 0x14, 0x18, 0x19, 0x1B, 0x1C, 0x21, 0x22 };
            // The myBox index that ShowSMBusData fills for each register above; 21 (none) for 0x03.
            byte[] bBoxes = { 21, 0, 1, 2, 4, 5, 6, 7, 8, 10, 11, 12, 13, 14, 16, 17, 19, 20 };
			try
				{
                	do
                	{
						// Another search runs whenever a failure with Comm_OK at 0 has set the
						// state back to 3.
						if (SMBusRead == 3) AutoGetCommPort();
                		ms100 = 0;
                		for (j = 0; j < bRegisters.Length; j++)
                		{
							if (Run == 0) 
							{
								exit = 1;
							return;
							}

							// Entries 1 to 13 follow the hidden check boxes through SetCheck.
							// Entry 0, register 0x03, is always read.
							if (j > 0)
							{                                            
								f = SetCheck(j-1);	//選取數量
								if (f != j) continue;							
							}
							// After the fixed data has been read (BattInit above 0), entries 14 to
							// 17 (0x1B, 0x1C, 0x21, 0x22) are skipped until BattInit returns to 0.
							if(j > 13 && BattInit > 0) continue;
                		// Leaving the inner loop here lets the do-while either stop (state 0) or
                		// search again (state 3).
                		if (SMBusRead == 0)
                    		{
                     		break;
                    		}
                    	if (SMBusRead == 3)
                    		{
                     		break;
                     		}

                    	isCurrentOperationFinished = false;                                                     
                        if (Comm_OK != 0) 
						{
                    	// Before each table entry, register 0x03 is read as a presence check. Its
                    	// reply decides which full-window picture is shown: pictureBox3 on
                    	// timeout, pictureBox5 for 0xFFFF, and pictureBox2 otherwise.
                    	SendDataPack(0x01, 0x03, 0);
                        
                        if (WaitResponsion(50) == false)
                        {
							if (Run == 0) 
							{
								exit = 1;
								return;
							}
                     		// A timeout clears partial input and, if the port was closed
                     		// meanwhile, asks for a new search. Setting j to 0 makes the read
                     		// below target 0x03 and restarts the scan, and BattInit = 0 forces the
                     		// fixed data to be read again.
                     		ClearMSCommBuffer();
                            if(Comm_OK == 0) SMBusRead = 3;
							j=0;                                
							BattInit = 0;
                     		this.Invoke((MethodInvoker)delegate {
                     		pictureBox3.Visible = true;
            				pictureBox5.Visible = false;
							pictureBox2.Visible = false;

							label4.Text = "";
							label5.Text = "";

                            myTextBox1.Text = "N/A";                            
                            myTextBox2.Text = "N/A";
							myTextBox3.Text = "N/A";

                            myTextBox4.Text = "N/A";
                            myTextBox5.Text = "N/A";
                            myTextBox6.Text = "N/A";
                            myTextBox7.Text = "N/A";
                            myTextBox8.Text = "N/A";
                            myTextBox9.Text = "N/A";
                            myTextBox10.Text = "N/A";
                            myTextBox11.Text = "N/A";
                            myTextBox12.Text = "N/A";
                            myTextBox13.Text = "N/A";
                            myTextBox14.Text = "N/A";
                            myTextBox15.Text = "N/A";
                            myTextBox16.Text = "N/A";
                            myTextBox17.Text = "N/A";
                            myTextBox18.Text = "N/A";

                            myTextBox19.Text = "N/A";
                            myTextBox20.Text = "N/A";
                            myTextBox21.Text = "N/A";
                     		});
                        }
                        else
                        {
							if (Run == 0) 
							{
								exit = 1;
								return;
							}
							SMBusRead = 2;
							// The low byte comes first. Bytes 0xFF and 0xFF give 0xFFFF, which is
							// what a 0x03 status reply produces.
							v = bSMBusDataBuffer[1] * 256 + bSMBusDataBuffer[0];

							if (v == 0xFFFF)
							{
								// Marks a battery that was fully read and has now gone. The next
								// good presence check resets BattInit to 0, so the fixed data of a
								// new battery is read again.
								if (BattInit == 2) BattInit = 3;
								
								this.Invoke((MethodInvoker)delegate {
								pictureBox5.Visible = true;
								pictureBox3.Visible = false;
								pictureBox2.Visible = false;

								label4.Text = "";
								label5.Text = "";

								myTextBox1.Text = "N/A";
								myTextBox2.Text = "N/A";
								myTextBox3.Text = "N/A";

								myTextBox4.Text = "N/A";
								myTextBox5.Text = "N/A";
								myTextBox6.Text = "N/A";
								myTextBox7.Text = "N/A";
								myTextBox8.Text = "N/A";
								myTextBox9.Text = "N/A";
								myTextBox10.Text = "N/A";
								myTextBox11.Text = "N/A";
								myTextBox12.Text = "N/A";
								myTextBox13.Text = "N/A";
								myTextBox14.Text = "N/A";
								myTextBox15.Text = "N/A";
								myTextBox16.Text = "N/A";
								myTextBox17.Text = "N/A";
								myTextBox18.Text = "N/A";

								myTextBox19.Text = "N/A";
								myTextBox20.Text = "N/A";
								myTextBox21.Text = "N/A";
								});

								// Ends this pass of the table. The do-while then starts it again
								// from entry 0.
								break;
							}
							if (BattInit == 3) BattInit = 0;
							this.Invoke((MethodInvoker)delegate {
							pictureBox2.Visible = true;
							pictureBox3.Visible = false;
							pictureBox5.Visible = false;
							});
                    	}
						} //end if (Comm_OK != 0) 
                    // Pause before the register read. The flag is cleared again, so the
                    // presence-check reply cannot satisfy this wait.
                    System.Threading.Thread.Sleep(30);                                                    
                    isCurrentOperationFinished = false;
					bool comm = false;
					// With the port closed, it is reopened on the remembered name first, and the
					// request is sent only if the open succeeded.
					if (Comm_OK == 0)
					{
						if (com != "") 
						comm = SerialPortInitialize(com);
						
						if (comm)
							SendDataPack(0x01, bRegisters[j], 0);
					}
					else SendDataPack(0x01, bRegisters[j], 0);

                    // A timeout here resets the scan just as a failed presence check does.
                    if (WaitResponsion(50) == false)
                    {
                        if (Run == 0) 
						{
							exit = 1;
							return;
						}
                        ClearMSCommBuffer();
						if(Comm_OK == 0) SMBusRead = 3;
                        j = 0;                                     
                        BattInit = 0;
                        this.Invoke((MethodInvoker)delegate {
                        pictureBox3.Visible = true;
                        pictureBox5.Visible = false;
                        pictureBox2.Visible = false;
                        label4.Text = "";
                        label5.Text = "";

                        myTextBox1.Text = "N/A";
                        myTextBox2.Text = "N/A";
                        myTextBox3.Text = "N/A";

                        myTextBox4.Text = "N/A";
                        myTextBox5.Text = "N/A";
                        myTextBox6.Text = "N/A";
                        myTextBox7.Text = "N/A";
                        myTextBox8.Text = "N/A";
                        myTextBox9.Text = "N/A";
                        myTextBox10.Text = "N/A";
                        myTextBox11.Text = "N/A";
                        myTextBox12.Text = "N/A";
                        myTextBox13.Text = "N/A";
                        myTextBox14.Text = "N/A";
                        myTextBox15.Text = "N/A";
                        myTextBox16.Text = "N/A";
                        myTextBox17.Text = "N/A";
                        myTextBox18.Text = "N/A";

                        myTextBox19.Text = "N/A";
                        myTextBox20.Text = "N/A";
                        myTextBox21.Text = "N/A";
                        });
                    }
                    else
                    {
                        if (Run == 0) 
						{
							exit = 1;
							return;
						}
						// ShowSMBusData and SetMyBox run in one Invoke, in this order, because
						// SetMyBox only recolors after ShowSMBusData has turned every box Lime.
						SMBusRead = 2;
                        this.Invoke((MethodInvoker)delegate {
                        ShowSMBusData(bRegisters[j], bSMBusDataBuffer, j);
                        SetMyBox(bBoxes[j]);
                        });
						// When entry 0 is read, its value also decides between the no-battery
						// picture and the reading picture.
						if (bRegisters[j] == 0x03)
						{
							v = bSMBusDataBuffer[1] * 256 + bSMBusDataBuffer[0];

							if (v == 0xFFFF)
							{
								if (BattInit == 2) BattInit = 3;
								
								this.Invoke((MethodInvoker)delegate {
								pictureBox5.Visible = true;
								pictureBox3.Visible = false;
								pictureBox2.Visible = false;

								label4.Text = "";
								label5.Text = "";

								myTextBox1.Text = "N/A";
								myTextBox2.Text = "N/A";
								myTextBox3.Text = "N/A";

								myTextBox4.Text = "N/A";
								myTextBox5.Text = "N/A";
								myTextBox6.Text = "N/A";
								myTextBox7.Text = "N/A";
								myTextBox8.Text = "N/A";
								myTextBox9.Text = "N/A";
								myTextBox10.Text = "N/A";
								myTextBox11.Text = "N/A";
								myTextBox12.Text = "N/A";
								myTextBox13.Text = "N/A";
								myTextBox14.Text = "N/A";
								myTextBox15.Text = "N/A";
								myTextBox16.Text = "N/A";
								myTextBox17.Text = "N/A";
								myTextBox18.Text = "N/A";

								myTextBox19.Text = "N/A";
								myTextBox20.Text = "N/A";
								myTextBox21.Text = "N/A";
								});
								break;
							}
							if (BattInit == 3) BattInit = 0;
							this.Invoke((MethodInvoker)delegate {
							pictureBox2.Visible = true;
							pictureBox3.Visible = false;
							pictureBox5.Visible = false;
							});
							System.Threading.Thread.Sleep(30);
						}
                    }
                        // Repaints the whole window after each entry, on the UI thread.
                        this.Invoke((MethodInvoker)delegate { this.Refresh(); });
                        System.Threading.Thread.Sleep(30);
                }
                    System.Threading.Thread.Sleep(30);
				}
				while (SMBusRead > 0);
				// Reached when SMBusRead becomes 0. The Run = 0 exits inside the loop set exit
				// themselves.
				exit = 1;
				}
			catch
			{
				// Any exception, for example an Invoke after the window is gone, ends the thread
				// after a short sleep.
				System.Threading.Thread.Sleep(30);
			}
        }

		/// <summary>
		/// Resets the color of all 21 boxes. It is called after every register value is displayed.
		/// </summary>
		void MyTextSetLime()
		{
			myTextBox1.ForeColor = Color.Lime;
			myTextBox2.ForeColor = Color.Lime;
			myTextBox3.ForeColor = Color.Lime;

			myTextBox4.ForeColor = Color.Lime;
			myTextBox5.ForeColor = Color.Lime;
			myTextBox6.ForeColor = Color.Lime;
			myTextBox7.ForeColor = Color.Lime;
			myTextBox8.ForeColor = Color.Lime;
			myTextBox9.ForeColor = Color.Lime;
			myTextBox10.ForeColor = Color.Lime;
			myTextBox11.ForeColor = Color.Lime;
			myTextBox12.ForeColor = Color.Lime;
			myTextBox13.ForeColor = Color.Lime;
			myTextBox14.ForeColor = Color.Lime;
			myTextBox15.ForeColor = Color.Lime;
			myTextBox16.ForeColor = Color.Lime;
			myTextBox17.ForeColor = Color.Lime;
			myTextBox18.ForeColor = Color.Lime;

			myTextBox19.ForeColor = Color.Lime;
			myTextBox20.ForeColor = Color.Lime;
			myTextBox21.ForeColor = Color.Lime;
		}

        /// <summary>
        /// Formats one register value into its display box. Word values are little-endian: byte 1
        /// times 256 plus byte 0. For example, for 0x09 bytes 0x10 and 0x2E give 0x2E10 = 11792 mV.
        /// This method touches controls, so it must run on the UI thread.
        /// </summary>
        private void ShowSMBusData(byte bAddress, byte[] bSMBusData, int cnt)
        {
            string s = "";
            int mi = 0;
            double ss = 0;
			int year, mon, days;
			byte i;
            switch (bAddress)
            {
				case 0x03:
				// Register 0x03 comes first in the table, so later capacity registers in the same
				// pass see its BattMode. A value of 0xFFFF is stored as 0, which selects the mAh
				// label.
				BattMode = (bSMBusData[1] * 256) | bSMBusData[0];
				if (BattMode == 0xffff) BattMode = 0;
					MyTextSetLime();
					break;
                case 0x08:
                    // Subtracts 2735 from the raw value, then divides by 10. For example, a raw
                    // 2985 gives 250 and "25". A raw 2990 gives 255, so "25.5" gets the suffix. A
                    // raw 2700 gives -35, so "-3.5" gets the suffix from the negative check only,
                    // because -35 % 10 is -5.
                    ss = (bSMBusData[1] * 256) | bSMBusData[0];
                    ss = ss - 2735;
                    s = TempStr = (ss / 10).ToString();
                    if (ss % 10 > 0) s += "  .";
                    if (ss < 0) s +="  .";
                    myTextBox1.Text = s;
					label4.Text = "C";
					label5.Text = "o";


                	MyTextSetLime();
                    break;
                case 0x09:
                    mi = ((bSMBusData[1] * 256) | bSMBusData[0]);
                    myTextBox2.Text = mi.ToString() + " mV";

                	MyTextSetLime();
                    break;
                case 0x0A:
                    mi = ((bSMBusData[1] * 256) | bSMBusData[0]);
                    // The value is signed 16-bit. For example, bytes 0x18 and 0xFC give 64536, and
                    // since the top bit is set it becomes -(65536 - 64536) = -1000 mA.
                    if ((bSMBusData[1] >> 7) == 1)
                    {
                        mi = -(65536 - mi);
                    }
                    myTextBox3.Text = mi.ToString() + " mA";

                	MyTextSetLime();
                    break;
				case 0x0B:
                    mi = ((bSMBusData[1] * 256) | bSMBusData[0]);
                    if ((bSMBusData[1] >> 7) == 1)
                    {
                        mi = -(65536 - mi);
                    }
                    myTextBox4.Text = mi.ToString() + " mA";

                	MyTextSetLime();
					break;
				case 0x0c:
                    mi = ((bSMBusData[1] * 256) | bSMBusData[0]);
                    myTextBox5.Text = mi.ToString() + "%";
                	MyTextSetLime();
                    break;
				case 0x0D:
                    mi = ((bSMBusData[1] * 256) | bSMBusData[0]);
                    myTextBox6.Text = mi.ToString() + "%";

                	MyTextSetLime();
                    break;
				case 0x0E:
                    mi = ((bSMBusData[1] * 256) | bSMBusData[0]);
                    myTextBox7.Text = mi.ToString() + "%";

                	MyTextSetLime();
                    break;
				case 0x0F:
                    mi = ((bSMBusData[1] * 256) | bSMBusData[0]);
					// Bit 15 of BattMode selects the unit. For example, BattMode 0x8001 shows
					// "10mwh" and 0x0001 shows "mAh".
					if ((BattMode & 0x8000) == 0) myTextBox8.Text = mi.ToString() + " mAh";
					else myTextBox8.Text = mi.ToString() + " 10mwh";
                	MyTextSetLime();
                    break;
                case 0x10:
                    mi = ((bSMBusData[1] * 256) | bSMBusData[0]);
					if ((BattMode & 0x8000) == 0) myTextBox9.Text = mi.ToString() + " mAh";
					else myTextBox9.Text = mi.ToString() + " 10mwh";
                	MyTextSetLime();
                    break;
				case 0x11:
                    mi = ((bSMBusData[1] * 256) | bSMBusData[0]);
                    myTextBox10.Text = mi.ToString() + " Min";
                	MyTextSetLime();
                    break;
				case 0x12:
                    mi = ((bSMBusData[1] * 256) | bSMBusData[0]);
                    myTextBox11.Text = mi.ToString() + " Min";
                	MyTextSetLime();
                    break;
				case 0x13:
                    mi = ((bSMBusData[1] * 256) | bSMBusData[0]);
                    myTextBox12.Text = mi.ToString() + " Min";
                	MyTextSetLime();
                    break;
                case 0x14:
                    mi = ((bSMBusData[1] * 256) | bSMBusData[0]);
                    myTextBox13.Text = mi.ToString() + " mA";
                	MyTextSetLime();
                    break;

				case 0x17:
                    mi = ((bSMBusData[1] * 256) | bSMBusData[0]);
                    myTextBox11.Text = mi.ToString();
                	MyTextSetLime();
                    break;
				case 0x18:
                    mi = ((bSMBusData[1] * 256) | bSMBusData[0]);
					if ((BattMode & 0x8000) == 0) myTextBox14.Text = mi.ToString() + " mAh";
					else myTextBox14.Text = mi.ToString() + " 10mwh";
                	MyTextSetLime();
					break;
                case 0x19:
                    mi = ((bSMBusData[1] * 256) | bSMBusData[0]);
                    myTextBox15.Text = mi.ToString() + " mV";
                	MyTextSetLime();
                    break;
				case 0x1A:
                    s = (bSMBusData[1].ToString("X2")) + (bSMBusData[0].ToString("X2"));
                    myTextBox16.Text = s + " Hex";
                	MyTextSetLime();
					break;
				case 0x1B:
					mi = ((bSMBusData[1] * 256) | bSMBusData[0]);
                    // The word is split into bit fields. The low 5 bits go to mon, the next 4 bits
                    // to days, and the top 7 bits plus 1980 to year. The string is joined as
                    // year-days-mon.
                    mon = mi & 31;
					days = (mi>>5) & 15;
					year = ((mi>>9) &127) +1980;
					s = year + "-" + days + "-" + mon;
					myTextBox17.Text = s;
					MyTextSetLime();
				break;
				case 0x1C:
                    mi = ((bSMBusData[1] * 256) | bSMBusData[0]);
                    myTextBox18.Text = mi.ToString();
                	MyTextSetLime();
				break;
				case 0x20:
                    s = "";
					// Block read: byte 0 is the length and the characters follow. A frame brings 25
					// data bytes, so a length of 25 or more cannot fit and is shown as "Error".
					if(bSMBusData[0] >= bSMBusData.Length-5) {s = "Error";}
					else
					{
					for (i = 1;i <= (bSMBusData[0]);i++)
					{
						s = s + (char)bSMBusData[i];
					}
					}
                    myTextBox19.Text = s;
					MyTextSetLime();
					break;
				case 0x21:
                    s = "";
					if(bSMBusData[0] >= bSMBusData.Length-5) {s = "Error";}
					else
					{
					for (i = 1;i <= (bSMBusData[0]);i++)
					{
						s = s + (char)bSMBusData[i];
					}
					}
					if(s == "Project-13583") s = "EVABAT1";
					if(s == "Project-13957") s = "EVABAT2";
                    myTextBox20.Text = s;
					MyTextSetLime();
					break;
				case 0x22:
                    s = "";
					if(bSMBusData[0] >= bSMBusData.Length-5) {s = "Error";}
					else
					{
					for (i = 1;i <= (bSMBusData[0]);i++)
					{
						s = s + (char)bSMBusData[i];
					}
					}
                    myTextBox21.Text = s;
					MyTextSetLime();
					// Register 0x22 is the last entry in the table. Reaching it marks the fixed
					// data as read, so later passes skip entries 14 to 17.
					BattInit = 2;
					break;
            }                        
        }

 #region 按鈕-------get form3 及 form4
        /// <summary>
        /// Stops the poll thread by setting Run = 0, waits 150 ms, and shows the dialog modally.
        /// Once the old poll thread has returned, it starts a new one with the saved SMBusRead
        /// state, so an established connection is not searched for again.
        /// </summary>
        private void button1_Click(object sender, EventArgs e)
        {
            // Disabled until the dialog closes, so a second click cannot start a second
            // stop-and-restart.
            button1.Enabled = false;
			// Run = 0 makes the poll thread return at its next check. It also makes pending waits
			// and sends give up.
			Run = 0;
			// The state is saved because the old thread may have changed it. Restoring it keeps a
			// known port from being searched again.
			int i = SMBusRead;
                    Thread.Sleep(150);
			Form3OK();
			while (thReadSMBusData.IsAlive) Application.DoEvents();
			Run = 1;                       
            ms100 =0;
            SMBusRead = i;
			// A new thread is started only after the old one has returned, so two poll loops never
			// share the port and buffers.
			thReadSMBusData = new Thread(new ThreadStart(ReadSMBusData));
			thReadSMBusData.Start();
            button1.Enabled = true;
        }


        private void Form3OK()
        {
            Form3 frm3 = new Form3();
            frm3.ShowDialog();
        }
        private void button2_Click(object sender, EventArgs e)
        {
            button2.Enabled = false;
			Run = 0;
			int i = SMBusRead;
                    Thread.Sleep(150);
			Form4OK();
			while (thReadSMBusData.IsAlive) Application.DoEvents();
			Run = 1;                       
            ms100 =0;
            SMBusRead = i;
			thReadSMBusData = new Thread(new ThreadStart(ReadSMBusData));
			thReadSMBusData.Start();

            button2.Enabled = true;
        }

		
        private void Form4OK()
		{
		SmBusDataTxt = "";
        // Builds the report line by line, with each label padded to 24 characters. Each
        // visible-in-report reading depends on a check box, while the fixed-data lines from
        // DesignCapacity on are always included.
        if (myCheckBox14.Checked) SmBusDataTxt = SmBusDataTxt + "Temperature             " + TempStr + " C\r\n";
        if (myCheckBox15.Checked) SmBusDataTxt = SmBusDataTxt + "Voltage                 " + myTextBox2.Text + "\r\n";
        if (myCheckBox16.Checked) SmBusDataTxt = SmBusDataTxt + "Current                 " + myTextBox3.Text  + "\r\n";
        if (myCheckBox18.Checked) SmBusDataTxt = SmBusDataTxt + "MaxError                " + myTextBox5.Text  + "\r\n";
        if (myCheckBox19.Checked) SmBusDataTxt = SmBusDataTxt + "RelativeStateOfCharge   " + myTextBox6.Text + "\r\n";
        if (myCheckBox20.Checked) SmBusDataTxt = SmBusDataTxt + "AbsoluteStateOfCharge   " + myTextBox7.Text  + "\r\n";
        if (myCheckBox21.Checked) SmBusDataTxt = SmBusDataTxt + "Fuel Gauge              " + myTextBox8.Text  + "\r\n";
        if (myCheckBox22.Checked) SmBusDataTxt = SmBusDataTxt + "FullChargeCapacity      " + myTextBox9.Text  + "\r\n";
        if (myCheckBox23.Checked)  SmBusDataTxt = SmBusDataTxt + "CycleCount              " + myTextBox11.Text  + "\r\n";
        if (myCheckBox25.Checked) SmBusDataTxt = SmBusDataTxt + "AverageTimeToFull       " + myTextBox12.Text  + "\r\n";
        if (myCheckBox26.Checked) SmBusDataTxt = SmBusDataTxt + "ChargingCurrent         " + myTextBox13.Text  + "\r\n";
        // The last line has no trailing line break.
        SmBusDataTxt = SmBusDataTxt + "DesignCapacity          "    +    myTextBox14.Text  + "\r\n";
        SmBusDataTxt = SmBusDataTxt + "DesignVoltage           "    +    myTextBox15.Text  + "\r\n";
        SmBusDataTxt = SmBusDataTxt + "ManufactureDate         "    +    myTextBox17.Text  + "\r\n";
        SmBusDataTxt = SmBusDataTxt + "SerialNumber            "    +    myTextBox18.Text  + "\r\n";
        SmBusDataTxt = SmBusDataTxt + "DeviceName              "    +    myTextBox20.Text  + "\r\n";
        SmBusDataTxt = SmBusDataTxt + "DeviceChemistry         "    +    myTextBox21.Text;

        try
        {
            // Parses the serial number box. If it holds "N/A" or other non-numeric text, the parse
            // throws, BattSn keeps its earlier value, and the exception is swallowed.
            BattSn = int.Parse(myTextBox18.Text.Trim());
        }
        catch
        {

        }
        Form4 frm4 = new Form4();

        frm4.ShowDialog();//開啟及關閉
		}
        private void button3_Click(object sender, EventArgs e)
        {
            button3.Enabled = false;
			Run = 0;
			int i = SMBusRead;
                    Thread.Sleep(150);
			Form5OK();
			while (thReadSMBusData.IsAlive) Application.DoEvents();
			Run = 1;                       
            ms100 =0;
            SMBusRead = i;
			thReadSMBusData = new Thread(new ThreadStart(ReadSMBusData));
			thReadSMBusData.Start();
            button3.Enabled = true;
        }


        private void Form5OK()
        {
            Form5 frm5 = new Form5();
            frm5.ShowDialog();
        }

        #endregion
 #region Form1Closing
        private void Form1_Closing(object sender, CancelEventArgs e)
        {
            // Shutdown runs on its own thread, so the Closing handler returns at once while the
            // wait and cleanup proceed.
            Thread thExit = new Thread(new ThreadStart(ExitSmbus));
            thExit.Start();
        }

        private void ExitSmbus()
        {
            int cnt;
            try
            {
                // Both flags are set so the poll loop leaves at its next check. The 500 ms wait
                // then gives it time to return before the thread is aborted.
                SMBusRead = 0;
                Run = 0;
                cnt = System.Environment.TickCount;

                while (System.Environment.TickCount - cnt < 500)
                    Application.DoEvents();
                thReadSMBusData.Abort();
                CloseSerialPort();
                // When no reopen ever moved past slot 0, the process exits directly. Otherwise,
                // running processes whose names match the two listed below are killed.
                if (ComCnt == 0)
                {
                    Application.DoEvents();
                    System.Environment.Exit(0);
                }
                else
                {
                    Process[] myP = Process.GetProcesses();
                    for (int i = 0; i < myP.Length; i++)
                    {
                        Process p = myP[i];
                        if (p.ProcessName.Equals("MiviRo"))
                        {
                            p.Kill();
                        }
                        else if (p.ProcessName.Equals("MiviRo.vshost"))
                        {
                            p.Kill();
                        }
                    }
                }
            }
            catch (UnauthorizedAccessException)
            {
            }
        }
 #endregion


        private void timer1_Tick(object sender, EventArgs e)
        {
        }

        private void timer2_Tick(object sender, EventArgs e)
        {
        }

        public byte CommOk(int iState)
        {
			// 1000 means no port answered and shows the pictureBox3 image. Any other value marks
			// the connection as found. Both paths hide the port labels and enable the three
			// buttons.
			if (iState == 1000)
			{
                pictureBox3.Visible = true;
                pictureBox5.Visible = false;
				pictureBox2.Visible = false;
			}
			else
			{
				pictureBox2.Visible = true;
				pictureBox5.Visible = false;
				pictureBox3.Visible = false;
					SMBusRead = 2;//顯示COMM OK


				pictureBox5.Visible = true;
				pictureBox2.Visible = false;
			}
            label1.Visible = false;
            label2.Visible = false;

            button1.Enabled = true;
            button2.Enabled = true;
            button3.Enabled = true;
            return 0;
        }

		
		/// <summary>
		/// All 26 check boxes start checked and hidden, so every table entry is polled and every
		/// optional report line is included. Both timers are enabled here, although their Tick
		/// handlers do nothing.
		/// </summary>
		private void InitializeComponent() {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(Form1));
            pictureBox2 = new System.Windows.Forms.PictureBox();
            button1 = new System.Windows.Forms.Button();
            myCheckBox1 = new MycheckBox.MyCheckBox();
            myCheckBox2 = new MycheckBox.MyCheckBox();
            myCheckBox3 = new MycheckBox.MyCheckBox();
            myCheckBox4 = new MycheckBox.MyCheckBox();
            myCheckBox5 = new MycheckBox.MyCheckBox();
            myCheckBox6 = new MycheckBox.MyCheckBox();
            myCheckBox7 = new MycheckBox.MyCheckBox();
            myCheckBox8 = new MycheckBox.MyCheckBox();
            myCheckBox9 = new MycheckBox.MyCheckBox();
            myCheckBox10 = new MycheckBox.MyCheckBox();
            myCheckBox11 = new MycheckBox.MyCheckBox();
            myCheckBox12 = new MycheckBox.MyCheckBox();
            myCheckBox13 = new MycheckBox.MyCheckBox();
            myTextBox1 = new MyTextBox.MyTextBox();
            myTextBox2 = new MyTextBox.MyTextBox();
            myTextBox3 = new MyTextBox.MyTextBox();
            myTextBox4 = new MyTextBox.MyTextBox();
            myTextBox5 = new MyTextBox.MyTextBox();
            myTextBox6 = new MyTextBox.MyTextBox();
            myTextBox7 = new MyTextBox.MyTextBox();
            myTextBox8 = new MyTextBox.MyTextBox();
            myTextBox9 = new MyTextBox.MyTextBox();
            myTextBox10 = new MyTextBox.MyTextBox();
            myTextBox11 = new MyTextBox.MyTextBox();
            myTextBox12 = new MyTextBox.MyTextBox();
            myTextBox13 = new MyTextBox.MyTextBox();
            myTextBox14 = new MyTextBox.MyTextBox();
            myTextBox15 = new MyTextBox.MyTextBox();
            myTextBox16 = new MyTextBox.MyTextBox();
            myTextBox17 = new MyTextBox.MyTextBox();
            myTextBox18 = new MyTextBox.MyTextBox();
            myTextBox19 = new MyTextBox.MyTextBox();
            myTextBox20 = new MyTextBox.MyTextBox();
            myTextBox21 = new MyTextBox.MyTextBox();
            myCheckBox14 = new MycheckBox.MyCheckBox();
            myCheckBox15 = new MycheckBox.MyCheckBox();
            myCheckBox16 = new MycheckBox.MyCheckBox();
            myCheckBox17 = new MycheckBox.MyCheckBox();
            myCheckBox18 = new MycheckBox.MyCheckBox();
            myCheckBox19 = new MycheckBox.MyCheckBox();
            myCheckBox20 = new MycheckBox.MyCheckBox();
            myCheckBox21 = new MycheckBox.MyCheckBox();
            myCheckBox22 = new MycheckBox.MyCheckBox();
            myCheckBox23 = new MycheckBox.MyCheckBox();
            myCheckBox24 = new MycheckBox.MyCheckBox();
            myCheckBox25 = new MycheckBox.MyCheckBox();
            myCheckBox26 = new MycheckBox.MyCheckBox();
            button2 = new System.Windows.Forms.Button();
            button3 = new System.Windows.Forms.Button();
            pictureBox3 = new System.Windows.Forms.PictureBox();
            pictureBox5 = new System.Windows.Forms.PictureBox();
            timer1 = new System.Windows.Forms.Timer(this.components);
            timer2 = new System.Windows.Forms.Timer(this.components);
            serialPort1 = new System.IO.Ports.SerialPort(this.components);
            label1 = new System.Windows.Forms.Label();
            label2 = new System.Windows.Forms.Label();
            label3 = new System.Windows.Forms.Label();
            label4 = new System.Windows.Forms.Label();
            label5 = new System.Windows.Forms.Label();
            label6 = new System.Windows.Forms.Label();
            ((System.ComponentModel.ISupportInitialize)(pictureBox2)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(pictureBox3)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(pictureBox5)).BeginInit();
            this.SuspendLayout();
            // 
            // pictureBox2
            // 
            pictureBox2.Image = ((System.Drawing.Image)(resources.GetObject("pictureBox2.Image")));
            pictureBox2.Location = new System.Drawing.Point(0, 0);
            pictureBox2.Name = "pictureBox2";
            pictureBox2.Size = new System.Drawing.Size(800, 605);
            pictureBox2.TabIndex = 0;
            pictureBox2.TabStop = false;
            pictureBox2.Visible = false;
            // 
            // button1
            // 
            button1.BackColor = System.Drawing.Color.Black;
            button1.Enabled = false;
            button1.Font = new System.Drawing.Font("Trebuchet MS", 12.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            button1.ForeColor = System.Drawing.Color.White;
            button1.Location = new System.Drawing.Point(460, 430);
            button1.Name = "button1";
            button1.Size = new System.Drawing.Size(88, 32);
            button1.TabIndex = 2;
            button1.Text = "Setup";
            button1.UseVisualStyleBackColor = false;
            button1.Click += new System.EventHandler(this.button1_Click);
            // 
            // myCheckBox1
            // 
            myCheckBox1.Checked = true;
            myCheckBox1.CheckState = true;
            myCheckBox1.Location = new System.Drawing.Point(409, 141);
            myCheckBox1.Name = "myCheckBox1";
            myCheckBox1.Size = new System.Drawing.Size(25, 25);
            myCheckBox1.TabIndex = 1;
            myCheckBox1.Visible = false;
            // 
            // myCheckBox2
            // 
            myCheckBox2.Checked = true;
            myCheckBox2.CheckState = true;
            myCheckBox2.Location = new System.Drawing.Point(409, 171);
            myCheckBox2.Name = "myCheckBox2";
            myCheckBox2.Size = new System.Drawing.Size(25, 25);
            myCheckBox2.TabIndex = 2;
            myCheckBox2.Visible = false;
            // 
            // myCheckBox3
            // 
            myCheckBox3.Checked = true;
            myCheckBox3.CheckState = true;
            myCheckBox3.Location = new System.Drawing.Point(409, 205);
            myCheckBox3.Name = "myCheckBox3";
            myCheckBox3.Size = new System.Drawing.Size(25, 25);
            myCheckBox3.TabIndex = 3;
            myCheckBox3.Visible = false;
            // 
            // myCheckBox4
            // 
            myCheckBox4.Checked = true;
            myCheckBox4.CheckState = true;
            myCheckBox4.Location = new System.Drawing.Point(409, 237);
            myCheckBox4.Name = "myCheckBox4";
            myCheckBox4.Size = new System.Drawing.Size(25, 25);
            myCheckBox4.TabIndex = 4;
            myCheckBox4.Visible = false;
            // 
            // myCheckBox5
            // 
            myCheckBox5.Checked = true;
            myCheckBox5.CheckState = true;
            myCheckBox5.Location = new System.Drawing.Point(409, 271);
            myCheckBox5.Name = "myCheckBox5";
            myCheckBox5.Size = new System.Drawing.Size(25, 25);
            myCheckBox5.TabIndex = 5;
            myCheckBox5.Visible = false;
            // 
            // myCheckBox6
            // 
            myCheckBox6.Checked = true;
            myCheckBox6.CheckState = true;
            myCheckBox6.Location = new System.Drawing.Point(409, 303);
            myCheckBox6.Name = "myCheckBox6";
            myCheckBox6.Size = new System.Drawing.Size(25, 25);
            myCheckBox6.TabIndex = 6;
            myCheckBox6.Visible = false;
            // 
            // myCheckBox7
            // 
            myCheckBox7.Checked = true;
            myCheckBox7.CheckState = true;
            myCheckBox7.Location = new System.Drawing.Point(409, 339);
            myCheckBox7.Name = "myCheckBox7";
            myCheckBox7.Size = new System.Drawing.Size(25, 25);
            myCheckBox7.TabIndex = 7;
            myCheckBox7.Visible = false;
            // 
            // myCheckBox8
            // 
            myCheckBox8.Checked = true;
            myCheckBox8.CheckState = true;
            myCheckBox8.Location = new System.Drawing.Point(409, 369);
            myCheckBox8.Name = "myCheckBox8";
            myCheckBox8.Size = new System.Drawing.Size(25, 25);
            myCheckBox8.TabIndex = 8;
            myCheckBox8.Visible = false;
            // 
            // myCheckBox9
            // 
            myCheckBox9.Checked = true;
            myCheckBox9.CheckState = true;
            myCheckBox9.Location = new System.Drawing.Point(409, 403);
            myCheckBox9.Name = "myCheckBox9";
            myCheckBox9.Size = new System.Drawing.Size(25, 25);
            myCheckBox9.TabIndex = 9;
            myCheckBox9.Visible = false;
            // 
            // myCheckBox10
            // 
            myCheckBox10.Checked = true;
            myCheckBox10.CheckState = true;
            myCheckBox10.Location = new System.Drawing.Point(409, 435);
            myCheckBox10.Name = "myCheckBox10";
            myCheckBox10.Size = new System.Drawing.Size(25, 25);
            myCheckBox10.TabIndex = 10;
            myCheckBox10.Visible = false;
            // 
            // myCheckBox11
            // 
            myCheckBox11.Checked = true;
            myCheckBox11.CheckState = true;
            myCheckBox11.Location = new System.Drawing.Point(409, 469);
            myCheckBox11.Name = "myCheckBox11";
            myCheckBox11.Size = new System.Drawing.Size(25, 25);
            myCheckBox11.TabIndex = 11;
            myCheckBox11.Visible = false;
            // 
            // myCheckBox12
            // 
            myCheckBox12.Checked = true;
            myCheckBox12.CheckState = true;
            myCheckBox12.Location = new System.Drawing.Point(409, 501);
            myCheckBox12.Name = "myCheckBox12";
            myCheckBox12.Size = new System.Drawing.Size(25, 25);
            myCheckBox12.TabIndex = 12;
            myCheckBox12.Visible = false;
            // 
            // myCheckBox13
            // 
            myCheckBox13.Checked = true;
            myCheckBox13.CheckState = true;
            myCheckBox13.Location = new System.Drawing.Point(409, 535);
            myCheckBox13.Name = "myCheckBox13";
            myCheckBox13.Size = new System.Drawing.Size(25, 25);
            myCheckBox13.TabIndex = 13;
            myCheckBox13.Visible = false;
            // 
            // myTextBox1
            // 
            myTextBox1.BackColor = System.Drawing.Color.Black;
            myTextBox1.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F);
            myTextBox1.ForeColor = System.Drawing.Color.Lime;
            myTextBox1.Location = new System.Drawing.Point(257, 166);
            myTextBox1.Name = "myTextBox1";
            myTextBox1.Size = new System.Drawing.Size(90, 30);
            myTextBox1.TabIndex = 14;
            myTextBox1.Text = "N/A";
            myTextBox1.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // myTextBox2
            // 
            myTextBox2.BackColor = System.Drawing.Color.Black;
            myTextBox2.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F);
            myTextBox2.ForeColor = System.Drawing.Color.Lime;
            myTextBox2.Location = new System.Drawing.Point(257, 200);
            myTextBox2.Name = "myTextBox2";
            myTextBox2.Size = new System.Drawing.Size(90, 30);
            myTextBox2.TabIndex = 15;
            myTextBox2.Text = "N/A";
            myTextBox2.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // myTextBox3
            // 
            myTextBox3.BackColor = System.Drawing.Color.Black;
            myTextBox3.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F);
            myTextBox3.ForeColor = System.Drawing.Color.Lime;
            myTextBox3.Location = new System.Drawing.Point(257, 232);
            myTextBox3.Name = "myTextBox3";
            myTextBox3.Size = new System.Drawing.Size(90, 30);
            myTextBox3.TabIndex = 16;
            myTextBox3.Text = "N/A";
            myTextBox3.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // myTextBox4
            // 
            myTextBox4.BackColor = System.Drawing.Color.Black;
            myTextBox4.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F);
            myTextBox4.ForeColor = System.Drawing.Color.Lime;
            myTextBox4.Location = new System.Drawing.Point(84, 546);
            myTextBox4.Name = "myTextBox4";
            myTextBox4.Size = new System.Drawing.Size(76, 30);
            myTextBox4.TabIndex = 17;
            myTextBox4.Text = "N/A";
            myTextBox4.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            myTextBox4.Visible = false;
            // 
            // myTextBox5
            // 
            myTextBox5.BackColor = System.Drawing.Color.Black;
            myTextBox5.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F);
            myTextBox5.ForeColor = System.Drawing.Color.Lime;
            myTextBox5.Location = new System.Drawing.Point(257, 266);
            myTextBox5.Name = "myTextBox5";
            myTextBox5.Size = new System.Drawing.Size(90, 30);
            myTextBox5.TabIndex = 18;
            myTextBox5.Text = "N/A";
            myTextBox5.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // myTextBox6
            // 
            myTextBox6.BackColor = System.Drawing.Color.Black;
            myTextBox6.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F);
            myTextBox6.ForeColor = System.Drawing.Color.Lime;
            myTextBox6.Location = new System.Drawing.Point(257, 298);
            myTextBox6.Name = "myTextBox6";
            myTextBox6.Size = new System.Drawing.Size(90, 30);
            myTextBox6.TabIndex = 19;
            myTextBox6.Text = "N/A";
            myTextBox6.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // myTextBox7
            // 
            myTextBox7.BackColor = System.Drawing.Color.Black;
            myTextBox7.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F);
            myTextBox7.ForeColor = System.Drawing.Color.Lime;
            myTextBox7.Location = new System.Drawing.Point(257, 333);
            myTextBox7.Name = "myTextBox7";
            myTextBox7.Size = new System.Drawing.Size(90, 25);
            myTextBox7.TabIndex = 20;
            myTextBox7.Text = "N/A";
            myTextBox7.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // myTextBox8
            // 
            myTextBox8.BackColor = System.Drawing.Color.Black;
            myTextBox8.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F);
            myTextBox8.ForeColor = System.Drawing.Color.Lime;
            myTextBox8.Location = new System.Drawing.Point(257, 364);
            myTextBox8.Name = "myTextBox8";
            myTextBox8.Size = new System.Drawing.Size(90, 30);
            myTextBox8.TabIndex = 21;
            myTextBox8.Text = "N/A";
            myTextBox8.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // myTextBox9
            // 
            myTextBox9.BackColor = System.Drawing.Color.Black;
            myTextBox9.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F);
            myTextBox9.ForeColor = System.Drawing.Color.Lime;
            myTextBox9.Location = new System.Drawing.Point(257, 398);
            myTextBox9.Name = "myTextBox9";
            myTextBox9.Size = new System.Drawing.Size(90, 30);
            myTextBox9.TabIndex = 22;
            myTextBox9.Text = "N/A";
            myTextBox9.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // myTextBox10
            // 
            myTextBox10.BackColor = System.Drawing.Color.Black;
            myTextBox10.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F);
            myTextBox10.ForeColor = System.Drawing.Color.Lime;
            myTextBox10.Location = new System.Drawing.Point(84, 514);
            myTextBox10.Name = "myTextBox10";
            myTextBox10.Size = new System.Drawing.Size(76, 30);
            myTextBox10.TabIndex = 23;
            myTextBox10.Text = "N/A";
            myTextBox10.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            myTextBox10.Visible = false;
            // 
            // myTextBox11
            // 
            myTextBox11.BackColor = System.Drawing.Color.Black;
            myTextBox11.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F);
            myTextBox11.ForeColor = System.Drawing.Color.Lime;
            myTextBox11.Location = new System.Drawing.Point(257, 430);
            myTextBox11.Name = "myTextBox11";
            myTextBox11.Size = new System.Drawing.Size(90, 30);
            myTextBox11.TabIndex = 24;
            myTextBox11.Text = "N/A";
            myTextBox11.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // myTextBox12
            // 
            myTextBox12.BackColor = System.Drawing.Color.Black;
            myTextBox12.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F);
            myTextBox12.ForeColor = System.Drawing.Color.Lime;
            myTextBox12.Location = new System.Drawing.Point(257, 464);
            myTextBox12.Name = "myTextBox12";
            myTextBox12.Size = new System.Drawing.Size(90, 30);
            myTextBox12.TabIndex = 25;
            myTextBox12.Text = "N/A";
            myTextBox12.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // myTextBox13
            // 
            myTextBox13.BackColor = System.Drawing.Color.Black;
            myTextBox13.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F);
            myTextBox13.ForeColor = System.Drawing.Color.Lime;
            myTextBox13.Location = new System.Drawing.Point(257, 496);
            myTextBox13.Name = "myTextBox13";
            myTextBox13.Size = new System.Drawing.Size(90, 30);
            myTextBox13.TabIndex = 26;
            myTextBox13.Text = "N/A";
            myTextBox13.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // myTextBox14
            // 
            myTextBox14.BackColor = System.Drawing.Color.Black;
            myTextBox14.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F);
            myTextBox14.ForeColor = System.Drawing.Color.Lime;
            myTextBox14.Location = new System.Drawing.Point(638, 166);
            myTextBox14.Name = "myTextBox14";
            myTextBox14.Size = new System.Drawing.Size(86, 30);
            myTextBox14.TabIndex = 27;
            myTextBox14.Text = "N/A";
            myTextBox14.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // myTextBox15
            // 
            myTextBox15.BackColor = System.Drawing.Color.Black;
            myTextBox15.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F);
            myTextBox15.ForeColor = System.Drawing.Color.Lime;
            myTextBox15.Location = new System.Drawing.Point(638, 200);
            myTextBox15.Name = "myTextBox15";
            myTextBox15.Size = new System.Drawing.Size(86, 30);
            myTextBox15.TabIndex = 28;
            myTextBox15.Text = "N/A";
            myTextBox15.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // myTextBox16
            // 
            myTextBox16.BackColor = System.Drawing.Color.Black;
            myTextBox16.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F);
            myTextBox16.ForeColor = System.Drawing.Color.Lime;
            myTextBox16.Location = new System.Drawing.Point(654, 484);
            myTextBox16.Name = "myTextBox16";
            myTextBox16.Size = new System.Drawing.Size(86, 30);
            myTextBox16.TabIndex = 29;
            myTextBox16.Text = "N/A";
            myTextBox16.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            myTextBox16.Visible = false;
            // 
            // myTextBox17
            // 
            myTextBox17.BackColor = System.Drawing.Color.Black;
            myTextBox17.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F);
            myTextBox17.ForeColor = System.Drawing.Color.Lime;
            myTextBox17.Location = new System.Drawing.Point(638, 232);
            myTextBox17.Name = "myTextBox17";
            myTextBox17.Size = new System.Drawing.Size(86, 30);
            myTextBox17.TabIndex = 30;
            myTextBox17.Text = "N/A";
            myTextBox17.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // myTextBox18
            // 
            myTextBox18.BackColor = System.Drawing.Color.Black;
            myTextBox18.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F);
            myTextBox18.ForeColor = System.Drawing.Color.Lime;
            myTextBox18.Location = new System.Drawing.Point(638, 266);
            myTextBox18.Name = "myTextBox18";
            myTextBox18.Size = new System.Drawing.Size(86, 30);
            myTextBox18.TabIndex = 31;
            myTextBox18.Text = "N/A";
            myTextBox18.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // myTextBox19
            // 
            myTextBox19.BackColor = System.Drawing.Color.Black;
            myTextBox19.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F);
            myTextBox19.ForeColor = System.Drawing.Color.Lime;
            myTextBox19.Location = new System.Drawing.Point(654, 514);
            myTextBox19.Name = "myTextBox19";
            myTextBox19.Size = new System.Drawing.Size(86, 30);
            myTextBox19.TabIndex = 32;
            myTextBox19.Text = "N/A";
            myTextBox19.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            myTextBox19.Visible = false;
            // 
            // myTextBox20
            // 
            myTextBox20.BackColor = System.Drawing.Color.Black;
            myTextBox20.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F);
            myTextBox20.ForeColor = System.Drawing.Color.Lime;
            myTextBox20.Location = new System.Drawing.Point(638, 298);
            myTextBox20.Name = "myTextBox20";
            myTextBox20.Size = new System.Drawing.Size(86, 30);
            myTextBox20.TabIndex = 33;
            myTextBox20.Text = "N/A";
            myTextBox20.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // myTextBox21
            // 
            myTextBox21.BackColor = System.Drawing.Color.Black;
            myTextBox21.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F);
            myTextBox21.ForeColor = System.Drawing.Color.Lime;
            myTextBox21.Location = new System.Drawing.Point(638, 333);
            myTextBox21.Name = "myTextBox21";
            myTextBox21.Size = new System.Drawing.Size(86, 30);
            myTextBox21.TabIndex = 34;
            myTextBox21.Text = "N/A";
            myTextBox21.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // myCheckBox14
            // 
            myCheckBox14.Checked = true;
            myCheckBox14.CheckState = true;
            myCheckBox14.Location = new System.Drawing.Point(375, 141);
            myCheckBox14.Name = "myCheckBox14";
            myCheckBox14.Size = new System.Drawing.Size(25, 25);
            myCheckBox14.TabIndex = 35;
            myCheckBox14.Visible = false;
            // 
            // myCheckBox15
            // 
            myCheckBox15.Checked = true;
            myCheckBox15.CheckState = true;
            myCheckBox15.Location = new System.Drawing.Point(375, 171);
            myCheckBox15.Name = "myCheckBox15";
            myCheckBox15.Size = new System.Drawing.Size(25, 25);
            myCheckBox15.TabIndex = 36;
            myCheckBox15.Visible = false;
            // 
            // myCheckBox16
            // 
            myCheckBox16.Checked = true;
            myCheckBox16.CheckState = true;
            myCheckBox16.Location = new System.Drawing.Point(375, 205);
            myCheckBox16.Name = "myCheckBox16";
            myCheckBox16.Size = new System.Drawing.Size(25, 25);
            myCheckBox16.TabIndex = 37;
            myCheckBox16.Visible = false;
            // 
            // myCheckBox17
            // 
            myCheckBox17.Checked = true;
            myCheckBox17.CheckState = true;
            myCheckBox17.Location = new System.Drawing.Point(375, 237);
            myCheckBox17.Name = "myCheckBox17";
            myCheckBox17.Size = new System.Drawing.Size(25, 25);
            myCheckBox17.TabIndex = 38;
            myCheckBox17.Visible = false;
            // 
            // myCheckBox18
            // 
            myCheckBox18.Checked = true;
            myCheckBox18.CheckState = true;
            myCheckBox18.Location = new System.Drawing.Point(375, 271);
            myCheckBox18.Name = "myCheckBox18";
            myCheckBox18.Size = new System.Drawing.Size(25, 25);
            myCheckBox18.TabIndex = 39;
            myCheckBox18.Visible = false;
            // 
            // myCheckBox19
            // 
            myCheckBox19.Checked = true;
            myCheckBox19.CheckState = true;
            myCheckBox19.Location = new System.Drawing.Point(375, 303);
            myCheckBox19.Name = "myCheckBox19";
            myCheckBox19.Size = new System.Drawing.Size(25, 25);
            myCheckBox19.TabIndex = 40;
            myCheckBox19.Visible = false;
            // 
            // myCheckBox20
            // 
            myCheckBox20.Checked = true;
            myCheckBox20.CheckState = true;
            myCheckBox20.Location = new System.Drawing.Point(375, 339);
            myCheckBox20.Name = "myCheckBox20";
            myCheckBox20.Size = new System.Drawing.Size(25, 25);
            myCheckBox20.TabIndex = 41;
            myCheckBox20.Visible = false;
            // 
            // myCheckBox21
            // 
            myCheckBox21.Checked = true;
            myCheckBox21.CheckState = true;
            myCheckBox21.Location = new System.Drawing.Point(375, 369);
            myCheckBox21.Name = "myCheckBox21";
            myCheckBox21.Size = new System.Drawing.Size(25, 25);
            myCheckBox21.TabIndex = 42;
            myCheckBox21.Visible = false;
            // 
            // myCheckBox22
            // 
            myCheckBox22.Checked = true;
            myCheckBox22.CheckState = true;
            myCheckBox22.Location = new System.Drawing.Point(375, 403);
            myCheckBox22.Name = "myCheckBox22";
            myCheckBox22.Size = new System.Drawing.Size(25, 25);
            myCheckBox22.TabIndex = 43;
            myCheckBox22.Visible = false;
            // 
            // myCheckBox23
            // 
            myCheckBox23.Checked = true;
            myCheckBox23.CheckState = true;
            myCheckBox23.Location = new System.Drawing.Point(375, 435);
            myCheckBox23.Name = "myCheckBox23";
            myCheckBox23.Size = new System.Drawing.Size(25, 25);
            myCheckBox23.TabIndex = 44;
            myCheckBox23.Visible = false;
            // 
            // myCheckBox24
            // 
            myCheckBox24.Checked = true;
            myCheckBox24.CheckState = true;
            myCheckBox24.Location = new System.Drawing.Point(375, 469);
            myCheckBox24.Name = "myCheckBox24";
            myCheckBox24.Size = new System.Drawing.Size(25, 25);
            myCheckBox24.TabIndex = 45;
            myCheckBox24.Visible = false;
            // 
            // myCheckBox25
            // 
            myCheckBox25.Checked = true;
            myCheckBox25.CheckState = true;
            myCheckBox25.Location = new System.Drawing.Point(375, 501);
            myCheckBox25.Name = "myCheckBox25";
            myCheckBox25.Size = new System.Drawing.Size(25, 25);
            myCheckBox25.TabIndex = 46;
            myCheckBox25.Visible = false;
            // 
            // myCheckBox26
            // 
            myCheckBox26.Checked = true;
            myCheckBox26.CheckState = true;
            myCheckBox26.Location = new System.Drawing.Point(375, 535);
            myCheckBox26.Name = "myCheckBox26";
            myCheckBox26.Size = new System.Drawing.Size(25, 25);
            myCheckBox26.TabIndex = 47;
            myCheckBox26.Visible = false;
            // 
            // button2
            // 
            button2.BackColor = System.Drawing.Color.Black;
            button2.Enabled = false;
            button2.Font = new System.Drawing.Font("Trebuchet MS", 12.75F);
            button2.ForeColor = System.Drawing.Color.White;
            button2.Location = new System.Drawing.Point(556, 430);
            button2.Name = "button2";
            button2.Size = new System.Drawing.Size(88, 32);
            button2.TabIndex = 48;
            button2.Text = "View Log";
            button2.UseVisualStyleBackColor = false;
            button2.Click += new System.EventHandler(this.button2_Click);
            // 
            // button3
            // 
            button3.BackColor = System.Drawing.Color.Black;
            button3.Enabled = false;
            button3.Font = new System.Drawing.Font("Trebuchet MS", 12.75F);
            button3.ForeColor = System.Drawing.Color.White;
            button3.Location = new System.Drawing.Point(652, 430);
            button3.Name = "button3";
            button3.Size = new System.Drawing.Size(88, 32);
            button3.TabIndex = 49;
            button3.Text = "Help";
            button3.UseVisualStyleBackColor = false;
            button3.Click += new System.EventHandler(this.button3_Click);
            // 
            // pictureBox3
            // 
            pictureBox3.Image = ((System.Drawing.Image)(resources.GetObject("pictureBox3.Image")));
            pictureBox3.Location = new System.Drawing.Point(0, 0);
            pictureBox3.Name = "pictureBox3";
            pictureBox3.Size = new System.Drawing.Size(800, 605);
            pictureBox3.TabIndex = 51;
            pictureBox3.TabStop = false;
            // 
            // pictureBox5
            // 
            pictureBox5.Image = ((System.Drawing.Image)(resources.GetObject("pictureBox5.Image")));
            pictureBox5.Location = new System.Drawing.Point(0, 0);
            pictureBox5.Name = "pictureBox5";
            pictureBox5.Size = new System.Drawing.Size(800, 605);
            pictureBox5.TabIndex = 53;
            pictureBox5.TabStop = false;
            // 
            // timer1
            // 
            timer1.Enabled = true;
            timer1.Interval = 10;
            timer1.Tick += new System.EventHandler(this.timer1_Tick);
            // 
            // timer2
            // 
            timer2.Enabled = true;
            timer2.Interval = 1000;
            timer2.Tick += new System.EventHandler(this.timer2_Tick);
            // 
            // serialPort1
            // 
            serialPort1.BaudRate = 19200;
            serialPort1.DtrEnable = true;
            serialPort1.ReadBufferSize = 60;
            serialPort1.ReadTimeout = 1000;
            serialPort1.RtsEnable = true;
            serialPort1.WriteBufferSize = 60;
            serialPort1.WriteTimeout = 1000;
            // 
            // label1
            // 
            label1.AutoSize = true;
            label1.Location = new System.Drawing.Point(457, 561);
            label1.Name = "label1";
            label1.Size = new System.Drawing.Size(55, 15);
            label1.TabIndex = 54;
            label1.Text = "COM111";
            // 
            // label2
            // 
            label2.AutoSize = true;
            label2.ForeColor = System.Drawing.SystemColors.ActiveCaption;
            label2.Location = new System.Drawing.Point(457, 539);
            label2.Name = "label2";
            label2.Size = new System.Drawing.Size(66, 15);
            label2.TabIndex = 55;
            label2.Text = "Set Comm";
            // 
            // label3
            // 
            label3.AutoSize = true;
            label3.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            label3.Location = new System.Drawing.Point(1, 582);
            label3.Name = "label3";
            label3.Size = new System.Drawing.Size(52, 15);
            label3.TabIndex = 56;
            label3.Text = "Ver 1.0";
            // 
            // label4
            // 
            label4.AutoSize = true;
            label4.BackColor = System.Drawing.Color.Transparent;
            label4.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F);
            label4.ForeColor = System.Drawing.Color.Lime;
            label4.Location = new System.Drawing.Point(316, 174);
            label4.Name = "label4";
            label4.Size = new System.Drawing.Size(17, 16);
            label4.TabIndex = 58;
            label4.Text = "C";
            // 
            // label5
            // 
            label5.AutoSize = true;
            label5.BackColor = System.Drawing.Color.Transparent;
            label5.Font = new System.Drawing.Font("Microsoft Sans Serif", 6F);
            label5.ForeColor = System.Drawing.Color.Lime;
            label5.Location = new System.Drawing.Point(311, 172);
            label5.Name = "label5";
            label5.Size = new System.Drawing.Size(9, 9);
            label5.TabIndex = 59;
            label5.Text = "o";
            // 
            // label6
            // 
            label6.AutoSize = true;
            label6.BackColor = System.Drawing.Color.Transparent;
            label6.Location = new System.Drawing.Point(314, 175);
            label6.Name = "label6";
            label6.Size = new System.Drawing.Size(22, 15);
            label6.TabIndex = 60;
            label6.Text = "     ";
            // 
            // Form1
            // 
            AutoScaleBaseSize = new System.Drawing.Size(6, 14);
            BackColor = System.Drawing.Color.White;
            BackgroundImage = ((System.Drawing.Image)(resources.GetObject("$this.BackgroundImage")));
            ClientSize = new System.Drawing.Size(799, 600);
            Controls.Add(label5);
            Controls.Add(label4);
            Controls.Add(label6);
            Controls.Add(label3);
            Controls.Add(label2);
            Controls.Add(label1);
            Controls.Add(button3);
            Controls.Add(button2);
            Controls.Add(myCheckBox26);
            Controls.Add(myCheckBox25);
            Controls.Add(myCheckBox24);
            Controls.Add(myCheckBox23);
            Controls.Add(myCheckBox22);
            Controls.Add(myCheckBox21);
            Controls.Add(myCheckBox20);
            Controls.Add(myCheckBox19);
            Controls.Add(myCheckBox18);
            Controls.Add(myCheckBox17);
            Controls.Add(myCheckBox16);
            Controls.Add(myCheckBox15);
            Controls.Add(myCheckBox14);
            Controls.Add(myTextBox21);
            Controls.Add(myTextBox20);
            Controls.Add(myTextBox19);
            Controls.Add(myTextBox18);
            Controls.Add(myTextBox17);
            Controls.Add(myTextBox16);
            Controls.Add(myTextBox15);
            Controls.Add(myTextBox14);
            Controls.Add(myTextBox13);
            Controls.Add(myTextBox12);
            Controls.Add(myTextBox11);
            Controls.Add(myTextBox10);
            Controls.Add(myTextBox9);
            Controls.Add(myTextBox8);
            Controls.Add(myTextBox7);
            Controls.Add(myTextBox6);
            Controls.Add(myTextBox5);
            Controls.Add(myTextBox4);
            Controls.Add(myTextBox3);
            Controls.Add(myTextBox2);
            Controls.Add(myTextBox1);
            Controls.Add(button1);
            Controls.Add(myCheckBox13);
            Controls.Add(myCheckBox3);
            Controls.Add(myCheckBox9);
            Controls.Add(myCheckBox4);
            Controls.Add(myCheckBox5);
            Controls.Add(myCheckBox11);
            Controls.Add(myCheckBox8);
            Controls.Add(myCheckBox12);
            Controls.Add(myCheckBox6);
            Controls.Add(myCheckBox7);
            Controls.Add(myCheckBox1);
            Controls.Add(myCheckBox2);
            Controls.Add(myCheckBox10);
            Controls.Add(pictureBox3);
            Controls.Add(pictureBox2);
            Controls.Add(pictureBox5);
            Font = new System.Drawing.Font("Arial", 9F);
            FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
            Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            MaximizeBox = false;
            Name = "Form1";
            StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            Text = "MiviRo ";
            Load += new System.EventHandler(this.Form1_Load);
            Closing += new System.ComponentModel.CancelEventHandler(this.Form1_Closing);
            ((System.ComponentModel.ISupportInitialize)(pictureBox2)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(pictureBox3)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(pictureBox5)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

		}

        /// <summary>
        /// The Windows Forms message loop needs a single-threaded apartment on its main thread.
        /// </summary>
        [STAThread]
        static void Main()
        {
            //撰寫Application_ThreadException事件處理常式
            Application.ThreadException += new System.Threading.ThreadExceptionEventHandler(AppThreadException);
            //用來載入執行應用程式的主視窗，並且讓該視窗開始接收訊息 
            Application.Run(new Form1());
        }
        /// <summary>
        /// Handles exceptions that reach the UI thread's message loop. Abort exits the application,
        /// while Retry and Ignore both keep it running. Exceptions on the poll or serial threads do
        /// not come here.
        /// </summary>
        private static void AppThreadException(object source, System.Threading.ThreadExceptionEventArgs e)
        {
            //顯示錯誤訊息
            string s =string.Format("未处理异常: \n{0}\n", e.Exception.Message);
            s += Environment.NewLine;
            DialogResult dr = MessageBox.Show(s, "Application Error", MessageBoxButtons.AbortRetryIgnore, MessageBoxIcon.Error);
            if (dr == DialogResult.Abort)
            {
            Application.Exit();
            }

        }
    }
}
