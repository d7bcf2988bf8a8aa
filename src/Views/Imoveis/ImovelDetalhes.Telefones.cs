/*
 * Handles the owner's phone numbers on the property detail page: tapping a number opens an action
 * sheet, and the chosen option goes to a shared handler. EnviaSms reports its errors as alerts.
 */
using System;
using System.Threading.Tasks;
using Xamarin.Forms;
using ImoCorretor.Classes;
using Xamarin.Essentials;

namespace ImoCorretor.Views.Imoveis
{
    public partial class ImovelDetalhes : ContentPage
    {
        public async Task EnviaSms(string texto, string recipiente)
        {
            try
            {
                var message = new SmsMessage(texto, recipiente);
                // ComposeAsync only opens the device's message app with the text filled in, and
                // the user still sends it. Unsupported devices get their own alert from the first
                // catch.
                await Sms.ComposeAsync(message);
            }
            catch (FeatureNotSupportedException fnsEx)
            {
                // Sms is not supported on this device.
                await DisplayAlert("Falhou !!!", "O envio de Sms não é suportado neste dispositivo." + fnsEx.Message, "OK");
            }
            catch (Exception ex)
            {
                // Other error has occurred.
                await DisplayAlert("Falhou !!!", ex.Message, "OK");
            }
        }

        private async void ClickTelefone1(object sender, EventArgs e)
        {
            // A missing number becomes an empty string, so the prompt shows no number and the
            // handler gets "" instead of null.
            var vartelefone = imovel.ProprietarioTelefoneResidencial ?? "";
            // The result is the text of the tapped button, for example "SMS" or "CANCELA", and it
            // is passed on without a check.
            string action = await DisplayActionSheet("O que deseja fazer com número: "+ vartelefone, "CANCELA", null, "WHATSAPP", "SMS", "LIGAR");
            FuncaoTelefoneAposClick(vartelefone, action);
        }

        private async void ClickTelefone3(object sender, EventArgs e)
        {
            // Same flow as the residential number, using the commercial one.
            var vartelefone = imovel.ProprietarioTelefoneComercial ?? "";
            string action = await DisplayActionSheet("O que deseja fazer com número: " + vartelefone, "CANCELA", null, "WHATSAPP", "SMS", "LIGAR");
            FuncaoTelefoneAposClick(vartelefone, action);
        }
    }
}
