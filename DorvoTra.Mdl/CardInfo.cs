/*
 * Holds one card record as plain get/set properties over private fields, with no checks, so each
 * value reads back exactly as it was assigned. Unset members keep their type defaults: 0 for id,
 * cPrice and state, null for the strings, and DateTime.MinValue for opTime.
 */
using System;

namespace DorvoTra.Mdl
{
    /// <summary>
    /// ç»æå `æ°æ®åº¨è¡¨(pa_card)`  ç®ä½ç»æ
    /// </summary>
    [Serializable]
    public class CardInfo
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

        private string _cardcode;
        ///<summary>
        /// å¡å·
        ///</summary>
        public string cardCode
        {
            set { _cardcode = value; }
            get { return _cardcode; }
        }

        /// <summary>
        /// cPrice is an int, so only whole amounts fit; a value such as 9.5 cannot be held here.
        /// </summary>
        private int _cprice;
        ///<summary>
        /// å¡å¼(RMB)åæ ¹æ®äº§åKEYè·åä»·æ ¼
        ///</summary>
        public int cPrice
        {
            set { _cprice = value; }
            get { return _cprice; }
        }

        /// <summary>
        /// opTime stays at DateTime.MinValue until assigned, which is how an unset time can be told
        /// apart from a real one.
        /// </summary>
        private DateTime _optime;
        ///<summary>
        /// æä½æ¶é´
        ///</summary>
        public DateTime opTime
        {
            set { _optime = value; }
            get { return _optime; }
        }

        private string _opuid;
        ///<summary>
        /// æä½äººID
        ///</summary>
        public string opUid
        {
            set { _opuid = value; }
            get { return _opuid; }
        }

        /// <summary>
        /// state is an open int; nothing here limits it to particular codes.
        /// </summary>
        private int _state;
        ///<summary>
        /// ç¶æ(0+ï¼1ï¼2-)
        ///</summary>
        public int state
        {
            set { _state = value; }
            get { return _state; }
        }

        private string _remark;
        ///<summary>
        /// å¤æ³¨
        ///</summary>
        public string remark
        {
            set { _remark = value; }
            get { return _remark; }
        }

    }
}
