using System;

namespace DorvoTra.Mdl
{
    /// <summary>
    /// ç»æå `æ°æ®åº¨è¡¨(pa_admin)`  ç®ä½ç»æ
    /// </summary>
    [Serializable]
    public class AdminInfo
    {
        /// <summary>
        /// uid is a string key here, while most other tables use an int id.
        /// </summary>
        private string _uid;
        ///<summary>
        /// ç®¡çåç¨æ·å
        ///</summary>
        public string uid
        {
            set { _uid = value; }
            get { return _uid; }
        }

        /// <summary>
        /// Stored and returned exactly as set; this class does no hashing or comparing.
        /// </summary>
        private string _pwd;
        ///<summary>
        /// ç®¡çç¨æ·å¯ç 
        ///</summary>
        public string pwd
        {
            set { _pwd = value; }
            get { return _pwd; }
        }
    }
}
