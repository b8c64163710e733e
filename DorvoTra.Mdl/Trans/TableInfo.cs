/*
 * Pairs an outcome flag, an error number and an error text with a DataTable of rows, as four plain
 * properties. Data stays null until set, so a reader should check Result or test Data for null
 * before touching its rows.
 */
using System;
using System.Data;

namespace DorvoTra.Mdl.Trans
{
    /// <summary>
    /// DATAæ°æ®è¡¨çæä½ç»æ?
    /// </summary>
    [Serializable]
    public class TableInfo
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

        /// <summary>
        /// The getter returns the stored DataTable, so rows added through it are seen by every
        /// holder of this object.
        /// </summary>
        private DataTable _data;
        /// <summary>
        /// æ°æ®æ°æ®è¡¨
        /// </summary>
        public DataTable Data
        {
            get { return _data;}
            set {_data=value;}
        }

    }
}
