/*
 * Holds one collected item for a user as plain properties: the string uid, the int sid and stype,
 * and the name sname. It has no id of its own, so keeping a uid and sid pair unique is left to
 * whoever stores these objects.
 */
using System;

namespace DorvoTra.Mdl
{
    /// <summary>
    /// ç»æå `æ°æ®åº¨è¡¨(pa_collect)`  ç®ä½ç»æ
    /// </summary>
    [Serializable]
    public class CollectInfo
    {
        private string _uid;
        ///<summary>
        /// ç¨æ·ID
        ///</summary>
        public string uid
        {
            set { _uid = value; }
            get { return _uid; }
        }

        private int _sid;
        ///<summary>
        /// èµæºid
        ///</summary>
        public int sid
        {
            set { _sid = value; }
            get { return _sid; }
        }

        private int _stype;
        ///<summary>
        /// ç±»åå?
        ///</summary>
        public int stype
        {
            set { _stype = value; }
            get { return _stype; }
        }

        private string _sname;
        ///<summary>
        /// åç§°
        ///</summary>
        public string sname
        {
            set { _sname = value; }
            get { return _sname; }
        }
    }
}
