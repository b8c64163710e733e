/*
 * Holds one record row: an int id, a string uId, an int rType, a time, a string sId, the int
 * amount and balance, and a remark. The nested EnumrType names the rType code 0, but rType itself
 * stays an int, so values outside the enum are stored as well.
 */
using System;

namespace DorvoTra.Mdl
{
    /// <summary>
    /// ç»æå `æ°æ®åº¨è¡¨(pa_record)`  ç®ä½ç»æ
    /// </summary>
    [Serializable]
    public class RecordInfo
    {
        /// <summary>
        /// Kinds of record written into rType
        /// </summary>
        public enum EnumrType
        {
            /// <summary>
            /// The enum's only member; storing it in rType needs a cast,
            /// (int)RecordInfo.EnumrType.减扣, which yields 0.
            /// </summary>
            减扣 = 0
        }

        private int _id;
        ///<summary>
        /// åºå·
        ///</summary>
        public int id
        {
            set { _id = value; }
            get { return _id; }
        }

        private string _uid;
        ///<summary>
        /// è´¦æ·åºå·
        ///</summary>
        public string uId
        {
            set { _uid = value; }
            get { return _uid; }
        }

        private int _rtype;
        ///<summary>
        /// äº¤æç±»åï¼0:æ¶å¥ã1:æ¶åºï¼2:æ¶è´¹ï¼3-å¡å¼
        ///</summary>
        public int rType
        {
            set { _rtype = value; }
            get { return _rtype; }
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

        /// <summary>
        /// sId is a string while id is an int, so a number placed here must be converted first,
        /// e.g. 42 becomes "42".
        /// </summary>
        private string _sid;
        ///<summary>
        /// è¢«æä½çåºå·
        ///</summary>
        public string sId
        {
            set { _sid = value; }
            get { return _sid; }
        }

        private int _amount;
        ///<summary>
        /// éé¢ï¼ï¿?
        ///</summary>
        public int amount
        {
            set { _amount = value; }
            get { return _amount; }
        }

        /// <summary>
        /// balance is stored next to amount but not computed from it; whoever fills the record sets
        /// both.
        /// </summary>
        private int _balance;
        ///<summary>
        /// ä½é¢
        ///</summary>
        public int balance
        {
            set { _balance = value; }
            get { return _balance; }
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
