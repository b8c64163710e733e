/*
 * Holds one data entry as plain properties, with numeric links (tid, parid) kept beside text
 * copies of the linked names (tName, parName), and nothing here keeps each pair in step. Unset
 * values read 0, null and DateTime.MinValue.
 */
using System;

namespace DorvoTra.Mdl
{
    /// <summary>
    /// ç»æå `æ°æ®åº¨è¡¨(pa_data)`  ç®ä½ç»æ
    /// </summary>
    [Serializable]
    public class DataInfo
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

        private int _tid;
        ///<summary>
        /// è½¯ä»¶ç±»åID
        ///</summary>
        public int tid
        {
            set { _tid = value; }
            get { return _tid; }
        }

        /// <summary>
        /// dtype is a bare int; any value is stored, and its codes are interpreted wherever it is
        /// read.
        /// </summary>
        private int _dtype;
        ///<summary>
        /// æ°æ®ç±»å?0:å°å¾ã1ï¼ç®å½ï¼2ï¼ææ¡£
        ///</summary>
        public int dtype
        {
            set { _dtype = value; }
            get { return _dtype; }
        }

        private string _dname;
        ///<summary>
        /// æ°æ®åç§°
        ///</summary>
        public string dname
        {
            set { _dname = value; }
            get { return _dname; }
        }

        /// <summary>
        /// parid defaults to 0, so an entry created without a parent reads the same as one whose
        /// parent id really is 0.
        /// </summary>
        private int _parid;
        ///<summary>
        /// ç¶ç¾åºå·
        ///</summary>
        public int parid
        {
            set { _parid = value; }
            get { return _parid; }
        }

        private string _url;
        ///<summary>
        /// æ°æ®å°å?
        ///</summary>
        public string url
        {
            set { _url = value; }
            get { return _url; }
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
        /// tName is stored on its own; setting tid does not update it, so when one changes the
        /// other must be assigned too.
        /// </summary>
        private string _tname;
        ///<summary>
        /// ç±»å?
        ///</summary>
        public string tName
        {
            get { return _tname; }
            set { _tname = value; }
        }

        private string _parname;
        ///<summary>
        /// ç¶ç¾åç§°
        ///</summary>
        public string parName
        {
            get { return _parname; }
            set { _parname = value; }
        }

    }
}
