/*
 * Holds one full set of signal-generator parameters as mutable properties, with no logic beyond
 * storing and returning fields. Mode-like settings are bare bytes that start at 0, numeric
 * settings are Value objects carrying a number, unit and title, and on/off settings are Switch
 * objects. Every Value and Switch field starts as its own fresh instance, so reading a property
 * before anything is assigned yields an object with Num 0 or Status false rather than null.
 * Getters hand back the stored instance itself, so changing its Num or Status through a getter
 * changes what this object holds.
 */
namespace TSG
{
    class DonglePara
    {
        /// <summary>
        /// Mode fields are plain bytes with no range check; any value from 0 to 255 is stored as
        /// given, and one that is never set reads as 0.
        /// </summary>
        byte WORKING_MODE;
        /// <summary>
        /// Instances made by the parameterless Value constructor leave Unit and Title null, so code
        /// that shows these fields must cope with null strings until they are filled in.
        /// </summary>
        Value START_FREQ = new Value();
        Value STOP_FREQ = new Value();
        Value STEP_FREQ = new Value();
        Value SCAN_POINTS = new Value();
        byte HOPPING_MODE;
        Value PULSE_PERIOD = new Value();
        Value PULSE_WIDTH = new Value();
        /// <summary>
        /// Switch instances made here have Status false and Title null until set.
        /// </summary>
        Switch MULTIPLE_PULSE_SWITCH = new Switch();
        Value PULSE_NUMBER = new Value();
        Value PULSE_DELAY = new Value();
        Value AMPLITUDE = new Value();
        Switch FIX_ATT_30dB_SWITCH = new Switch();
        byte IQ_MODE;
        byte ANALOG_MOD;
        byte DIGITAL_MOD;
        byte PHASE_MOD;
        byte LF_OUTPUT;
        Value IQ_STEP_COUNT = new Value();
        byte CLOCK_MODE;
        Switch SYSTEM_SWITCH = new Switch();
        Switch SYN_MODE = new Switch();

        /// <summary>
        /// The calibration values are stored the same way as the output settings, as uint numbers
        /// that cannot go negative.
        /// </summary>
        Value FREQ_CAL = new Value();
        Value AMP_CAL = new Value();

        /// <summary>
        /// The IQ shift values are also uint, so these fields cannot hold a negative shift
        /// directly.
        /// </summary>
        Value IQ_AMP_SHIFT = new Value();
        Value IQ_PHASE_SHIFT = new Value();

        /// <summary>
        /// WM
        /// </summary>
        public byte Working_Mode
        {
            get { return WORKING_MODE; }
            set { WORKING_MODE = value; }
        }
        /// <summary>
        /// Start Freq
        /// </summary>
        public Value Start_Freq
        {
            get { return START_FREQ; }
            // The setter replaces the reference without a null check, so assigning null here makes
            // later reads of Start_Freq.Num throw.
            set { START_FREQ = value; }
        }

        /// <summary>
        /// Stop Freq
        /// </summary>
        public Value Stop_Freq
        {
            get { return STOP_FREQ; }
            set { STOP_FREQ = value; }
        }
        /// <summary>
        /// Step Freq
        /// </summary>
        public Value Step_Freq
        {
            get { return STEP_FREQ; }
            set { STEP_FREQ = value; }
        }
        /// <summary>
        /// Scan Points
        /// </summary>
        public Value Scan_Points
        {
            get { return SCAN_POINTS; }
            set { SCAN_POINTS = value; }
        }
        /// <summary>
        /// HM
        /// </summary>
        public byte Hopping_Mode
        {
            get { return HOPPING_MODE; }
            set { HOPPING_MODE = value; }
        }
        /// <summary>
        /// Pulse Period
        /// </summary>
        public Value Pulse_Period
        {
            get { return PULSE_PERIOD; }
            set { PULSE_PERIOD = value; }
        }
        /// <summary>
        /// Pulse Width
        /// </summary>
        public Value Pulse_Width
        {
            get { return PULSE_WIDTH; }
            set { PULSE_WIDTH = value; }
        }
        /// <summary>
        /// Multiple Pulse Switch
        /// </summary>
        public Switch Multiple_Pulse_Switch
        {
            get { return MULTIPLE_PULSE_SWITCH; }
            set { MULTIPLE_PULSE_SWITCH = value; }
        }
        /// <summary>
        /// Pulse Number
        /// </summary>
        public Value Pulse_Number
        {
            get { return PULSE_NUMBER; }
            set { PULSE_NUMBER = value; }
        }
        /// <summary>
        /// Pulse Delay
        /// </summary>
        public Value Pulse_Delay
        {
            get { return PULSE_DELAY; }
            set { PULSE_DELAY = value; }
        }
        /// <summary>
        /// Amplitude
        /// </summary>
        public Value Amplitude
        {
            get { return AMPLITUDE; }
            set { AMPLITUDE = value; }
        }
        /// <summary>
        /// Fix Att 30dB
        /// </summary>
        public Switch Fix_Att_30dB_Switch
        {
            get { return FIX_ATT_30dB_SWITCH; }
            set { FIX_ATT_30dB_SWITCH = value; }
        }
        /// <summary>
        /// IQM
        /// </summary>
        public byte IQ_Mode
        {
            get { return IQ_MODE; }
            set { IQ_MODE = value; }
        }
        /// <summary>
        /// AM
        /// </summary>
        public byte Analog_Mode
        {
            get { return ANALOG_MOD; }
            set { ANALOG_MOD = value; }
        }
        /// <summary>
        /// DM
        /// </summary>
        public byte Digital_Mode
        {
            get { return DIGITAL_MOD; }
            set { DIGITAL_MOD = value; }
        }
        /// <summary>
        /// PM
        /// </summary>
        public byte Phase_Mode
        {
            get { return PHASE_MOD; }
            set { PHASE_MOD = value; }
        }
        /// <summary>
        /// LFO
        /// </summary>
        public byte LF_Output
        {
            get { return LF_OUTPUT; }
            set { LF_OUTPUT = value; }
        }
        /// <summary>
        /// IQ Step Count
        /// </summary>
        public Value IQ_Step_Count
        {
            get { return IQ_STEP_COUNT; }
            set { IQ_STEP_COUNT = value; }
        }
        /// <summary>
        /// SM
        /// </summary>
        public byte Clock_Mode
        {
            get { return CLOCK_MODE; }
            set { CLOCK_MODE = value; }
        }
        /// <summary>
        /// Output ON/OFF
        /// </summary>
        public Switch System_Switch
        {
            get { return SYSTEM_SWITCH; }
            set { SYSTEM_SWITCH = value; }
        }

        /// <summary>
        /// Syn_Mode is a Switch like System_Switch, so it carries only an on/off Status and a
        /// Title.
        /// </summary>
        public Switch Syn_Mode
        {
            get { return SYN_MODE; }
            set { SYN_MODE = value; }
        }

        /// <summary>
        /// Freq_Cal
        /// </summary>
        public Value Freq_Cal
        {
            get { return FREQ_CAL; }
            set { FREQ_CAL = value; }
        }

        /// <summary>
        /// AMP_Cal
        /// </summary>
        public Value AMP_Cal
        {
            get { return AMP_CAL; }
            set { AMP_CAL = value; }
        }

        /// <summary>
        /// Like every property in this class, these two store and return the instance as is, with
        /// no copy and no check of Num against any range.
        /// </summary>
        public Value IQ_Amplitude_Shift
        {
            get { return IQ_AMP_SHIFT; }
            set { IQ_AMP_SHIFT = value; }
        }
        public Value IQ_Phase_Shift
        {
            get { return IQ_PHASE_SHIFT; }
            set { IQ_PHASE_SHIFT = value; }
        }
    }
}
