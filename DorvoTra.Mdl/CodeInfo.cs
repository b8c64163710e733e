/*
 * Holds one code record with the same shape as CardInfo plus the cType int, all as plain get/set
 * properties with no validation. Unassigned ints read 0, strings read null and opTime reads
 * DateTime.MinValue, so a fresh instance cannot be told apart from a row whose numbers really are
 * zero.
 */
using System;

namespace DorvoTra.Mdl
{
    /// <summary>
    /// ç»æå `æ°æ®åº¨è¡¨(pa_code)`  ç®ä½ç»æ
    /// </summary>
    [Serializable]
    public class CodeInfo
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

        private string _regcode;
        ///<summary>
        /// æ³¨åç 
        ///</summary>
        public string regCode
        {
            set { _regcode = value; }
            get { return _regcode; }
        }

        /// <summary>
        /// cType is a bare int rather than an enum, so any value is stored; what each code means is
        /// decided by whatever reads it.
        /// </summary>
        private int _ctype;
        ///<summary>
        /// ç±»åï¼0:VIPæ³¨åç 10å¤©ï¼1-VIPæ³¨åç30ï¿?
        ///</summary>
        public int cType
        {
            set { _ctype = value; }
            get { return _ctype; }
        }

        /// <summary>
        /// cPrice holds whole units only; a price of 9.5 cannot be represented.
        /// </summary>
        private int _cprice;
        ///<summary>
        /// æ³¨åç å¼(RMB)åæ ¹æ®äº§åKEYè·åä»·æ ¼
        ///</summary>
        public int cPrice
        {
            set { _cprice = value; }
            get { return _cprice; }
        }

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
