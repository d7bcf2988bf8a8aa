using Plugin.InputKit.Shared.Validations;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Threading.Tasks;
using Xamarin.Essentials;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using System.Collections.ObjectModel;
using ImoCorretor.Classes;
using Xamarin.Forms.OpenWhatsApp;
using ImoCorretor.Views.Imoveis;
using FFImageLoading;

namespace ImoCorretor.Views.Atendimentos
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class ListaAtendimentos : ContentPage
    {
        ObservableCollection<TabelaMsgUsuarios2> tabelamsgusuario;
        public string QueryInicial;
        public ObservableCollection<TabelaMsgUsuarios2> TabelaMsgUsuario { get => tabelamsgusuario; 
            set {
                tabelamsgusuario = value;
                OnPropertyChanged(nameof(TabelaMsgUsuario));
            }
        }
        public ListaAtendimentos(ObservableCollection<TabelaMsgUsuarios2> varatendimentosfiltrados,string TituloFiltro)
        {
            InitializeComponent();
            LimpaFiltro();

            tabelamsgusuario = varatendimentosfiltrados;

            lstConsultaSimples.ItemsSource = tabelamsgusuario;

            LblStatus.Text = TituloFiltro ?? "";

            LblTotalAtendimentos.Text = "Total de " + tabelamsgusuario.Count().ToString() + " cliente(s)";

        }



        void SelecaoAtendimentoNaConsultaSimples(object sender, SelectionChangedEventArgs e)
        {

            var selectedItem =  (e.CurrentSelection).FirstOrDefault() as TabelaMsgUsuarios;
            ObservableCollection<TabelaMsgUsuarios> tbms = new ObservableCollection<TabelaMsgUsuarios>();
            tbms.Add(selectedItem);
        }

        private async void FuncaoPreparaEnvioSMS(string numerotelefone)
        {
            await EnviaSms("Teste de envio SMS app DEMO.", numerotelefone ?? "");
        }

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

        static Task<string> InputBox(INavigation navigation, string VarTelefone)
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
                var strTelefone = txtInputTelefone.Text.Replace("-", "");

                strTelefone = strTelefone.Replace("(", "");
                strTelefone = strTelefone.Replace(")", "");
                strTelefone = strTelefone.Replace(".", "");

                if (strTelefone.Trim().ToString().Length > 0)
                {
                    if (strTelefone.Trim().ToString().Length <= 9)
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

            var page = new ContentPage { Content = stackTela };
            // Invocando a tela INPUTBOX
            navigation.PushModalAsync(page);

            txtInputTelefone.Focus();

            return tcs.Task;
        }

        private async void ClickTelefone1(object sender, EventArgs e)
        {

            var MenuItem = ((Button)sender);
            var param = MenuItem.CommandParameter;

            if (param != null)
            {

                var tabelamsgusuarios = (param as TabelaMsgUsuarios2);

                var vartelefone = tabelamsgusuarios.Telefone1.ToString();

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

                        FuncaoPreparaEnvioSMS(vartelefone.ToString());

                        break;

                    case "LIGAR":

                        PhoneDialer.Open(vartelefone ?? "");

                        break;
                }
            }
        }

        private async void ClickTelefone2(object sender, EventArgs e)
        {

            var MenuItem = ((Button)sender);
            var param = MenuItem.CommandParameter;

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

                        FuncaoPreparaEnvioSMS(vartelefone.ToString());

                        break;

                    case "LIGAR":

                        PhoneDialer.Open(vartelefone ?? "");

                        break;
                }
            }
        }

        private async void ClickTelefone3(object sender, EventArgs e)
        {

            var MenuItem = ((Button)sender);
            var param = MenuItem.CommandParameter;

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

                        FuncaoPreparaEnvioSMS(vartelefone.ToString());
                        break;

                    case "LIGAR":

                        PhoneDialer.Open(vartelefone ?? "");

                        break;
                }
            }
        }

        private async void ClickEmail(object sender, EventArgs e)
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
            catch (FeatureNotSupportedException)
            {
                // Sem suporte
            }
            catch (Exception)
            {
                // Algum outro erro ocorreu.
            }
        }


        public bool LimpaFiltro()
        {
            TxtFiltroNomeCliente.Text = "";
            TxtFiltroTelefone.Text = "";

            return true;
        }
        void ClickLimparFiltro(object sender, EventArgs e)
        {
            LimpaFiltro();
        }

        private void ClickCodigoImovel(object sender, EventArgs e)
        {
            var param = ((Button)sender).CommandParameter;

            if (param != null)
            {
                var codigoimovel = (param as TabelaMsgUsuarios2).codigo_imovel.ToString();
                ImovelDetalhes Imv022 = new ImovelDetalhes( codigoimovel);
                Navigation.PushAsync(Imv022);
            }
        }
        #region Eventos Menu com Popup Win4

        void OnClickFiltro(object sender, EventArgs e)
        {
            popupMenu1.IsVisible = false;
            popupFiltroView.IsVisible = true;
        }

        void OnClickOkFiltro(object sender, EventArgs args)
        {

            FiltrandoDados();
        }

        void OnClickCloseFiltro(object sender, EventArgs args)
        {
            popupFiltroView.IsVisible = false;
            popupMenu1.IsVisible = true;
        }

        void FiltrandoDados()
        {

            if (tabelamsgusuario != null)
            {
                var dadosfiltrados = tabelamsgusuario.OrderByDescending(c => c.IdMsgUsuario);


                var strNomeCliente = TxtFiltroNomeCliente.Text.Trim().ToString();
                var strTelefone = TxtFiltroTelefone.Text.Trim().ToString();


                if (strNomeCliente != "")
                {
                    dadosfiltrados = dadosfiltrados.Where(c => c.NomeCliente.Contains(TxtFiltroNomeCliente.Text.Trim().ToString(), StringComparison.OrdinalIgnoreCase)).OrderByDescending(c => c.IdMsgUsuario);
                }

                if (strTelefone != "")
                {
                    dadosfiltrados = dadosfiltrados.Where(c => c.Telefone1.Contains(TxtFiltroTelefone.Text.Trim().ToString(), StringComparison.OrdinalIgnoreCase) 
                    || c.Telefone2.Contains(TxtFiltroTelefone.Text.Trim().ToString(), StringComparison.OrdinalIgnoreCase)
                    || c.Telefone3.Contains(TxtFiltroTelefone.Text.Trim().ToString(), StringComparison.OrdinalIgnoreCase)
                    ).OrderByDescending(c => c.IdMsgUsuario);
                }


                if (dadosfiltrados.Count() > 0)
                {
                    var newdadosfiltrados = new ObservableCollection<TabelaMsgUsuarios2>(dadosfiltrados);

                    lstConsultaSimples.ItemsSource = newdadosfiltrados;
                    var VarStatus = newdadosfiltrados[0].DescricaoFase.ToString();
                    LblTotalAtendimentos.Text = "Total de " + newdadosfiltrados.Count().ToString() + " cliente(s)";
                }
                else
                {
                    lstConsultaSimples.ItemsSource = Enumerable.Empty<TabelaMsgUsuarios2>();
                    LblTotalAtendimentos.Text = "Nenhum item foi encontrado!";
                }

            }


            popupMenu1.IsVisible = true;
            popupFiltroView.IsVisible = false;
        }



        #endregion
    }
}
