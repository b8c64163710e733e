/*
 * Carries the outcome of one file download: a success flag, an int file type, the name and path,
 * the file's bytes and a tag string. Result starts false, so a new instance reads as a failure
 * until it is set.
 */
namespace DorvoTra.Mdl.Trans
{
    /// <summary>
    /// æä»¶ä¸è½½ä¿¡æ¯
    /// </summary>
    public class FileDownInfo
    {
        private bool _result;
        /// <summary>
        /// æä½ç»æ
        /// </summary>
        public bool Result
        {
            get { return _result; }
            set { _result = value; }
        }

        private int _fileType;
        /// <summary>
        /// æä»¶ç±»å
        /// </summary>
        public int FileType
        {
            get { return _fileType; }
            set { _fileType = value; }
        }

        private string  _fileName;
        /// <summary>
        /// æä»¶åç§°
        /// </summary>
        public string FileName
        {
            get { return _fileName; }
            set { _fileName = value; }
        }

        private string _filePath;
        /// <summary>
        /// æä»¶å°å?
        /// </summary>
        public string FilePath
        {
            get { return _filePath; }
            set { _filePath = value; }
        }

        /// <summary>
        /// The getter returns the stored array itself, not a copy, so changing its bytes through
        /// one reference changes them for every holder; FileByte is null until assigned.
        /// </summary>
        private byte[] _fileByte;
        /// <summary>
        /// æä»¶æ°ç»
        /// </summary>
        public byte[] FileByte
        {
            get { return _fileByte; }
            set { _fileByte = value; }
        }
        
        /// <summary>
        /// FileTag is a plain stored string; nothing here builds it, so its format is whatever the
        /// setter received.
        /// </summary>
        private string _fileTag;
        /// <summary>
        /// æä»¶æ è¯ï¼æä»¶åç§°_DateTime.Now.Ticks
        /// </summary>
        public string FileTag
        {
            get { return _fileTag; }
            set { _fileTag = value; }
        }
    }      




    
}
