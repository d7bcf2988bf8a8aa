// Stand-in for the WhatsApp opener (Xamarin.Forms.OpenWhatsApp, not served): opens the wa.me link
// of the number, with the message, through Launcher.
using System;
using System.Linq;
using Xamarin.Essentials;

namespace Xamarin.Forms.OpenWhatsApp
{
    public static class Chat
    {
        public static void Open(string number, string message)
        {
            string digits = new string((number ?? "").Where(char.IsDigit).ToArray());
            Launcher.OpenAsync(new Uri("https://wa.me/" + digits + "?text=" + Uri.EscapeDataString(message ?? "")));
        }
    }
}
