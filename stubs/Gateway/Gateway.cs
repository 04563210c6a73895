// Stand-in for the SMS gateway that Mantra's Server class calls on port 8080. One account, whose
// user, password and credits come from the command line:
//   mono Gateway.exe <user> <password> <credits> [received-messages-file] [log-file]
// It serves /WebSMS/SMSAPI.jsp, ScheduleAPI.jsp, balance.jsp, changepassword.jsp, sentreport.jsp
// and ReceivedReport.jsp. Each number sent to costs one credit and is logged with its time (and its
// schedule). The received-messages file holds one message a line: id<TAB>from<TAB>text<TAB>time.
using System;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.Globalization;
using System.IO;
using System.Net;
using System.Text;
using System.Web;

namespace Gateway
{
    public class SmsGateway
    {
        private readonly HttpListener listener = new HttpListener();
        private readonly List<KeyValuePair<DateTime, string>> sent = new List<KeyValuePair<DateTime, string>>();
        private readonly string user, receivedFile, logFile;
        private string password;
        private int credits;

        public SmsGateway(string user, string password, int credits, string receivedFile, string logFile)
        {
            this.user = user;
            this.password = password;
            this.credits = credits;
            this.receivedFile = receivedFile;
            this.logFile = logFile;
            listener.Prefixes.Add("http://*:8080/");
        }

        public static void Main(string[] args)
        {
            if (args.Length < 3)
            {
                Console.WriteLine("usage: Gateway.exe <user> <password> <credits> [received-messages-file] [log-file]");
                return;
            }
            SmsGateway gateway = new SmsGateway(args[0], args[1], int.Parse(args[2]),
                args.Length > 3 ? args[3] : null, args.Length > 4 ? args[4] : "gateway.log");
            gateway.Start();
            Console.WriteLine("Gateway listening on port 8080. Press Enter to stop.");
            Console.ReadLine();
            gateway.Stop();
        }

        public void Start()
        {
            listener.Start();
            listener.BeginGetContext(OnRequest, null);
        }

        public void Stop()
        {
            listener.Close();
        }

        private void OnRequest(IAsyncResult result)
        {
            HttpListenerContext context;
            try
            {
                context = listener.EndGetContext(result);
                listener.BeginGetContext(OnRequest, null);
            }
            catch (Exception)
            {
                return;
            }
            string reply;
            lock (sent)
                reply = Answer(Path.GetFileName(context.Request.Url.AbsolutePath), HttpUtility.ParseQueryString(context.Request.Url.Query));
            byte[] body = Encoding.UTF8.GetBytes(reply);
            context.Response.ContentType = "text/plain; charset=utf-8";
            context.Response.ContentLength64 = body.Length;
            context.Response.OutputStream.Write(body, 0, body.Length);
            context.Response.Close();
        }

        public string Answer(string page, NameValueCollection query)
        {
            if (query["username"] != user || query["password"] != password)
                return "Error: invalid user name or password";
            switch (page)
            {
                case "SMSAPI.jsp":
                    return Send(query, null);
                case "ScheduleAPI.jsp":
                    DateTime schedule;
                    if (!DateTime.TryParseExact(query["ScheduleDate"] + " " + query["ScheduleTime"], "dd-MM-yyyy HH:mm",
                        CultureInfo.InvariantCulture, DateTimeStyles.None, out schedule))
                        return "Error: invalid schedule date or time";
                    return Send(query, " scheduled " + schedule.ToString("dd-MM-yyyy HH:mm"));
                case "balance.jsp":
                    return "Balance: " + credits;
                case "changepassword.jsp":
                    if (string.IsNullOrEmpty(query["newpassword"]))
                        return "Error: the new password is blank";
                    password = query["newpassword"];
                    return "Password changed";
                case "sentreport.jsp":
                    return SentReport(query["fromdate"], query["todate"]);
                case "ReceivedReport.jsp":
                    return ReceivedReport(query["messageID"]);
                default:
                    return "Error: unknown call " + page;
            }
        }

        private string Send(NameValueCollection query, string schedule)
        {
            string[] numbers = (query["mobileno"] ?? "").Split(new char[] { ',' }, StringSplitOptions.RemoveEmptyEntries);
            if (numbers.Length == 0)
                return "Error: no mobile number";
            if (string.IsNullOrEmpty(query["message"]))
                return "Error: blank message";
            if (numbers.Length > credits)
                return "Error: not enough credits (" + credits + " left for " + numbers.Length + " numbers)";
            credits -= numbers.Length;
            DateTime now = DateTime.Now;
            StringBuilder log = new StringBuilder();
            foreach (string number in numbers)
            {
                string line = now.ToString("dd-MM-yyyy HH:mm:ss") + "\t" + number + "\t" + query["sendername"] + "\t" + query["message"] + schedule;
                sent.Add(new KeyValuePair<DateTime, string>(now, line));
                log.AppendLine(line);
            }
            File.AppendAllText(logFile, log.ToString());
            return (schedule == null ? "Sent to " : "Scheduled for ") + numbers.Length + " numbers" + schedule;
        }

        private string SentReport(string from, string to)
        {
            DateTime start, end;
            if (!DateTime.TryParseExact(from, "dd-MM-yyyy", CultureInfo.InvariantCulture, DateTimeStyles.None, out start)
                || !DateTime.TryParseExact(to, "dd-MM-yyyy", CultureInfo.InvariantCulture, DateTimeStyles.None, out end))
                return "Error: dates must be dd-MM-yyyy";
            StringBuilder report = new StringBuilder();
            foreach (KeyValuePair<DateTime, string> message in sent)
            {
                if (message.Key >= start && message.Key < end.AddDays(1))
                    report.AppendLine(message.Value);
            }
            return report.ToString();
        }

        private string ReceivedReport(string messageID)
        {
            long after;
            if (!long.TryParse(messageID, out after))
                return "Error: invalid message ID";
            StringBuilder report = new StringBuilder();
            if (receivedFile != null && File.Exists(receivedFile))
            {
                foreach (string line in File.ReadAllLines(receivedFile))
                {
                    long id;
                    if (long.TryParse(line.Split('\t')[0], out id) && id > after)
                        report.AppendLine(line);
                }
            }
            return report.ToString();
        }
    }
}
