/*
 * Holds one setting as three strings, sKey, sVal and sDes, with no checks. sVal is text whatever
 * it represents, so a numeric setting must be parsed by the reader, e.g. "30" to 30, and that
 * parse fails if the text is not a number.
 */
using System;

namespace DorvoTra.Mdl
{
    /// <summary>
    /// ç»æå `æ°æ®åº¨è¡¨(pa_set)`  ç®ä½ç»æ
    /// </summary>
    [Serializable]
    public class SetInfo
    {
        private string _skey;
        ///<summary>
        /// å¢ï¼KEY
        ///</summary>
        public string sKey
        {
            set { _skey = value; }
            get { return _skey; }
        }

        private string _sval;
        ///<summary>
        /// å¼
        ///</summary>
        public string sVal
        {
            set { _sval = value; }
            get { return _sval; }
        }

        private string _sdes;
        ///<summary>
        /// æè¿°
        ///</summary>
        public string sDes
        {
            set { _sdes = value; }
            get { return _sdes; }
        }

    }
}
