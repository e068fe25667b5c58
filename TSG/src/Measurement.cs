/*
 * Groups the inputs of one measurement: a byte mode plus loss, start frequency, stop frequency and
 * amplitude as Value objects. Each Value starts as a fresh instance, so none reads as null unless
 * a caller assigns null, and Mode starts at 0.
 */
namespace TSG
{
    class Measurement
    {
        byte MODE=0;
        Value LOSS=new Value();
        Value START_FREQ = new Value();
        Value STOP_FREQ = new Value();
        Value AMPLITUDE = new Value();

        /// <summary>
        /// The body is empty because every field is already set by its initializer before it runs.
        /// </summary>
        public Measurement()
        {
            
        }
     
        /// <summary>
        /// Measurement Mode
        /// </summary>
        public byte Mode
        {
            get { return MODE; }
            set { MODE = value; }
        }
   

        /// <summary>
        /// Loss
        /// </summary>
        public Value Loss
        {
            get { return LOSS; }
            set { LOSS = value; }
        }

        /// <summary>
        /// Start Freq
        /// </summary>
        public Value Start_Freq
        {
            get { return START_FREQ; }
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
        /// Amplitude
        /// </summary>
        public Value Amplitude
        {
            get { return AMPLITUDE; }
            set { AMPLITUDE = value; }
        }
    }
}
