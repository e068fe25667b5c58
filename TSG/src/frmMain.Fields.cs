/*
 * Declares the main window's shared state. Most controls are built in field initializers; the
 * control arrays are sized here, but their slots stay empty. It also holds the device parameter
 * objects and sample lists, the unit, title and name tables that enums and indexes select from,
 * the numeric limits, the data folders, and the USB ids, handles and measurement settings. The
 * constructor builds three parameter objects from the title tables and then calls
 * InitializeComponent. MainForm_Initialize fixes the window's size and position, and two chart
 * helpers style a chart and give the constellation chart its single point series.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Threading;
using System.Windows.Forms;
using TeeChart;

namespace TSG
{
    /// <summary>
    /// Fields, tables and limits that the other partial files of frmMain use, with the
    /// constructor and the set-up methods they call.
    /// </summary>
    public partial class frmMain : Form
    {
        #region Controls

        /// <summary>
        /// Unlike the controls below, this and tmrShow have no initializer, so they stay null until
        /// something assigns them.
        /// </summary>
        private System.ComponentModel.IContainer components = null;
        private System.Windows.Forms.Timer tmrShow;

        /// <summary>
        /// Field initializers run before the constructor body, so every control created here, down
        /// to the charts, already exists when InitializeComponent is called.
        /// </summary>
        private TextBox txtInput = new TextBox();
        private Label lblUnit = new Label();
        private Label lblSencond_Function_Title = new Label();
        private Label lblMain_Title = new Label();
        private PictureBox picLogo = new PictureBox();
        private PictureBox picBlockDiagram = new PictureBox();
        private CheckBox chkPatternDataStairs = new CheckBox();
        private CheckBox chkIQRawDataStairs = new CheckBox();
        private ComboBox cboConstellationMode = new ComboBox();
        private ComboBox cboPatternGroup = new ComboBox();
        private ComboBox cboTSG_SN = new ComboBox();
        private ComboBox cboTPM_SN = new ComboBox();
        private ComboBox cboTSA_SN = new ComboBox();
        private ComboBox cboATT_SN = new ComboBox();
        private ComboBox cboDevice = new ComboBox();
        private DataGridView dgvHopping = new DataGridView();
        private Label lblHopping_Count = new Label();
        private Label lblStart_Freq = new Label();
        private Label lblStop_Freq = new Label();
        private Label lblStep_Freq = new Label();
        private Label lblAmplitude = new Label();
        private Label lblRepeat_Time = new Label();
        private Label lblDuration_Time = new Label();
        private Label lblMode = new Label();
        private Label lblIQTime = new Label();
        private Label lblMessage = new Label();
        private Label lblPasswordDesc = new Label();
        private TextBox txtNewSN = new TextBox();
        private TextBox txtPassword = new TextBox();
        private Panel pnlFunction = new Panel();
        private Panel pnlInput = new Panel();
        private Panel pnlCenter = new Panel();
        private Panel pnlMessage = new Panel();
        private Panel pnlSetSN = new Panel();
        private Panel pnlPassword = new Panel();
        private Panel pnlMain = new Panel();
        private Panel pnlMode_Info = new Panel();
        private Panel pnlSencond_Function = new Panel();
        private Panel pnlFunction_Area = new Panel();
        private DevComponents.Instrumentation.KnobControl knbControl = new DevComponents.Instrumentation.KnobControl();
        private AxTeeChart.AxTChart tchIQRawData = new AxTeeChart.AxTChart();
        private AxTeeChart.AxTChart tchConstellation = new AxTeeChart.AxTChart();
        private AxTeeChart.AxTChart tchSAChart = new AxTeeChart.AxTChart();

        /// <summary>
        /// Each new array has its length, but every slot is null, so each element has to be created
        /// and assigned before its properties are touched.
        /// </summary>
        private Label[] lblLink_Label = new Label[12];
        private Label[] lblDevice = new Label[4];
        private Label[] lblLink_Status = new Label[4];
        private Label[] lblMode_Info_Label = new Label[8];
        private Label[] lblSNDesc = new Label[2];
        private Label[] lblFileName = new Label[4];
        private Panel[] pnlLink = new Panel[2];
        private Panel[] pnlSystem = new Panel[2];
        private Button[] btnSystem = new Button[8];
        private Button[] btnFunction = new Button[12];
        private Button[] btnKey = new Button[18];
        private Button[] btnEnter = new Button[5];
        private Button[] btnSencond_Function_Scroll = new Button[2];
        private Button[] btnSendSN = new Button[2];
        private Button[] btnPassword = new Button[2];
        private RadioButton[] rbtFunction = new RadioButton[6];
        private Panel[] pnlFunction_Area_Details = new Panel[6];
        private Panel[] pnlFunction_Button = new Panel[12];
        private Panel[] pnlSystem_Button = new Panel[5];
        private AxTeeChart.AxTChart[] tchPattern = new AxTeeChart.AxTChart[4];

        /// <summary>
        /// These are the button arrays of the second-function pages. Their lengths range from 1
        /// (S4) to 9 (F11), and as above every element starts null.
        /// </summary>
        private Button[] btnSencond_Function_Button_F0 = new Button[6];
        private Button[] btnSencond_Function_Button_F1 = new Button[5];
        private Button[] btnSencond_Function_Button_F2 = new Button[3];
        private Button[] btnSencond_Function_Button_F3 = new Button[6];
        private Button[] btnSencond_Function_Button_F4 = new Button[4];
        private Button[] btnSencond_Function_Button_F5 = new Button[4];
        private Button[] btnSencond_Function_Button_F6 = new Button[7];
        private Button[] btnSencond_Function_Button_F7 = new Button[5];
        private Button[] btnSencond_Function_Button_F8 = new Button[5];
        private Button[] btnSencond_Function_Button_F9 = new Button[5];
        private Button[] btnSencond_Function_Button_F10 = new Button[2];
        private Button[] btnSencond_Function_Button_F11 = new Button[9];
        private Button[] btnSencond_Function_Button_S1 = new Button[6];
        private Button[] btnSencond_Function_Button_S2 = new Button[2];
        private Button[] btnSencond_Function_Button_S3 = new Button[7];
        private Button[] btnSencond_Function_Button_S4 = new Button[1];

        #endregion

        #region Parameters and lists

        /// <summary>
        /// The generator parameters are a list of DonglePara. The attenuator parameters are a
        /// single ATTDonglePara, which holds only the 90 dB variable attenuator switch and value.
        /// </summary>
        private List<DonglePara> DongleArray = new List<DonglePara>();
        private ATTDonglePara ATTDongleArray = new ATTDonglePara();
        private DonglePara Preset_Para = new DonglePara();
        private Measurement MeasurementPara = new Measurement();
        /// <summary>
        /// A field initializer cannot read another instance field. These three take their titles
        /// from Switch_Para_Title and Value_Para_Title, so they are left null here and built in the
        /// constructor.
        /// </summary>
        private Switch MeasureSwitch;
        private Switch ReferenceLineSwitch;
        private Value CalCount;
        private IQPattern Pattern = new IQPattern();
        private IQPattern Pattern_TX = new IQPattern();
        private List<uint> IQ = new List<uint>();
        private List<uint> IQ_TX = new List<uint>();
        private List<uint> Hopping_Freq = new List<uint>();
        private List<uint> Hopping_TX = new List<uint>();
        private List<uint> FreqArray = new List<uint>();
        private List<byte> Cal_File_Array = new List<byte>();
        private List<byte> ModeArray = new List<byte>();
        private byte[] TX_Buffer = new byte[65];
        private float[] para = new float[11];
        private int[] Min_Hopping_Columns_Width = new int[3];
        private uint[] AnalogLineColor = { 0xFF0000, 0x0000FF };
        /// <summary>
        /// This array has one entry per scan point, 251. A const can be read in an initializer even
        /// though it is declared further down, which an instance field could not be.
        /// </summary>
        private double[] FreqCal = new double[SCANINGPOINTS];

        #endregion

        #region Units and titles

        // Frequencies are kept in units of 10 Hz, times in us.
        private string[] Freq_Unit = { "GHz", "MHz", "KHz" };
        private string[] Amp_Unit = { "dBm", "dBmV", "dBuV" };
        /// <summary>
        /// Time_Unit runs from the largest unit to the smallest, as Freq_Unit does; dB_Unit has a
        /// single entry.
        /// </summary>
        private string[] Time_Unit = { "s", "ms", "us" };
        private string[] dB_Unit = { "dB" };

        /// <summary>
        /// Each member's number indexes Value_Para_Title, so the two must stay in step. Amplitude =
        /// 8 selects "Output Level", and Multiple_Times = 15 selects the last of the 16 titles,
        /// "Cal Count", which the constructor uses for CalCount.
        /// </summary>
        private enum ValueIndex
        {
            Start_Freq = 0,
            Stop_Freq = 1,
            Freq_Scan_Step = 2,
            Freq_Scan_Points = 3,
            Pulse_Period = 4,
            Pulse_Width = 5,
            Sync_Output_Time = 6,
            Delay_Time = 7,
            Amplitude = 8,
            ATT_90dB_Val = 9,
            IQ_Step_Time = 10,
            Freq_Cal = 11,
            AMP_Cal = 12,
            IQ_Amp = 13,
            IQ_Phase = 14,
            Multiple_Times = 15
        }

        /// <summary>
        /// These numbers index MeasurementPara_Title the same way: Start_Freq = 1 selects "Center
        /// Freq", and Stop_Freq = 2 selects "Span".
        /// </summary>
        private enum MeasurementParaIndex
        {
            Loss = 0,
            Start_Freq = 1,
            Stop_Freq = 2,
            Amplitude = 3
        }

        private string[] Value_Para_Title = { "Start Freq", "Stop Freq", "Step Freq", "Scan Poins", "Pulse Period", "Pulse Width", "Pulse Number", "Pulse Delay",
                                              "Output Level", "Ex Var Att 90dB", "Set Step Time", "Freq Cal", "Manual AMP Cal", "Manual I Cal", "Manual Q Cal", "Cal Count" };
        /// <summary>
        /// There are six switch titles; the constructor uses index 4, "Measure", for MeasureSwitch
        /// and index 5, "Calibrate", for ReferenceLineSwitch.
        /// </summary>
        private string[] Switch_Para_Title = { "Multiple Pulse", "Ex Fix Att 30dB", "Ex Var Att 90dB", "Synchronization", "Measure", "Calibrate" };
        private string[] MeasurementPara_Title = { "Loss Input", "Center Freq", "Span", "Amplitude" };
        /// <summary>
        /// Mode_Group_Name repeats these 14 names in the same order and then adds six more, so any
        /// index below 14 names the same item in both tables.
        /// </summary>
        private string[] Mode_Name = { "Working Mode", "IQ Select", "Sync Switch", "Clock Select", "RF Switch", "Start Freq", "Step Freq",
                                       "Scan Points", "Pulse Period", "Pulse Width", "Pulse Delay", "Pulse Number", "Amplitude", "IQ Step Count" };
        private string[] Mode_Group_Name = { "Working Mode", "IQ Select", "Sync Switch", "Clock Select", "RF Switch", "Start Freq", "Step Freq",
                                             "Scan Points", "Pulse Period", "Pulse Width", "Pulse Delay", "Pulse Number", "Amplitude", "IQ Step Count",
                                             "Dwell Time", "Repeat Time", "Repeat Count", "Phase Modulation", "Amplitude Shift", "Phase Shift" };
        private string[] Digital_IQ_Text_Format = { "Pattern", "Format", "Coding", "I", "Q" };
        /// <summary>
        /// The five demo file lists below hold 2, 5, 3, 3 and 3 files, 16 in total like these
        /// names. They are grouped by folder rather than in this order, and "802.11b/g/n" is stored
        /// as 802.11bgn.txt because a slash cannot appear in a file name.
        /// </summary>
        private string[] Demo_Name = { "Flight Mode", "Cell Search", "LTE", "TD-LTE", "802.11b/g/n", "802.11b", "802.11g", "802.11n",
                                       "802.16e-WiMAX", "802.16e-Preamble", "802.16e-MAP", "802.16e-Full", "BT 1.0", "BT EDR", "BT 2.0", "BT 2.1" };
        /// <summary>
        /// TSG_Model and MainTitleText share an index: 0 gives VSG6G1 and its title, 1 TSG4G1 and 2
        /// VSG2G1. Resources has one block diagram per model name.
        /// </summary>
        private string[] TSG_Model = { "VSG6G1", "TSG4G1", "VSG2G1" };
        private string[] MainTitleText = { "VSG6G1 Vector Signal Generator", "TSG4G1 Signal Generator", "VSG2G1 Vector Signal Generator" };

        #endregion

        #region Limits and constants

        /// <summary>
        /// Unlike the consts that follow, Frequency_Max_Value is a field, so it can change at run
        /// time; it starts at the 6G limit.
        /// </summary>
        private uint Frequency_Min_Value = 100000;
        private uint Frequency_Max_Value = Frequency_6G_Max_Value;
        private const uint Frequency_6G_Max_Value = 600000000;
        private const uint Frequency_4G_Max_Value = 400000000;
        private const uint Frequency_2G_Max_Value = 200000000;
        private const uint Frequency_4G_Min_Value = 100000;
        private uint Step_Max_Value = 100000000;
        private uint Time_Period_Min_Value = 400;
        private uint Time_Period_Max_Value = 20000000;
        private uint Pulse_Width_Min_Value = 10;
        private uint IQ_Step_Time_Min_Value = 30;
        private uint IQ_Step_Time_Max_Value = 65000;
        /// <summary>
        /// These bounds are int rather than uint because their ranges go below zero. Frequency
        /// calibration runs from -50000 to 50000, amplitude calibration from -100 to 100, and
        /// measurement loss from -80 to 160.
        /// </summary>
        private int Frequency_Cal_Max_Value = 50000;
        private int Frequency_Cal_Min_Value = -50000;
        private int Amp_Cal_Max_Value = 100;
        private int Amp_Cal_Min_Value = -100;
        private uint Amp_Max_Value = 41;
        private uint ATT_Max_Value = 63;
        private int Measurement_Loss_Max_Value = 160;
        private int Measurement_Loss_Min_Value = -80;
        private const int HID_Max_Count = 16;
        private const int IQ_AxisX_MaxValue = 4096;
        private const int SCANINGPOINTS = 251;
        private const ushort POLY = 0x1021;
        private int DataGridViewWidthOffset = 4;
        private int DataGridViewHeightOffset = 4;
        private int ConstellationChartMarginOffset = 10;
        /// <summary>
        /// These three have no initializer and read 0 until they are set.
        /// </summary>
        private int Sencond_Function_Panel_Max_Button_Count;
        private int ColumnsGroup;
        private int RowHeight;

        #endregion

        #region Paths

        /// <summary>
        /// This is the root for the folders below. Each of them starts with a backslash, so
        /// appending it to this path gives a folder under the user's documents. Off Windows, the
        /// backslashes must become the system separator before use, as CaptureWindowToFile does
        /// with its file name.
        /// </summary>
        private string Default_Path = Environment.GetFolderPath(Environment.SpecialFolder.MyDocuments);
        private string Hardcopy_Path = "\\Zenverix Tech\\TSG Signal Generator\\Hardcopy";
        private string Calibration_Path = "\\Zenverix Tech\\TSG Signal Generator\\Calibration";
        private string Setting_Path = "\\Zenverix Tech\\TSG Signal Generator\\Setting";
        private string Setting_DemoPath = "\\Zenverix Tech\\TSG Signal Generator\\Setting\\Demo";
        /// <summary>
        /// There are seven entries: six numbered presets, then Last_setting at index 6.
        /// </summary>
        private string[] Setting_PresetPath = { "\\Zenverix Tech\\TSG Signal Generator\\Setting\\Preset1", "\\Zenverix Tech\\TSG Signal Generator\\Setting\\Preset2",
                                                "\\Zenverix Tech\\TSG Signal Generator\\Setting\\Preset3", "\\Zenverix Tech\\TSG Signal Generator\\Setting\\Preset4",
                                                "\\Zenverix Tech\\TSG Signal Generator\\Setting\\Preset5", "\\Zenverix Tech\\TSG Signal Generator\\Setting\\Preset6",
                                                "\\Zenverix Tech\\TSG Signal Generator\\Setting\\Last_setting" };
        private string Hopping_Path = "\\Zenverix Tech\\TSG Signal Generator\\Hopping";
        private string Analog_Mod_Path = "\\Zenverix Tech\\TSG Signal Generator\\Analog Mod";
        private string Digital_Mod_Path = "\\Zenverix Tech\\TSG Signal Generator\\Digital Mod";
        private string Phase_Mod_Path = "\\Zenverix Tech\\TSG Signal Generator\\Phase Mod";
        private string LF_Output_Path = "\\Zenverix Tech\\TSG Signal Generator\\LF Output";
        private string Freq_Shift_Path = "\\Zenverix Tech\\TSG Signal Generator\\Freq Shift";
        private string[] Hopping_Demo_File_Path = { "\\Zenverix Tech\\TSG Signal Generator\\Hopping\\Flight Mode.txt", "\\Zenverix Tech\\TSG Signal Generator\\Hopping\\Cell Search.txt" };
        private string[] Analog_Mod_Demo_File_Path = { "\\Zenverix Tech\\TSG Signal Generator\\Analog Mod\\LTE.txt", "\\Zenverix Tech\\TSG Signal Generator\\Analog Mod\\TD-LTE.txt",
                                                       "\\Zenverix Tech\\TSG Signal Generator\\Analog Mod\\802.11bgn.txt", "\\Zenverix Tech\\TSG Signal Generator\\Analog Mod\\BT 2.0.txt",
                                                       "\\Zenverix Tech\\TSG Signal Generator\\Analog Mod\\BT 2.1.txt" };
        private string[] Digital_Mod_Demo_File_Path = { "\\Zenverix Tech\\TSG Signal Generator\\Digital Mod\\802.11b.txt", "\\Zenverix Tech\\TSG Signal Generator\\Digital Mod\\802.11g.txt",
                                                        "\\Zenverix Tech\\TSG Signal Generator\\Digital Mod\\802.11n.txt" };
        private string[] Phase_Mod_Demo_File_Path = { "\\Zenverix Tech\\TSG Signal Generator\\Phase Mod\\802.16e-WiMAX.txt", "\\Zenverix Tech\\TSG Signal Generator\\Phase Mod\\802.16e-Preamble.txt",
                                                      "\\Zenverix Tech\\TSG Signal Generator\\Phase Mod\\802.16e-MAP.txt" };
        private string[] LF_Output_Demo_File_Path = { "\\Zenverix Tech\\TSG Signal Generator\\LF Output\\802.16e-Full.txt", "\\Zenverix Tech\\TSG Signal Generator\\LF Output\\BT 1.0.txt",
                                                      "\\Zenverix Tech\\TSG Signal Generator\\LF Output\\BT EDR.txt" };
        /// <summary>
        /// These five file-name suffixes are for mode, hopping, pattern, raw data and system
        /// parameters, at indexes 0 to 4.
        /// </summary>
        private string[] ConfigFileSuffixName = { "_Mode.txt", "_Hopping.txt", "_Pattern.txt", "_RawData.txt", "_SystemPara.txt" };
        private string SettingGroupFolderName = "Group";
        /// <summary>
        /// These paths start empty, but TSACalFilePath has no initializer and starts null.
        /// </summary>
        private string DefaultFolderPath = "";
        private string HoppingFile_Path = "";
        private string IQPattern_Path = "";
        private string IQRawData_Path = "";
        private string TSACalFilePath;

        #endregion

        #region Devices

        // Index 0 is the generator, 1 the analyzer, 2 the attenuator.
        private ushort[] Vendor_ID = { Stubs.Devices.Vendor_ID, Stubs.Devices.Vendor_ID, Stubs.Devices.Vendor_ID };
        /// <summary>
        /// Each entry pairs by index with Vendor_ID: entry 0 is the generator, 1 the analyzer and 2
        /// the attenuator.
        /// </summary>
        private ushort[] Product_ID = { Stubs.Devices.TSG_Product_ID, Stubs.Devices.TSA_Product_ID, Stubs.Devices.ATT_Product_ID };
        private List<USBDongle> TSGDongle = new List<USBDongle>();
        private List<USBDongle> TSADongle = new List<USBDongle>();
        private List<USBDongle> ATTDongle = new List<USBDongle>();
        /// <summary>
        /// Both handles start as IntPtr.Zero. hTSADongle has the handle type that the analyzer's
        /// Start_Dongle, Stop_Dongle, HidD_FlushQueue and Receive_Data_From_Dongle take; for a
        /// handle that is not a live analyzer, they return 1, 1, false and 0.
        /// </summary>
        private IntPtr hTSGDongle;
        private IntPtr hTSADongle;
        /// <summary>
        /// -1 is the value a ComboBox's SelectedIndex has when nothing is selected.
        /// </summary>
        private int PreSelectedIndex = -1;
        private const string PasswordString = "Service2012";

        #endregion

        #region Measurement

        private int FreqIndex;
        private int Cal_Count;
        private int Cal_Amount;
        private bool IfCal;
        private bool IfDel;
        private bool SYN_MODE;
        private double DataMax;
        private int TopLineValue;
        private uint TSG_AMP;
        private uint Cur_TSG_AMP;
        private int option;
        /// <summary>
        /// EXT_ATT, STEP, iRBW, POINTS and SWEEP_TIME match the types of Start_Dongle's extAtt,
        /// step, rbw, points and sweepTime. Start_Dongle accepts the others unused and acts only on
        /// points. Receive_Data_From_Dongle then reports a centre index of points / 2; with 251
        /// points that is 125.
        /// </summary>
        private byte EXT_ATT;
        private uint STEP;
        private byte iRBW;
        private ushort POINTS;
        private byte SWEEP_TIME;
        private int delay = 20;
        private string TSA_SN;

        #endregion

        #region Threads and flags

        /// <summary>
        /// volatile makes each read see the latest write from any thread without a lock, so a loop
        /// on one thread notices when another thread changes this flag.
        /// </summary>
        private volatile bool flgFind_HID;
        private Thread thdFind_HID;
        private Thread MeasurementThread;
        private bool flgMouseDown;
        private decimal KnobControlOldValue;
        private bool LastSetting;
        private Color clrSelected = Color.Orange;
        private Color clrUnselected = Color.White;

        #endregion

        /// <summary>
        /// The three parameter objects are built first, from title arrays that field initializers
        /// filled before this body ran, so they already exist when InitializeComponent runs.
        /// </summary>
        public frmMain()
        {
            MeasureSwitch = new Switch(false, Switch_Para_Title[4]);
            ReferenceLineSwitch = new Switch(false, Switch_Para_Title[5]);
            // CalCount is built from 3, an empty string and the title at
            // ValueIndex.Multiple_Times, "Cal Count".
            CalCount = new Value(3, "", Value_Para_Title[(int)ValueIndex.Multiple_Times]);
            InitializeComponent();
        }

        /// <summary>
        /// The layout is computed from the form's size, which the resources set, so the form keeps
        /// that size.
        /// </summary>
        private void MainForm_Initialize()
        {
            this.MaximizeBox = false;
            // StartPosition is read only when the form is first shown; setting it later has no
            // effect.
            this.StartPosition = FormStartPosition.CenterScreen;
        }

        /// <summary>
        /// Common look of the wave charts, after SA_Chart_Initialize: 2D, walls, left and bottom
        /// axes with grid, ticks and labels, and the four titles. Series are added by the callers.
        /// </summary>
        private void TeeChart_Wave_Initialize(AxTeeChart.AxTChart tChart)
        {
            // This makes the chart a child of the form itself. A control has one parent, so adding
            // it to a panel afterwards moves it there.
            this.Controls.Add(tChart);

            // The chart uses a 2D view with an opaque back wall that has no gradient.
            tChart.Aspect.View3D = false;
            tChart.Walls.Visible = true;
            tChart.Walls.Back.Transparent = false;
            tChart.Walls.Back.Gradient.Visible = false;
            tChart.Axis.Visible = true;
            tChart.Axis.DrawAxesBeforeSeries = true;
            // ClipPoints keeps series drawing inside the plotting area.
            tChart.ClipPoints = true;

            // The left and bottom axes get identical settings. Automatic lets each axis take its
            // range from the series data, so callers need not set a minimum or maximum.
            foreach (var Axis in new[] { tChart.Axis.Left, tChart.Axis.Bottom })
            {
                Axis.GridPen.Visible = true;
                Axis.GridPen.Style = EChartPenStyle.cpsSolid;
                Axis.MinorGrid.Visible = false;
                Axis.Ticks.Visible = true;
                Axis.MinorTicks.Visible = true;
                // Four minor ticks between major ticks split each grid interval into five parts.
                Axis.MinorTickCount = 4;
                Axis.AxisPen.Visible = true;
                Axis.Visible = true;
                Axis.Automatic = true;
                Axis.Labels.Visible = true;
                Axis.Labels.Style = EAxisLabelStyle.talValue;
            }

            // All four titles are emptied but left visible and centred, so a caller only has to
            // add text.
            foreach (var Title in new[] { tChart.Header, tChart.SubHeader, tChart.Footer, tChart.SubFooter })
            {
                Title.Text.Clear();
                Title.AdjustFrame = true;
                Title.CustomPosition = false;
                Title.Alignment = ETitleAlignment.taCenter;
                Title.Visible = true;
            }

            tChart.Zoom.Enable = false;
            tChart.Legend.Visible = false;
        }

        /// <summary>
        /// Series 0 of the constellation chart: points only, with marks switched per use, and the
        /// I and Q axis titles.
        /// </summary>
        private void Constellation_Chart_Series_Initialize(AxTeeChart.AxTChart tChart)
        {
            // Removing every series first makes the one added next index 0, so Series(0) below
            // refers to it. Calling this again replaces the series rather than adding another.
            tChart.RemoveAllSeries();
            tChart.AddSeries(ESeriesClass.scLine);
            // The line is hidden and pointers are shown, so each I/Q sample appears as a separate
            // point rather than a joined trace.
            tChart.Series(0).asLine.LinePen.Visible = false;
            tChart.Series(0).asLine.Pointer.Visible = true;
            // This colour value is the same as AnalogLineColor[0].
            tChart.Series(0).Color = 0xFF0000;
            tChart.Series(0).Active = true;
            tChart.Series(0).Name = "Constellation";
            tChart.Series(0).Marks.Visible = false;

            tChart.Axis.Bottom.Title.Visible = true;
            tChart.Axis.Bottom.Title.Caption = "I";
            tChart.Axis.Left.Title.Visible = true;
            tChart.Axis.Left.Title.Caption = "Q";
            // An angle of 90 turns the Q caption to run along the vertical axis.
            tChart.Axis.Left.Title.Angle = 90;
        }
    }
}
