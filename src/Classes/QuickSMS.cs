/*
 * Value types pairing a phone number with a message, or with Sno and Name.
 */
namespace Mantra.Classes
{
    public struct SMSMessage
    {
        private string Number;

        private string Message;
    }

    public struct SendTo
    {
        public int Sno;
        public string Number;
        public string Name;
    }
}
