/*
 * Holds an int id and four strings, rname, rurl, rdetail and rpic, as plain properties that store
 * whatever is assigned.
 */
using System;

namespace DorvoTra.Mdl
{
    /// <summary>
    /// ç»æå `æ°æ®åº¨è¡¨(pa_recharge)`  ç®ä½ç»æ
    /// </summary>
    [Serializable]
    public class RechargeInfo
    {
        private int _id;
        public int id
        {
            set { _id = value; }
            get { return _id; }
        }

        private string _rname;
        ///<summary>
        /// ä¸æå
        ///</summary>
        public string rname
        {
            set { _rname = value; }
            get { return _rname; }
        }

        /// <summary>
        /// rurl is kept as a raw string; nothing here checks that it parses as a URI, so an empty
        /// or malformed value passes through.
        /// </summary>
        private string _rurl;
        ///<summary>
        /// ä¸æé¾æ¥
        ///</summary>
        public string rurl
        {
            set { _rurl = value; }
            get { return _rurl; }
        }

        private string _rdetail;
        ///<summary>
        /// æåä»ç»
        ///</summary>
        public string rdetail
        {
            set { _rdetail = value; }
            get { return _rdetail; }
        }

        /// <summary>
        /// rpic reads null until it is set.
        /// </summary>
        private string _rpic;
        ///<summary>
        /// æåå¾çæä»¶åç§°
        ///</summary>
        public string rpic
        {
            set { _rpic = value; }
            get { return _rpic; }
        }

    }
}
