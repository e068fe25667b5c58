namespace TSG
{
    /// <summary>
    /// Holds the parameters of the attenuator dongle: its 90 dB variable attenuator switch and
    /// value.
    /// </summary>
    class ATTDonglePara
    {
        Switch VAR_ATT_90dB_SWITCH = new Switch();
        Value VAR_ATT_90dB_VALUE = new Value();

        /// <summary>
        /// Ex Var Att 90dB
        /// </summary>
        public Switch Var_Att_90dB_Switch
        {
            get { return VAR_ATT_90dB_SWITCH; }
            set { VAR_ATT_90dB_SWITCH = value; }
        }
        /// <summary>
        /// Ex Var Att 90dB value
        /// </summary>
        public Value Var_Att_90dB_Value
        {
            get { return VAR_ATT_90dB_VALUE; }
            set { VAR_ATT_90dB_VALUE = value; }
        }
    }
}
