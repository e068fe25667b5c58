/*
 * Pairs an on/off state with a display title; the parameterless constructor leaves Status false
 * and Title null, while the two-argument one sets both.
 */
using System.Diagnostics;

namespace TSG
{
    /// <summary>
    /// 開關參數
    /// </summary>
    class Switch
    {
        bool STATUS;
        string TITLE;


        /// <summary>
        /// 開關狀態
        /// </summary>
        public bool Status
        {
            get { return STATUS; }
            set { STATUS = value; }
        }
        /// <summary>
        /// 項目名稱
        /// </summary>
        public string Title
        {
            get { return TITLE; }
            set { TITLE = value; }
        }


        /// <summary>
        /// Stores both arguments as given, a null title included.
        /// </summary>
        public Switch(bool blStatus, string strTitle)
        {
            STATUS = blStatus;
            TITLE = strTitle;
        }

        public Switch()
        {
        }
    }
}
