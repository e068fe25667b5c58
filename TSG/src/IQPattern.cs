using System.Collections.Generic;

namespace TSG
{
    /// <summary>
    /// 數位 IQ 樣式: the header of a pattern file and its I/Q samples.
    /// </summary>
    class IQPattern
    {
        string DATA_STREAM;
        uint BITS;
        uint MODULATION;
        uint CODING;
        uint REPETITION;
        int PATTERN_LENGTH;
        List<uint> PATTERN_IQ = new List<uint>();

        /// <summary>
        /// Bit stream of the symbols
        /// </summary>
        public string DataStream
        {
            get { return DATA_STREAM; }
            set { DATA_STREAM = value; }
        }
        /// <summary>
        /// Bits per symbol
        /// </summary>
        public uint P
        {
            get { return BITS; }
            set { BITS = value; }
        }
        /// <summary>
        /// Modulation
        /// </summary>
        public uint S
        {
            get { return MODULATION; }
            set { MODULATION = value; }
        }
        /// <summary>
        /// Coding
        /// </summary>
        public uint C
        {
            get { return CODING; }
            set { CODING = value; }
        }
        /// <summary>
        /// Repetition
        /// </summary>
        public uint R
        {
            get { return REPETITION; }
            set { REPETITION = value; }
        }
        /// <summary>
        /// Samples per symbol
        /// </summary>
        public int PatternLength
        {
            get { return PATTERN_LENGTH; }
            set { PATTERN_LENGTH = value; }
        }
        /// <summary>
        /// I and Q samples, I first
        /// </summary>
        public List<uint> PatternIQ
        {
            get { return PATTERN_IQ; }
            set { PATTERN_IQ = value; }
        }

        public IQPattern()
        {
        }
    }
}
