/*
 * Holds one contact group's code, name, creation date and status as plain get/set properties with
 * no checks of its own.
 */
using System;

namespace Mantra.Classes
{
    /// <summary>
    /// Record of one contact group.
    /// </summary>
    public class Group
    {
        /// <summary>
        /// Both ints start at 0 and the name at null until a caller sets them.
        /// </summary>
        private int _groupCode, _status;
        private string _groupName;
        private DateTime _createDate;

        public int GroupCode
        {
            get { return _groupCode; }
            set { _groupCode = value; }
        }

        public string GroupName
        {
            get { return _groupName; }
            set { _groupName = value; }
        }

        public DateTime CreateDate
        {
            get { return _createDate; }
            set { _createDate = value; }
        }

        public int Status
        {
            get { return _status; }
            set { _status = value; }
        }

    }
}
