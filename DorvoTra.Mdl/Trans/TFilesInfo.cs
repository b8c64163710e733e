/*
 * Reports a file listing as a Result flag, the long fileSize and a List<string> fileList.
 */
using System;
using System.Collections.Generic;

namespace DorvoTra.Mdl.Trans
{
    /// <summary>
    /// æä»¶æçç»æ
    /// </summary>
    [Serializable]
    public class TFilesInfo
    {
        private bool _result;
        /// <summary>
        /// ç»ææä½
        /// </summary>
        public bool Result
        {
            get { return _result; }
            set { _result = value; }
        }

        private long _filesize;
        /// <summary>
        /// æä»¶æ»å¤§å°
        /// </summary>
        public long fileSize
        {
            get { return _filesize; }
            set { _filesize = value; }
        }

        /// <summary>
        /// fileList is null until assigned, and the getter hands out the stored list itself, so
        /// adding to it changes this object's list; fileSize is not recalculated when that happens.
        /// </summary>
        private List<string> _filelist;
        /// <summary>
        /// æä»¶å
        /// </summary>
        public List<string> fileList
        {
            get { return _filelist; }
            set { _filelist = value; }
        }
    }
}
