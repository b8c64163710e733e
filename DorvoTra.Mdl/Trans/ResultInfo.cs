/*
 * Reports an outcome as a Result flag with an errCode and errInfo. The three are set
 * independently: a new instance reads false, 0 and null, and nothing stops Result being true
 * alongside a non-zero errCode.
 */
using System;

namespace DorvoTra.Mdl.Trans
{
    /// <summary>
    /// DATAæ°æ®è¡¨çæä½ç»æ?
    /// </summary>
    [Serializable]
    public class ResultInfo
    {
        private bool _result;
        /// <summary>
        /// ç»æ
        /// </summary>
        public bool Result
        {
            get { return _result; }
            set { _result = value; }
        }

        private int _errcode;
        /// <summary>
        /// éè¯¯ç¼å·
        /// </summary>
        public int errCode
        {
            get { return _errcode; }
            set { _errcode = value; }
        }

        private string _errinfo;
        /// <summary>
        /// éè¯¯ä¿¡æ¯
        /// </summary>
        public string errInfo
        {
            get { return _errinfo; }
            set { _errinfo = value; }
        }
    }
}
