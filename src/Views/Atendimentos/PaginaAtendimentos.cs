/*
 * Base page for attendance card lists. Each card button carries its TabelaMsgUsuarios2 row as
 * CommandParameter, and the Click handlers here read a phone, e-mail or property code from that
 * row. A phone tap opens an action sheet to choose a chat, an SMS or a call. The chat path goes
 * through InputBox, a modal page whose task reports back when OK or Cancelar is pressed. SMS and
 * e-mail go through the Xamarin.Essentials composers, wrapped so that failures become alerts
 * instead of exceptions.
 */
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using Xamarin.Essentials;
using Xamarin.Forms;
using Xamarin.Forms.OpenWhatsApp;
using ImoCorretor.Classes;
using ImoCorretor.Views.Imoveis;

namespace ImoCorretor.Views.Atendimentos
{
    /// <summary>
    /// What every page that lists attendance cards shares: the card buttons' handlers (phones by
    /// WhatsApp, SMS or call, e-mail, the property's details) and the helpers they use.
    /// </summary>
    public class PaginaAtendimentos : ContentPage
    {
        /// <summary>
        /// Composes an SMS with a fixed text to the number, and null becomes an empty recipient.
        /// Because this is async void, callers cannot await it, so the tapping handler finishes
        /// before the composer opens.
        /// </summary>
        protected async void FuncaoPreparaEnvioSMS(string numerotelefone)
        {
            await EnviaSms("Teste de envio SMS app DEMO.", numerotelefone ?? "");
        }

        /// <summary>
        /// FeatureNotSupportedException is caught before the general catch, so a device without SMS
        /// gets its own message. Any other failure shows its message in an alert instead of
        /// escaping.
        /// </summary>
        public async Task EnviaSms(string texto, string recipiente)
        {
            try
            {
                await Sms.ComposeAsync(new SmsMessage(texto, recipiente));
            }
            catch (FeatureNotSupportedException ex)
            {
                await DisplayAlert("Falhou !!!", "O envio de Sms não é suportado neste dispositivo." + ex.Message, "OK");
            }
            catch (Exception ex)
            {
                await DisplayAlert("Falhou !!!", ex.Message, "OK");
            }
        }

        /// <summary>
        /// Builds and pushes a modal page with a phone entry and a text editor, and returns a task
        /// that completes only when one of its buttons is pressed. The result is "CANCELAR" on
        /// Cancelar, "OK" when the chat opened, or the exception's message when Chat.Open threw.
        /// Each button pops the modal before setting the result, so the caller resumes back on the
        /// list page.
        /// </summary>
        protected static Task<string> InputBox(INavigation navigation, string VarTelefone)
        {
            // wait in this proc, until user did his input 
            var tcs = new TaskCompletionSource<string>();

            var lblDisplay = new Label
            {
                Text = "WHATSAPP",
                HorizontalOptions = LayoutOptions.Center,
                FontAttributes = FontAttributes.Bold
            };

            Entry txtInputTelefone = new Entry()
            {
                Text = VarTelefone ?? "",
                Placeholder = "Número Telefone (ex. 990009999)",
                Keyboard = Keyboard.Telephone
            };

            var lblTexto = new Label
            {
                Text = "Texto a ser enviado:"
            };

            Editor txtInputTexto = new Editor()
            {
                Keyboard = Keyboard.Create(KeyboardFlags.Suggestions | KeyboardFlags.CapitalizeCharacter),
                HeightRequest = 180,
                BackgroundColor = Color.Black,
                TextColor = Color.White,
                FontSize = 12,
                FontFamily = "Arial",
                Text = "\n"

            };

            Button btnOk = new Button
            {

                HorizontalOptions = LayoutOptions.StartAndExpand,
                Text = "OK",
                WidthRequest = 100,
                BackgroundColor = Color.FromRgb(0.8, 0.8, 0.8)
            };

            btnOk.Clicked += async (s, e) =>
            {
                var result = "OK";
                var strTexto = txtInputTexto.Text;
                // Strips dashes, parentheses and dots but keeps spaces; for example, "99000-9999"
                // becomes "990009999".
                var strTelefone = txtInputTelefone.Text.Replace("-", "");

                strTelefone = strTelefone.Replace("(", "");
                strTelefone = strTelefone.Replace(")", "");
                strTelefone = strTelefone.Replace(".", "");

                // Nine characters or fewer get "+5521" in front, and longer ones only "+55":
                // "990009999" becomes "+5521990009999", and "21990009999" also becomes
                // "+5521990009999". A blank entry gets no prefix and is passed on unchanged.
                if (strTelefone.Trim().Length > 0)
                {
                    if (strTelefone.Trim().Length <= 9)
                    {
                        strTelefone = "+5521" + strTelefone;
                    }
                    else
                    {
                        strTelefone = "+55" + strTelefone;
                    }
                }

                // Invocando o envio de mensagem

                try
                {
                    Chat.Open(strTelefone, strTexto);
                }
                catch (Exception ex)
                {
                    // The exception's message becomes the task's result, which the Click handlers
                    // show as an error; a null message becomes "".
                    result = ex.Message ?? "";
                }

                // Finalizando a tela

                await navigation.PopModalAsync();

                // Informando ao metodo porque chamador o OK.
                tcs.SetResult(result);
            };

            Button btnCancel = new Button
            {
                HorizontalOptions = LayoutOptions.EndAndExpand,
                Text = "Cancelar",
                WidthRequest = 100,
                BackgroundColor = Color.FromRgb(0.8, 0.8, 0.8)

            };
            // Cancel only pops the modal and reports "CANCELAR", which callers treat as no error.
            btnCancel.Clicked += async (s, e) =>
            {
                // Clodeso o modal
                await navigation.PopModalAsync();
                // Informando ao metodo porque chamador o CANCELAR
                tcs.SetResult("CANCELAR");
            };

            // Layout da janela, com detalhes da tela.

            var stackBotoes = new StackLayout
            {
                Orientation = StackOrientation.Horizontal
            };
            stackBotoes.Children.Add(btnOk);
            stackBotoes.Children.Add(btnCancel);

            var stackTela = new StackLayout
            {
                Padding = new Thickness(0, 20, 0, 0),
                VerticalOptions = LayoutOptions.StartAndExpand,
                HorizontalOptions = LayoutOptions.CenterAndExpand,
                Orientation = StackOrientation.Vertical
            };

            stackTela.Children.Add(lblDisplay);
            stackTela.Children.Add(txtInputTelefone);
            stackTela.Children.Add(lblTexto);
            stackTela.Children.Add(txtInputTexto);
            stackTela.Children.Add(stackBotoes);

            // The push is not awaited, so focus and the returned task follow at once; the task
            // stays pending until a button sets its result.
            var page = new ContentPage { Content = stackTela };
            // Invocando a tela INPUTBOX
            navigation.PushModalAsync(page);

            txtInputTelefone.Focus();

            return tcs.Task;
        }

        /// <summary>
        /// Handles a card's first-phone button. The button's CommandParameter must be the card's
        /// TabelaMsgUsuarios2 row, and a null parameter makes the tap do nothing. The text chosen
        /// in the action sheet picks chat, SMS or call.
        /// </summary>
        protected async void ClickTelefone1(object sender, EventArgs e)
        {

            var botao = (Button)sender;
            var param = botao.CommandParameter;

            if (param != null)
            {

                var tabelamsgusuarios = (param as TabelaMsgUsuarios2);

                var vartelefone = tabelamsgusuarios.Telefone1.ToString();

                // DisplayActionSheet answers with the text of the pressed button. CANCELA, or
                // dismissing the sheet, matches none of the WHATSAPP, SMS or LIGAR cases, so
                // nothing happens.
                var action = await DisplayActionSheet("O que deseja fazer com número: " + vartelefone, "CANCELA", null, "WHATSAPP", "SMS", "LIGAR");

                switch (action)
                {
                    case "Cancel": // fecha

                        break;

                    case "WHATSAPP": // Apresenta o input box

                        var strretorno = await InputBox(Navigation, vartelefone);

                        // Only an exception message from InputBox differs from the two fixed
                        // answers, so only then is an error alert shown.
                        if (strretorno != "OK" && strretorno != "CANCELAR")
                        {
                            await DisplayAlert("Erro ao tentar abrir WHATSAPP", strretorno, "OK");
                        }

                        break;

                    case "SMS": // tela de SMS

                        // Not awaited, so the SMS composer opens after this handler has already
                        // returned.
                        FuncaoPreparaEnvioSMS(vartelefone);

                        break;

                    case "LIGAR":

                        // PhoneDialer opens the device's dialer with the number filled in, and a
                        // null number becomes "".
                        PhoneDialer.Open(vartelefone ?? "");

                        break;
                }
            }
        }

        /// <summary>
        /// Same flow as ClickTelefone1, but reading Telefone2 from the card's row.
        /// </summary>
        protected async void ClickTelefone2(object sender, EventArgs e)
        {

            var botao = (Button)sender;
            var param = botao.CommandParameter;

            if (param != null)
            {

                var tabelamsgusuarios = (param as TabelaMsgUsuarios2);

                var vartelefone = tabelamsgusuarios.Telefone2.ToString();

                var action = await DisplayActionSheet("O que deseja fazer com número: " + vartelefone, "CANCELA", null, "WHATSAPP", "SMS", "LIGAR");

                switch (action)
                {
                    case "Cancel": // fecha

                        break;

                    case "WHATSAPP": // Apresenta o input box

                        var strretorno = await InputBox(Navigation, vartelefone);

                        if (strretorno != "OK" && strretorno != "CANCELAR")
                        {
                            await DisplayAlert("Erro ao tentar abrir WHATSAPP", strretorno, "OK");
                        }

                        break;

                    case "SMS": // tela de SMS

                        FuncaoPreparaEnvioSMS(vartelefone);

                        break;

                    case "LIGAR":

                        PhoneDialer.Open(vartelefone ?? "");

                        break;
                }
            }
        }

        /// <summary>
        /// Same flow as ClickTelefone1, but reading Telefone3 from the card's row.
        /// </summary>
        protected async void ClickTelefone3(object sender, EventArgs e)
        {

            var botao = (Button)sender;
            var param = botao.CommandParameter;

            if (param != null)
            {

                var tabelamsgusuarios = (param as TabelaMsgUsuarios2);

                var vartelefone = tabelamsgusuarios.Telefone3.ToString();

                var action = await DisplayActionSheet("O que deseja fazer com número: " + vartelefone, "CANCELA", null, "WHATSAPP", "SMS", "LIGAR");

                switch (action)
                {
                    case "Cancel": // fecha

                        break;

                    case "WHATSAPP": // Apresenta o input box

                        var strretorno = await InputBox(Navigation, vartelefone);

                        if (strretorno != "OK" && strretorno != "CANCELAR")
                        {
                            await DisplayAlert("Erro ao tentar abrir WHATSAPP", strretorno, "OK");
                        }

                        break;

                    case "SMS": // tela de SMS

                        FuncaoPreparaEnvioSMS(vartelefone);
                        break;

                    case "LIGAR":

                        PhoneDialer.Open(vartelefone ?? "");

                        break;
                }
            }
        }

        /// <summary>
        /// Opens the e-mail composer addressed only to the card's email_cliente, with an empty
        /// subject and body. The parameter must be a TabelaMsgUsuarios2 row.
        /// </summary>
        protected async void ClickEmail(object sender, EventArgs e)
        {
            var param = ((Button)sender).CommandParameter;

            if (param != null)
            {
                string email_cliente = (param as TabelaMsgUsuarios2).email_cliente.ToString();
                List<string> emails = new List<string>();
                emails.Add(email_cliente);
                await SendEmail("", "", emails);
            }
        }

        /// <summary>
        /// Composes an e-mail to every address in emails. As in EnviaSms, an unsupported device and
        /// any other failure each end in an alert instead of an exception.
        /// </summary>
        public async Task SendEmail(string titulo, string corpo, List<string> emails)
        {
            try
            {



                var message = new EmailMessage
                {
                    Subject = titulo,
                    Body = corpo,
                    To = emails,

                };
                await Email.ComposeAsync(message);

            }
            catch (FeatureNotSupportedException ex)
            {
                // Sem suporte
                await DisplayAlert("Falhou !!!", "O envio de E-mail não é suportado neste dispositivo." + ex.Message, "OK");
            }
            catch (Exception ex)
            {
                // Algum outro erro ocorreu.
                await DisplayAlert("Falhou !!!", ex.Message, "OK");
            }
        }


        /// <summary>
        /// Opens the details page for the card's property, built from its codigo_imovel, by pushing
        /// it onto this page's navigation stack without awaiting the push.
        /// </summary>
        protected void ClickCodigoImovel(object sender, EventArgs e)
        {
            var param = ((Button)sender).CommandParameter;

            if (param != null)
            {
                var codigoimovel = (param as TabelaMsgUsuarios2).codigo_imovel.ToString();
                ImovelDetalhes imovelDetalhes = new ImovelDetalhes( codigoimovel);
                Navigation.PushAsync(imovelDetalhes);
            }
        }
    }
}
