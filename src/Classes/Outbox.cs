/*
 * Carries one outbox message as plain get/set properties with no validation. When messages are
 * sent one by one, MAIN.SendOutbox reads To, Message, SenderID and ScheduledDate, fills
 * StatusMessage with the gateway's reply, stores the record as a sent item, and then deletes its
 * outbox row by Sno.
 */
using System;

namespace Mantra.Classes
{
    /// <summary>
    /// Record of one queued message with its sender, scheduling and queue status.
    /// </summary>
    public class Outbox
    {
        private int _sno, _type, _status, _isScheduled;
        private string _to, _language, _message, _statusMessage, _senderID;
        private DateTime _createdDate, _scheduledDate;

        /// <summary>
        /// MAIN.SendOutbox stops taking items when DataOutbox.GetTopItem returns one whose Sno is
        /// 0, so 0 means no pending row.
        /// </summary>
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

        public DateTime CreatedDate
        {
            get { return _createdDate; }
            set { _createdDate = value; }
        }

        /// <summary>
        /// Null until sending, when MAIN.SendOutbox sets it to the string Server.SendSMSOne
        /// returns, before the record is stored as a sent item.
        /// </summary>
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

    }
}
