/*
 * Holds one received message as a plain record: sender, text, short code, receive time and two
 * integer flags. Each value sits in a private field behind a get/set property with no checks, so
 * whatever the caller assigns is stored unchanged.
 */
using System;

namespace Mantra.Classes
{
    public class Inbox
    {
        /// <summary>
        /// All three integers start at 0 until set, and nothing here limits their range or meaning.
        /// </summary>
        private int _sno, _status, _isreply;
        private string _from, _message, _shortCode;
        /// <summary>
        /// Reads as DateTime.MinValue until a value is assigned.
        /// </summary>
        private DateTime _receivedDate;

        public int Sno
        {
            get { return _sno; }
            set { _sno = value; }
        }

        public string From
        {
            get { return _from; }
            set { _from = value; }
        }

        public string Message
        {
            get { return _message; }
            set { _message = value; }
        }

        public string ShortCode
        {
            get { return _shortCode; }
            set { _shortCode = value; }
        }

        public DateTime ReceivedDate
        {
            get { return _receivedDate; }
            set { _receivedDate = value; }
        }

        public int IsReply
        {
            get { return _isreply; }
            set { _isreply = value; }
        }

        public int Status
        {
            get { return _status; }
            set { _status = value; }
        }

    }
}
