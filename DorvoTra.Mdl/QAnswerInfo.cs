/*
 * Holds one answer row as plain stored properties: an int id, an int qid, the text in ades, the
 * string auid, the time in atime and an int state. No property checks or transforms its value.
 */
using System;

namespace DorvoTra.Mdl
{
    /// <summary>
    /// ç»æå `æ°æ®åº¨è¡¨(pa_qanswer)`  ç®ä½ç»æ
    /// </summary>
    [Serializable]
    public class QAnswerInfo
    {
        private int _id;
        ///<summary>
        /// åºå·
        ///</summary>
        public int id
        {
            set { _id = value; }
            get { return _id; }
        }

        /// <summary>
        /// qid is stored as given; nothing in this class checks it against any other record.
        /// </summary>
        private int _qid;
        ///<summary>
        /// æä¸»åºå·
        ///</summary>
        public int qid
        {
            set { _qid = value; }
            get { return _qid; }
        }

        private string _ades;
        ///<summary>
        /// åå¤å®¹
        ///</summary>
        public string ades
        {
            set { _ades = value; }
            get { return _ades; }
        }

        private string _auid;
        ///<summary>
        /// åå¤äººID
        ///</summary>
        public string auid
        {
            set { _auid = value; }
            get { return _auid; }
        }

        /// <summary>
        /// atime reads DateTime.MinValue until it is set.
        /// </summary>
        private DateTime _atime;
        ///<summary>
        /// åå¤æ¶é´
        ///</summary>
        public DateTime atime
        {
            set { _atime = value; }
            get { return _atime; }
        }

        /// <summary>
        /// state is a free int, so any code is accepted here.
        /// </summary>
        private int _state;
        ///<summary>
        /// åå¤ç¶æ(0+ï¼1ï¼2-)
        ///</summary>
        public int state
        {
            set { _state = value; }
            get { return _state; }
        }

    }
}
