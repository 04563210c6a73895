/*
 * Holds one contact record as plain fields behind get/set properties, with no validation and no
 * behavior of its own. Callers fill and read it field by field. An unset Sno or Status reads 0,
 * unset strings read null, and an unset CreationDate reads DateTime.MinValue.
 */
using System;
using System.Windows.Forms;
namespace Mantra.Classes
{
    public class Contact
    {
        private int _sno;
        private int _status;
        private string _title;
        private string _name;
        private string _displayName;
        private string _description;
        private string _mobileNo;
        private DateTime _createDate;

        public int Sno
        {
            get { return _sno; }
            set { _sno = value; }
        }
        public string Title
        {
            get { return _title; }
            set { _title = value; }
        }
        public string Name
        {
            get { return _name; }
            set { _name = value; }
        }
        public string DisplayName
        {
            get { return _displayName; }
            set { _displayName = value; }
        }
        public string Description
        {
            get { return _description; }
            set { _description = value; }
        }
        public string MobileNo
        {
            get { return _mobileNo; }
            set { _mobileNo = value; }
        }
        public DateTime CreationDate
        {
            get { return _createDate; }
            set { _createDate = value; }
        }
        /// <summary>
        /// Status is a bare integer, and nothing in this class limits which values it may take.
        /// </summary>
        public int Status
        {
            get { return _status; }
            set { _status = value; }
        }
    }
}
