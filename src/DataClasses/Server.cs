/*
 * Builds query-string URLs for a fixed SMS gateway, sends them as HTTP GET requests and returns
 * the response body as a string. Every method follows the same path: URL-encode the inputs, append
 * them with MAIN.profileID and a password, create the request with the proxy from
 * ProxyInfo.GetProxy(), then read the body in chunks through a UTF-8 decoder. Any exception is
 * caught and its message is returned instead of the body, so callers receive server text and error
 * text through the same string. FormatNumber is local only and strips a phone number down to its
 * digits.
 */
using System;
using System.Text;
using System.IO;
using System.Net;
using System.Web;
using System.Text.RegularExpressions;

namespace Mantra.DataClasses
{
	/// <summary>
	/// Holds no state of its own; it reads the shared MAIN.profileID and MAIN.password on each
	/// call, so these must be set before any request method is used.
	/// </summary>
	internal class Server
	{
		//*******************************************
		public static string SendSMSOne(string number,string message,string senderID,DateTime dtDate)
		{
			// Each value is URL-encoded so that characters such as '&', '=' or spaces in the text
			// cannot split or corrupt the query string.
			message = HttpUtility.UrlEncode(message);
			senderID = HttpUtility.UrlEncode(senderID);
			number = HttpUtility.UrlEncode(number);
			string password = HttpUtility.UrlEncode(MAIN.password);
			string strUrl;

			// A year of 9999 marks an immediate send through SMSAPI.jsp. Any other date sends the
			// message through ScheduleAPI.jsp with that date and time.
			if(dtDate.Year == 9999)
			{
				strUrl="http://api.gateway.example:8080/WebSMS/SMSAPI.jsp?username=" + MAIN.profileID
					+ "&password=" + password
					+ "&sendername=" + senderID
					+ "&mobileno=" + number 
					+ "&message=" + message;
			}
			else
			{
				// The schedule is sent as day-month-year plus 24-hour hours and minutes. Seconds
				// and any time zone information in dtDate are dropped.
				strUrl="http://api.gateway.example:8080/WebSMS/ScheduleAPI.jsp?username=" + MAIN.profileID
					+ "&password=" + password
					+ "&sendername=" + senderID
					+ "&mobileno=" + number 
					+ "&message=" + message
					+ "&ScheduleDate=" + dtDate.ToString("dd-MM-yyyy")
					+ "&ScheduleTime=" + dtDate.ToString("HH:mm");
			}

			try 
			{
				HttpWebRequest webRequest = (HttpWebRequest)HttpWebRequest.Create(strUrl);//webrequest is the request we are sending to the www
				// The proxy is set before GetResponse, which is where the request is actually
				// sent.
				webRequest.Proxy =ProxyInfo.GetProxy();
				HttpWebResponse webResponse = (HttpWebResponse)webRequest.GetResponse();
				Stream	stream = webResponse.GetResponseStream();
				// The buffer size n is derived from ContentLength. For example, 500 or -1
				// (unknown) keeps 8192, 20000 gives 20000, and 100000 is capped at 65536.
				int len = (int)webResponse.ContentLength;
				int n=8192;
				if(len > n)
				{
					n = len>0x10000?0x10000:len;
				}
				byte[] buf = new byte[n];
				// GetMaxCharCount(n) makes the char array large enough for whatever one full
				// buffer of bytes decodes to, so GetChars cannot overflow it.
				char[] chars = new char[Encoding.UTF8.GetMaxCharCount(n)];
				// A Decoder object keeps state between calls, so a multi-byte UTF-8 character
				// split across two reads is completed on the next read rather than garbled.
				Decoder decoder = Encoding.UTF8.GetDecoder();
				StringBuilder sb = new StringBuilder(n);
				// Read can return fewer bytes than requested. The loop keeps reading until Read
				// returns 0 at the end of the stream, and it appends only the chars decoded from
				// this read.
				while((len = stream.Read(buf,0,buf.Length)) != 0)
				{
					sb.Append(chars,0,decoder.GetChars(buf,0,len,chars,0));
				}
				webResponse.Close();
				return sb.ToString();
			}
			catch(Exception e)
			{
				// Returning the message rather than rethrowing means a network failure looks like
				// an ordinary string result to the caller.
				return e.Message;
			}
		}
		/// <summary>
		/// This matches SendSMSOne, except that the whole numbers string is encoded as a single
		/// mobileno value. Any separator characters between the numbers reach the server
		/// percent-encoded.
		/// </summary>
		public static string SendSMSGroup(string numbers,string message,string senderID,DateTime dtDate)
		{
			message = HttpUtility.UrlEncode(message);
			senderID = HttpUtility.UrlEncode(senderID);
			numbers = HttpUtility.UrlEncode(numbers);
			string password = HttpUtility.UrlEncode(MAIN.password);
			string strUrl;

			// The same 9999 convention chooses between an immediate send and a scheduled send.
			if(dtDate.Year == 9999)
			{
				strUrl="http://api.gateway.example:8080/WebSMS/SMSAPI.jsp?username=" + MAIN.profileID
					+ "&password=" + password
					+ "&sendername=" + senderID
					+ "&mobileno=" + numbers 
					+ "&message=" + message;
			}
			else
			{
				strUrl="http://api.gateway.example:8080/WebSMS/ScheduleAPI.jsp?username=" + MAIN.profileID
					+ "&password=" + password
					+ "&sendername=" + senderID
					+ "&mobileno=" + numbers 
					+ "&message=" + message
					+ "&ScheduleDate=" + dtDate.ToString("dd-MM-yyyy")
					+ "&ScheduleTime=" + dtDate.ToString("HH:mm");
			}

			try 
			{
				HttpWebRequest webRequest = (HttpWebRequest)HttpWebRequest.Create(strUrl);//webrequest is the request we are sending to the www
				webRequest.Proxy =ProxyInfo.GetProxy();
				HttpWebResponse webResponse = (HttpWebResponse)webRequest.GetResponse();
				Stream	stream = webResponse.GetResponseStream();
				int len = (int)webResponse.ContentLength;
				int n=8192;
				if(len > n)
				{
					n = len>0x10000?0x10000:len;
				}
				byte[] buf = new byte[n];
				char[] chars = new char[Encoding.UTF8.GetMaxCharCount(n)];
				Decoder decoder = Encoding.UTF8.GetDecoder();
				StringBuilder sb = new StringBuilder(n);
				while((len = stream.Read(buf,0,buf.Length)) != 0)
				{
					sb.Append(chars,0,decoder.GetChars(buf,0,len,chars,0));
				}
				webResponse.Close();
				return sb.ToString();
			}
			catch(Exception e)
			{
				return e.Message;
			}
		}
		//*******************************************
		public static string CheckBalance()
		{
			string strUrl;
			// Only the credentials are sent; the balance comes back in whatever form the server
			// writes in the body.
			strUrl="http://api.gateway.example:8080/WebSMS/balance.jsp?username=" + MAIN.profileID
						+ "&password=" + HttpUtility.UrlEncode(MAIN.password);
			try 
			{
				HttpWebRequest webRequest = (HttpWebRequest)HttpWebRequest.Create(strUrl);//webrequest is the request we are sending to the www
				webRequest.Proxy =ProxyInfo.GetProxy();
				HttpWebResponse webResponse = (HttpWebResponse)webRequest.GetResponse();
				Stream	stream = webResponse.GetResponseStream();
				int len = (int)webResponse.ContentLength;
				int n=8192;
				if(len > n)
				{
					n = len>0x10000?0x10000:len;
				}
				byte[] buf = new byte[n];
				char[] chars = new char[Encoding.UTF8.GetMaxCharCount(n)];
				Decoder decoder = Encoding.UTF8.GetDecoder();
				StringBuilder sb = new StringBuilder(n);
				while((len = stream.Read(buf,0,buf.Length)) != 0)
				{
					sb.Append(chars,0,decoder.GetChars(buf,0,len,chars,0));
				}
				webResponse.Close();
				return sb.ToString();
			}
			catch(Exception e)
			{
				return e.Message;
			}
		}
		//*******************************************
		public static string ChangePassword(string currentPassword,string oldPassword,string newPassword)
		{
			string strUrl;
			// The credential sent here is the oldPassword argument, not MAIN.password, and
			// newPassword goes in newpassword. MAIN.password is not updated by this method.
			strUrl="http://api.gateway.example:8080/WebSMS/changepassword.jsp?username=" + MAIN.profileID
						+ "&password=" + HttpUtility.UrlEncode(oldPassword)
						+ "&newpassword=" + HttpUtility.UrlEncode(newPassword);
			
			try 
			{
				HttpWebRequest webRequest = (HttpWebRequest)HttpWebRequest.Create(strUrl);//webrequest is the request we are sending to the www
				webRequest.Proxy =ProxyInfo.GetProxy();
				HttpWebResponse webResponse = (HttpWebResponse)webRequest.GetResponse();
				Stream	stream = webResponse.GetResponseStream();
				int len = (int)webResponse.ContentLength;
				int n=8192;
				if(len > n)
				{
					n = len>0x10000?0x10000:len;
				}
				byte[] buf = new byte[n];
				char[] chars = new char[Encoding.UTF8.GetMaxCharCount(n)];
				Decoder decoder = Encoding.UTF8.GetDecoder();
				StringBuilder sb = new StringBuilder(n);
				while((len = stream.Read(buf,0,buf.Length)) != 0)
				{
					sb.Append(chars,0,decoder.GetChars(buf,0,len,chars,0));
				}
				webResponse.Close();
				return sb.ToString();
			}
			catch(Exception e)
			{
				return e.Message;
			}
		}
		//*******************************************
		public static string SentReport(string dtStart,string dtEnd)
		{
			string strUrl;
			// The start and end dates go through as strings exactly as the caller formatted them,
			// only URL-encoded, so their format must match what the server expects.
			strUrl="http://api.gateway.example:8080/WebSMS/sentreport.jsp?username=" + MAIN.profileID
				+ "&password=" + HttpUtility.UrlEncode(MAIN.password)
				+ "&fromdate=" + HttpUtility.UrlEncode(dtStart)
				+ "&todate=" + HttpUtility.UrlEncode(dtEnd);
			try 
			{
				HttpWebRequest webRequest = (HttpWebRequest)HttpWebRequest.Create(strUrl);//webrequest is the request we are sending to the www
				webRequest.Proxy =ProxyInfo.GetProxy();
				HttpWebResponse webResponse = (HttpWebResponse)webRequest.GetResponse();
				Stream	stream = webResponse.GetResponseStream();
				int len = (int)webResponse.ContentLength;
				int n=8192;
				if(len > n)
				{
					n = len>0x10000?0x10000:len;
				}
				byte[] buf = new byte[n];
				char[] chars = new char[Encoding.UTF8.GetMaxCharCount(n)];
				Decoder decoder = Encoding.UTF8.GetDecoder();
				StringBuilder sb = new StringBuilder(n);
				while((len = stream.Read(buf,0,buf.Length)) != 0)
				{
					sb.Append(chars,0,decoder.GetChars(buf,0,len,chars,0));
				}
				webResponse.Close();
				return sb.ToString();
			}
			catch(Exception e)
			{
				return e.Message;
			}
		}
		//*******************************************
		public static string ReceivedMessages(string messageID)
		{
			string strUrl;
			// Received messages are requested by messageID with the stored credentials. The reply
			// body is returned unparsed.
			strUrl="http://api.gateway.example:8080/WebSMS/ReceivedReport.jsp?username=" + MAIN.profileID
				+ "&password=" + HttpUtility.UrlEncode(MAIN.password)
				+ "&messageID=" + HttpUtility.UrlEncode(messageID);
			try 
			{
				HttpWebRequest webRequest = (HttpWebRequest)HttpWebRequest.Create(strUrl);//webrequest is the request we are sending to the www
				webRequest.Proxy =ProxyInfo.GetProxy();
				HttpWebResponse webResponse = (HttpWebResponse)webRequest.GetResponse();
				Stream	stream = webResponse.GetResponseStream();
				int len = (int)webResponse.ContentLength;
				int n=8192;
				if(len > n)
				{
					n = len>0x10000?0x10000:len;
				}
				byte[] buf = new byte[n];
				char[] chars = new char[Encoding.UTF8.GetMaxCharCount(n)];
				Decoder decoder = Encoding.UTF8.GetDecoder();
				StringBuilder sb = new StringBuilder(n);
				while((len = stream.Read(buf,0,buf.Length)) != 0)
				{
					sb.Append(chars,0,decoder.GetChars(buf,0,len,chars,0));
				}
				webResponse.Close();
				return sb.ToString();
			}
			catch(Exception e)
			{
				return e.Message;
			}
		}
		//*******************************************
		/// <summary>
		/// Replaces all not numeric characters with "".
		/// Eg:9816,-4549/24820 => 9816454924820
		/// </summary>
		/// <param name="number">the string to process</param>
		/// <returns>the processed string</returns>
		//*******************************************
		public static string FormatNumber(string number)
		{
			try
			{
				// \D matches any non-digit. For example, "+00 91-98765" becomes "009198765".
				number = Regex.Replace(number,@"\D","");//Replaces not digits with ""
				// Only one leading "00" is removed, so "009198765" becomes "9198765", while "0009"
				// becomes "09".
				if(number.StartsWith("00"))
					number = number.Substring(2);//removes the first 2 zeros.
				return number;
			}
			catch(Exception)
			{
				// Regex.Replace throws on a null input, so a null number produces an empty string
				// here.
				return "";
			}

		}
		//*******************************************
	}
}
