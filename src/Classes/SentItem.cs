/*
 * Holds one outgoing message record: recipient, text, sender ID, language, job ID, status text,
 * sent and scheduled times, and integer type, status and scheduling values. Each value is a
 * private field behind a get/set property with no validation, so the class stores exactly what the
 * caller assigns and derives nothing from it.
 */
using System;

namespace Mantra.Classes
{
    public class SentItem
    {
        /// <summary>
        /// These integers default to 0, and no range is enforced on any of them.
        /// </summary>
        private int _sno, _type, _status, _isScheduled;
        private string _to,_language, _message, _jobID, _statusMessage, _senderID;
        /// <summary>
        /// Both dates read DateTime.MinValue until assigned, so an item that was never scheduled
        /// reports MinValue as its ScheduledDate.
        /// </summary>
        private DateTime _sentDate, _scheduledDate;

        public int Sno
        {
            get { return _sno; }
            set { _sno = value; }
        }

        public string To
        {
            get { return _to; }
            set { _to = value; }
        }

        public string Message
        {
            get { return _message; }
            set { _message = value; }
        }

        public string SenderID
        {
            get { return _senderID; }
            set { _senderID = value; }
        }

        public int Type
        {
            get { return _type; }
            set { _type = value; }
        }

        /// <summary>
        /// Kept as an int rather than a bool, and nothing here ties it to ScheduledDate, so callers
        /// must keep the two consistent.
        /// </summary>
        public int IsScheduled
        {
            get { return _isScheduled; }
            set { _isScheduled = value; }
        }

        public string Language
        {
            get { return _language; }
            set { _language = value; }
        }

        public DateTime ScheduledDate
        {
            get { return _scheduledDate; }
            set { _scheduledDate = value; }
        }

        public DateTime SentDate
        {
            get { return _sentDate; }
            set { _sentDate = value; }
        }

        public string StatusMessage
        {
            get { return _statusMessage; }
            set { _statusMessage = value; }
        }

        public int Status
        {
            get { return _status; }
            set { _status = value; }
        }

        public string JobID
        {
            get { return _jobID; }
            set { _jobID = value; }
        }

    }
}
