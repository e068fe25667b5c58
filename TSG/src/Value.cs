/*
 * Pairs an unsigned number with a unit string and a title string; Num is uint, so it spans 0 to
 * 4294967295 and cannot be negative.
 */
namespace TSG
{
    /// <summary>
    /// 數值參數
    /// </summary>
    class Value
    {
        uint NUM;
        string UNIT;
        string TITLE;

        /// <summary>
        /// 數值
        /// </summary>
        public uint Num
        {
            get { return NUM; }
            set { NUM = value; }
        }

        /// <summary>
        /// 單位字串
        /// </summary>
        public string Unit
        {
            get { return UNIT; }
            set { UNIT = value; }
        }
        /// <summary>
        /// 項目名稱
        /// </summary>
        public string Title
        {
            get { return TITLE; }
            set { TITLE = value; }
        }

        public Value(uint _Num, string _Unit ,string _Title)
        {
            NUM = _Num;
            UNIT = _Unit;
            TITLE = _Title;
        }
        /// <summary>
        /// Leaves Title null; use the three-argument constructor when a title is needed.
        /// </summary>
        public Value(uint _Num, string _Unit)
        {
            NUM = _Num;
            UNIT = _Unit;
        }

        /// <summary>
        /// Gives Num 0, with Unit and Title null.
        /// </summary>
        public Value()
        {
        }
    }
}
