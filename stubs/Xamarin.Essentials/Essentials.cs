// Stand-in for the device APIs of Xamarin.Essentials (the served package only throws off a
// device). Each request the app makes of the phone (SMS, e-mail, dial, open a link) is handed to
// whoever listens on DeviceRequests.Received: the host prints it, a test records it.
using System;
using System.Collections.Generic;
using System.Threading.Tasks;

namespace Xamarin.Essentials
{
    public static class DeviceRequests
    {
        public static event Action<string> Received;

        internal static Task Send(string request)
        {
            Received?.Invoke(request);
            return Task.CompletedTask;
        }
    }

    public enum NetworkAccess { Unknown, None, Local, ConstrainedInternet, Internet }

    public static class Connectivity
    {
        public static NetworkAccess NetworkAccess => NetworkAccess.Internet;
    }

    public class FeatureNotSupportedException : NotSupportedException
    {
    }

    public class SmsMessage
    {
        public SmsMessage(string body, string recipient)
        {
            Body = body;
            Recipients = new List<string> { recipient };
        }
        public string Body { get; set; }
        public List<string> Recipients { get; set; } = new List<string>();
    }

    public static class Sms
    {
        public static Task ComposeAsync(SmsMessage message) =>
            DeviceRequests.Send("SMS para " + string.Join(", ", message.Recipients) + ": " + message.Body);
    }

    public class EmailMessage
    {
        public string Subject { get; set; }
        public string Body { get; set; }
        public List<string> To { get; set; } = new List<string>();
    }

    public static class Email
    {
        public static Task ComposeAsync(EmailMessage message) =>
            DeviceRequests.Send("E-MAIL para " + string.Join(", ", message.To ?? new List<string>()) + " | assunto: " + message.Subject + " | " + message.Body);
    }

    public static class PhoneDialer
    {
        public static void Open(string number) => DeviceRequests.Send("LIGAR para " + number);
    }

    public static class Launcher
    {
        public static Task OpenAsync(Uri uri) => DeviceRequests.Send("ABRIR " + uri.AbsoluteUri);
    }
}
