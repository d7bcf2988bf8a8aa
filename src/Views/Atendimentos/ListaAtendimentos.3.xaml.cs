using ImagemCarregarTambemOffLine;
using ImoCorretor.Helpers;
using ImoCorretor.Models;
using ImoCorretor.Services;
using ImoCorretor.ViewModels;
using ImoCorretor.Views.Imoveis;
using ImoCorretor.Views.Imoveis.ImoveisAgendadosWorkflow;
using ImoCorretor.Views.Imoveis.ImoveisWorkFlow;
using Newtonsoft.Json;
using PanCardView.EventArgs;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net;
using System.Net.Http;
using System.Text;
using System.Threading.Tasks;
using Xamarin.Essentials;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace ImoCorretor.Views.Atendimentos
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class ListaAtendimentos : ContentPage
    {
        public ListaAtendimentos()
        {

            InitializeComponent();

            try
            {

                NavigationPage.SetHasNavigationBar(this, false);
                Title = "Imóveis";

                #region paginacao scrool invinito

                double threshold = 150.0;
                double last = 0.0;

                scrollView = new ScrollView();

                scrollView.Scrolled += (sender, e) =>
                {
                    // Loads the next page only when the view sits within 1 unit of the bottom of
                    // its content and ScrollY has grown past the previous reading, so scrolling
                    // back up never loads a page.
                    if (e.ScrollY > 0 && Math.Abs(e.ScrollY - scrollView.ContentSize.Height + scrollView.Height) < 1 && e.ScrollY > threshold && last < threshold)
                    {
                        SomaPagina();
                        BuscaAtendimentos(pagina);
                    }
                    // Saves this event's offset, so the next event is compared with it to tell a
                    // downward scroll from an upward one.
                    threshold = e.ScrollY;

                };

                #endregion

            }
            catch(Exception e)
            {

            }


            planCardView.SelectedIndexChanged += OnCarouselViewIndexChanged;


        }

        #region Validar Imóvel

        public async void ValidaImovelRemover(string codigoImovel, int? IdMsgusuario, int IdUsuario)
        {
            // Resets paging, so the next load starts again from the first page.
            pagina = 1;
            string Uri = Cte.Uri + "ImoveisDbRemotoes/ConsistirImovelRemover" + "?codigoImovel=" + codigoImovel + "&IdMsgusuario=" + IdMsgusuario + "&IdUsuario=" + IdUsuario;
            ValidaImovelRemoverVisita copy = null;
            try
            {
                using (HttpClient http = new HttpClient())
                {
                    HttpResponseMessage response = await http.GetAsync(Uri);
                    response.EnsureSuccessStatusCode();

                    if (response.StatusCode == HttpStatusCode.OK)
                    {
                        copy = await response.Content.ReadAsAsync<ValidaImovelRemoverVisita>();
                    }
                    else
                    {
                        return;
                    }
                }

                // The server decides first whether the property may be removed. When it refuses,
                // its message is shown and no password is asked for.
                if (!copy.isValid)
                {

                    await _pageDialogService.DisplayAlertAsync("Validação", copy.msg, "Ok", "Cancela");

                    return;
                }
                else
                {

                    // Only after a positive validation does the flow go on to the password prompt
                    // and the removal request.
                    CarregaSenhaRemover(codigoImovel, IdMsgusuario, IdUsuario, copy);
                }

            }
            catch (HttpRequestException e)
            {

            }
        }


        #endregion

        #region Carrega senha remover imovel

        public async void CarregaSenhaRemover(string codigoImovel, int? IdMsgusuario, int IdUsuario, ValidaImovelRemoverVisita copyX)
        {
            pagina = 1;

            try
            {
                string Uri = Cte.Uri + "ImoveisDbRemotoes/ConsistirImovelRemover" ; 

                DisplayPromptResult xxPr = await _pageDialogService.DisplayPromptAsync(Cte.Tag, "Informe a sua senha", acceptText: "Ok", cancelText: "Cancela");
                //senha
                if (xxPr.Ok == false)
                    return;

                Uri = Cte.Uri + "ImoveisDbRemotoes/Remover";

                using (HttpClient http = new HttpClient())
                {


                    // The removal request carries the stored e-mail together with the password
                    // just typed, and the server checks both.
                    ValRemoverImovel updt = new ValRemoverImovel()
                    {
                        IdMsgUsuario = IdMsgusuario,
                        codigo = codigoImovel,
                        Email = await AppsettingsJson.GetValueAsync("Email"),
                        Senha = xxPr.Text
                    };

                    var json = JsonConvert.SerializeObject(updt);
                    var content = new StringContent(json, Encoding.UTF8, "application/json");
                    HttpResponseMessage Httpresponse = await http.PostAsync(Uri, content);

                    if (!Httpresponse.IsSuccessStatusCode)
                    {
                        messagemDialog.ExibeRetorno("Algo de errado na solicitação tente mais tarde");
                        return;
                    }
                    else
                    {
                        messagemDialog.ExibeRetorno("Imóvel removido com sucesso");
                        await _pageDialogService.DisplayAlertAsync(Cte.Tag, "Informações sobre o imóvel atualizadas", "Cancelar");

                        // Leaves this page only after a successful removal. A failed status shows
                        // a message and keeps the page open.
                        await Navigation.PopAsync();

                    }
                }

            }
            catch (HttpRequestException e)
            {

            }
        }
        #endregion

        #region Deletar solicitação não tem mais em uso

        /// <summary>
        /// Returns false on any failure, including thrown exceptions. The user is told only when
        /// the server answers with a non-success status.
        /// </summary>
        public async Task<bool> DeletarSolic(int? IdSolicitacao)
        {
            try
            {
                string apagar = Cte.Uri + "Solicitacao/" + IdSolicitacao;
                using (HttpClient http = new HttpClient())
                {
                    try
                    {

                        HttpResponseMessage response = await http.DeleteAsync(apagar);


                        if (response.IsSuccessStatusCode)
                        {
                            return true;
                        }
                        else
                        {
                            messagemDialog.ExibeRetorno("Erro ao enviar solicitação");
                            return false;
                        }


                    }
                    catch (Exception e)
                    {
                        return false;
                    }
                }

            }
            catch (Exception e)
            {
                return false;
            }

        }
        #endregion



        protected override async void OnAppearing()
        {

            if (_viewModel != null)
            {
                // These handlers are set only when a view model already exists. Until then,
                // WhatsApp taps and card taps routed through the view model do nothing.
                _viewModel.OpenWhatsapp = async (telefone) =>
                {
                    Messages("https://wa.me/" + telefone);
                };

                _viewModel.SelectTap = async (item) =>
                {
                    if (item != null)
                    {
                        // Marks the card as an edit and copies Msg into PerfilEOrigem before it
                        // becomes the shared property to change, so the next screen opens in edit
                        // mode.
                        item.Alteracao = true;
                        item.PerfilEOrigem = item.Msg;
                        _service.ImovelParaAlterar = item;
                        await _roteamentoPagina.IrTelaDetalheImovelOuListaAtendimentos(_service.ImovelParaAlterar);

                    }
                };
            }
        }

        private async void Messages(string messageUrl)
        {
            await Launcher.OpenAsync(new Uri(messageUrl));

        }




        #region Validar modal agenda

        private void EventoToqueCallNow(object sender, SelectionChangedEventArgs e)
        {
            try
            {
                // Keeps the selected SwipeView so ValidaModalAgendaCallVisita can later read its
                // bound card. Selection events with nothing selected throw here and are swallowed.
                swipeCallNow = e.CurrentSelection[0] as SwipeView;
                if (swipeCallNow == null)
                    return;
            }
            catch (Exception ex)
            {

            }


        }

        public async void ValidaModalAgendaCallVisita(int? _IdMsgUsuario, int? idUsuario)
        {
            pagina = 1;
            // Paging restarts here, so the end-of-list flag must be cleared as well, or later
            // scroll loads would stay blocked.
            FimPagina = false;
            string pesquisa = string.Empty;

            if (!string.IsNullOrEmpty(searchBar.Text))
            {
                pesquisa = searchBar.Text.ToLower().Trim();
            }
            descricaoPesquisa = pesquisa;
            int? idEmpresaX = 0;
            if (_idEmpresa != null)
                idEmpresaX = _idEmpresa;

            string Uri = Cte.Uri + "Solicitacao/ValidaSeExisteSolicitacao/" + _IdMsgUsuario;

            using (HttpClient http = new HttpClient())
            {
                try
                {

                    HttpResponseMessage response = await http.GetAsync(Uri);

                    if (response.StatusCode == HttpStatusCode.OK)
                    {

                        var copy = await response.Content.ReadAsAsync<bool>();
                        // The local solicitacaoAgendarVisita flag forces the date-and-time screen
                        // even when the server reports no existing request.
                        if (copy == true || solicitacaoAgendarVisita == true)
                        {
                            // Uses the card saved by the last CallNow selection. With no selection
                            // made yet, nothing happens.
                            if (swipeCallNow != null)
                            {
                                ImoveisMensagens a = (ImoveisMensagens)swipeCallNow.BindingContext;
                                _viewModel.ImoveisSelecionadoss = a;
                                if (_viewModel.ImoveisSelecionadoss != null)
                                {
                                    await _roteamentoPagina.IrParaSelecionarDataEhora();
                                }

                            }

                        }
                        else
                        {
                            string converterPraString = _IdMsgUsuario.ToString();

                            // No request exists yet, so the call tab opens with only the
                            // IdMsgUsuario as text and 0 for the scheduling id.
                            await _roteamentoPagina.IrCallTab(converterPraString, false, null, 0);
                        }


                    }


                }
                catch (HttpRequestException e)
                {

                }
                finally
                {
                    http.Dispose();

                }
            }

        }

        #endregion

        #region Validar modal opção visita

        public void ValidaModalOpcoesVisita(int? IdMsgusuario, int? IdUsuario, ImoveisMensagens imoveisSelecionadoss = null)
        {
            if (imoveisSelecionadoss != null)
            {
                // Only these five status strings lead anywhere, and they must match the stored
                // text exactly. Any other status, or a null item, does nothing.
                switch (imoveisSelecionadoss.Status)
                {
                    case "CORRETOR FAORITOU":
                    case "CORRETOR ACEITOU":
                    case "ATENDENTE FAORITOU":
                        ValidaModalAgendaCallVisita(IdMsgusuario, IdUsuario);
                        break;
                    case "AGUARDANDO ATENDENTE":
                    case "AGUARDANDO CORRETOR":
                        CarregarCorretorSituacaoAguarCorretorAguarAtendente(IdMsgusuario, IdUsuario);
                        break;

                }
            }


        }



        #region rota agendamento visita - Aguardando Corretor / Aguardando atendente
        public async void CarregarCorretorSituacaoAguarCorretorAguarAtendente(int? IdMsgusuario, int? IdUsuario)
            {

            string Uri = Cte.Uri + "Solicitacao/GetBuscaPorImoveisMensagens/" + IdMsgusuario;

            try
            {
                using (HttpClient http = new HttpClient())
                {
                    HttpResponseMessage response = await http.GetAsync(Uri);
                    response.EnsureSuccessStatusCode();

                    if (response.StatusCode == HttpStatusCode.OK)
                    {
                        var copy = await response.Content.ReadAsAsync<List<Solicitacao>>();

                        // Only the first Solicitacao in the response is read. The order of these
                        // checks sets precedence: NecessitaConfirmar wins over Cancelada, Chaveada
                        // and Backup.
                        if (copy[0].NecessitaConfirmar == true)
                        {
                            // Cleared first, so the status from an earlier card cannot remain if
                            // neither branch below assigns one.
                            _viewModel.ImoveisSelecionadoss.status = string.Empty;
                            if (copy[0].Validado == true)
                            {
                                _viewModel.ImoveisSelecionadoss.status = "Confirmado";

                            }
                            else
                            {
                                _viewModel.ImoveisSelecionadoss.status = "Pendente Admin";

                            }

                        }

                        else if (copy[0].Cancelada == true)
                        {
                            _viewModel.ImoveisSelecionadoss.status = "Cancelado";

                        }
                        else if (copy[0].Chaveada == true)
                        {
                            _viewModel.ImoveisSelecionadoss.status = "Confirmado";

                        }
                        else if (copy[0].Backup == true)
                        {
                            _viewModel.ImoveisSelecionadoss.status = "Pendente Admin";

                        }
                        else
                        {
                            _viewModel.ImoveisSelecionadoss.status = "Pendente Admin";
                        }

                        // Passes the card's original Status and the label derived above, plus the
                        // scheduling id taken from the same first Solicitacao.
                        _roteamentoPagina.IrCallTab(this._viewModel.ImoveisSelecionadoss.Status, false, this._viewModel.ImoveisSelecionadoss.status, copy[0].AgendadoVendedorProrietarioId);



                    }
                }
            }
            catch (Exception e)
            {


            }
            }


        #endregion
        #endregion       



        #region carrega lista de atendimentos
        public async void BuscaAtendimentos(int? idUsuario)
        {
            string pesquisa = string.Empty;

            if (!string.IsNullOrEmpty(searchBar.Text))
            {
                pesquisa = searchBar.Text.ToLower().Trim();
            }
            descricaoPesquisa = pesquisa;
            int? idEmpresaX = 0;
            if (_idEmpresa != null)
                idEmpresaX = _idEmpresa;

            string Uri = string.Empty;

            switch (this.StatusAgendamento2)
            {
                case "AguardandoCorretor":
                case "AguardandoAtendente":
                    // Both waiting statuses go to the server as one comma-separated value, so each
                    // of them lists the cards of the other as well.
                    this.StatusAgendamento2 = "AguardandoCorretor,AguardandoAtendente";
                    break;
            }


            if (_service.IsOnline)
            {
            using (HttpClient http = new HttpClient())
            {

                    Uri = Cte.Uri + "ImoveisMensagensPaginacao/StatusAgendamento/StatusAgendamento" + "/" + this.StatusAgendamento2 + "/" + idUsuario + "/" + 0 + "/" + descricaoPesquisa;

                    try
                    {

                        HttpResponseMessage response = await http.GetAsync(Uri);
                response.EnsureSuccessStatusCode();

                if (response.StatusCode == HttpStatusCode.OK)
                {
                    var copy = await response.Content.ReadAsAsync<List<ImoveisMensagens>>();

                    if (copy.Count == 0)
                    {
                        // An empty page marks the end of the list and returns before the carousel
                        // is touched, so the cards already shown stay on screen.
                        FimPagina = true;
                                return;
                    }
                    else
                        FimPagina = false;

                    carregarListaEAjustarCarousel(copy);

                }
                    }
                    catch (HttpRequestException e)
                    {

                    }
                    finally
                    {
                        http.Dispose();

                    }
                }
            }
            else
            {
                if (int.TryParse(this.StatusAgendamento2, out int id))
                {
                    var itens = _context.ImovelMensagens.Where(x => x.IdMsgUsuario == id);

                    itens =  itens.Where(x => x.Status == "Cancelada").OrderBy(x => x.IdMsgUsuario);
                    // Offline pages hold 10 items. Page 3, for example, skips 20 rows and takes
                    // rows 21 to 30.
                    itens =  itens.Skip((pagina - 1) * 10).Take(10);
                    var itensJson = await itens.ToListAsync();


                    carregarListaEAjustarCarousel(itensJson);

                }
                else
                {
                    
                    if (this.StatusAgendamento2 == "Cancelada")
                    {
                        var itens = _context.ImovelMensagens.Where(x => x.Status == "Cancelada");

                        itens = itens.Where(x => x.Status == "Cancelada").OrderBy(x => x.IdMsgUsuario);
                        itens = itens.Skip((pagina - 1) * 10).Take(10);
                        var itensJson = await itens.ToListAsync();


                        carregarListaEAjustarCarousel(itensJson);
                    }
                    else
                    {
                        string[] s = { "AguardandoCorretor", "AguardandoAtendente" };

                        var itens = _context.ImovelMensagens
                            .Where(x => s.Contains(x.Status));

                        itens = itens.Where(x => x.IdMsgUsuario != null).OrderBy(x => x.IdMsgUsuario);
                        itens = itens.Skip((pagina - 1) * 10).Take(10);
                        var itensJson = await itens.ToListAsync();


                        carregarListaEAjustarCarousel(itensJson);

                    }
                }
            }

        }
        #endregion


        #region Abrir Whats
        private async void OnWhatsappClicked(object sender, System.EventArgs e)
        {
            try
            {
                View vc = sender as View;
                if (vc != null)
                {
                    ImoveisMensagens a = (ImoveisMensagens)vc.BindingContext;

                    _viewModel.ImoveisSelecionadoss = a;
                    if (_viewModel.ImoveisSelecionadoss != null)
                    {

                        _viewModel.TelefoneWhats = _viewModel.ImoveisSelecionadoss.IdMsgUsuarioNavigation.Telefone;
                        // validaWhats returns true only when the phone lookup finds no registered
                        // person. Errors and other failed responses return false, so WhatsApp
                        // still opens.
                        if (await validaWhats() == true)
                            return;

                        // The phone is appended to the wa.me link unchanged, so it must already be
                        // in the digits-only international form that link expects.
                        Messages("https://wa.me/" + _viewModel.TelefoneWhats);
                    }
                }
            }
            catch (Exception ex)
            {

            }


        }




        #endregion

        #region scrool botao voltar
        public void Back_iButton_Clicked2(object sender, System.EventArgs e)
        {

            _roteamentoPagina.RetornarTelaAnterior();

        }

        /// <summary>
        /// Current page of the list, starting at 1. Only the scroll handler advances it, and the
        /// validation and removal flows reset it.
        /// </summary>
        int pagina = 1;
        bool FimPagina = false;

        private void SomaPagina()
        {
            pagina = pagina + 1;
        }

        #endregion

        #region Consistir Whats
        /// <summary>
        /// Returns true to mean "stop": the client's phone has no registered person and the user
        /// has been told so.
        /// </summary>
        private async Task<bool> validaWhats()
        {
            string Uri = Cte.Uri + "vwpessoastelefones/" + this._viewModel.ImoveisSelecionadoss.IdMsgUsuarioNavigation.Telefone ;

            using (HttpClient http = new HttpClient())
            {
                try
                {
                    HttpResponseMessage response = await http.GetAsync(Uri);
                    response.EnsureSuccessStatusCode();

                    if (response.StatusCode == HttpStatusCode.OK)
                    {
                        var listaPessoa = await response.Content.ReadAsAsync<List<VwTelefones>>();


                        // An empty lookup result is the only case that blocks opening WhatsApp.
                        if (listaPessoa.Count == 0)
                        {
                            await _pageDialogService.DisplayAlertAsync("ATENÇÃO", "Telefone do cliente não cadastrado", "OK");
                            return true;


                        }

                    }
                    else
                    {

                        messagemDialog.ExibeRetorno("ListaAtendimentos Algo de errado na solicitação do Whats ");

                    }
                }
                catch (HttpRequestException e)
                {

                }
                finally
                {
                    http.Dispose();

                }

            }

            return false;

        }
        #endregion



        #region Timers
        bool initTimer = false;

        private void IniciarTimersEnviarMensagem()
        {
            // Guards against a second timer. Each call after the first returns here, so the
            // Elapsed handler is attached only once.
            if (initTimer == true)
                return;

            initTimer = true;
            // Ticks every 9000 ms and keeps repeating until the timer is disabled.
            var timerSync = new System.Timers.Timer { Interval = 9000, AutoReset = true };
            timerSync.Elapsed += TimerSync_Elapsed;
            timerSync.Enabled = true;


        }

        int segundoAcionados = 0;
        int controleMin = 0;
        private async void TimerSync_Elapsed(object sender, System.Timers.ElapsedEventArgs e)
        {

            segundoAcionados = segundoAcionados + 1;

            // 26 ticks of 9 s make 234 s. Only then does the minute counter go up by one.
            if (segundoAcionados > 25)
            {
                controleMin = controleMin + 1;
                segundoAcionados = 0;

                // 51 of those 234-second steps make 11,934 s, about 3.3 hours, between calls to
                // RefreshImon.
                if (controleMin > 50)
                {
                    RefreshImon();
                    controleMin = 0;
                }
            }


        }

        #endregion



        #region Template atendimento

        /// <summary>
        /// Builds each carousel card in code. Row 0 of the grid is auto-sized and stays empty, and
        /// the white card fills the star-sized row 1 on a grey backing frame.
        /// </summary>
        private object CarregarTemplateAtendimento()
        {
            var linhaIdentificacao = new StackLayout
            {
                Orientation = StackOrientation.Horizontal,
                VerticalOptions = LayoutOptions.Start,
                Margin = new Thickness(5)
            };
            linhaIdentificacao.Children.Add(CriarLabelTemplate("IdMsgUsuario", "ID: {0}", false));
            linhaIdentificacao.Children.Add(CriarLabelTemplate("De", " - ATENDENTE: {0}", false));
            linhaIdentificacao.Children.Add(CriarLabelTemplate("Para", " - CORRETOR: {0}", true));

            var linhaTelefones = new StackLayout
            {
                Orientation = StackOrientation.Horizontal,
                VerticalOptions = LayoutOptions.Start,
                Margin = new Thickness(0)
            };
            linhaTelefones.Children.Add(CriarBotaoTemplate("Telefone1", "phone1.png", "ClickTelefone1", "Telefone1Visivel", ClickTelefone1));
            linhaTelefones.Children.Add(CriarBotaoTemplate("Telefone2", "phone1.png", "ClickTelefone2", "Telefone2Visivel", ClickTelefone2));
            linhaTelefones.Children.Add(CriarBotaoTemplate("Telefone3", "phone1.png", "ClickTelefone3", "Telefone3Visivel", ClickTelefone3));

            var labelDescricao = CriarLabelTemplate("Msg", "DESCRIÇÃO: {0}", false);
            // The description line hides itself through MsgVisivel, apart from its text binding.
            labelDescricao.SetBinding(VisualElement.IsVisibleProperty, "MsgVisivel");

            var labelRegra = CriarLabelTemplate("Regra3", "{0}", true);
            labelRegra.HorizontalOptions = LayoutOptions.EndAndExpand;
            labelRegra.BackgroundColor = Color.Yellow;
            labelRegra.Margin = new Thickness(2, 0, 0, 0);

            var labelPerfil = CriarLabelTemplate("PerfilEOrigem", "{0}", true);
            labelPerfil.HorizontalOptions = LayoutOptions.EndAndExpand;
            labelPerfil.Margin = new Thickness(2, 0, 0, 0);

            var linhaImovel = new StackLayout
            {
                Orientation = StackOrientation.Horizontal,
                VerticalOptions = LayoutOptions.Start,
                Margin = new Thickness(0)
            };
            linhaImovel.Children.Add(CriarBotaoTemplate("codigo_imovel", "predio16.png", "ClickCodigoImovel", "CodigoImovelVisivel", ClickCodigoImovel));
            linhaImovel.Children.Add(labelRegra);
            linhaImovel.Children.Add(labelPerfil);

            var conteudo = new StackLayout
            {
                Orientation = StackOrientation.Vertical,
                VerticalOptions = LayoutOptions.Start,
                Margin = new Thickness(5)
            };
            Grid.SetColumn(conteudo, 0);
            Grid.SetRow(conteudo, 0);
            conteudo.Children.Add(linhaIdentificacao);
            // Dates show as day/month/year with a 24-hour time, for example 05/03/2024 14:30.
            conteudo.Children.Add(CriarLabelTemplate("data_envio", "DATA: {0:dd/MM/yyyy HH:mm}", false));
            conteudo.Children.Add(CriarLabelTemplate("NomeCliente", "CLIENTE: {0}", true));
            conteudo.Children.Add(linhaTelefones);
            conteudo.Children.Add(CriarBotaoTemplate("email_cliente", "compondomail16.png", "ClickEmail", "EmailVisivel", ClickEmail));
            conteudo.Children.Add(labelDescricao);
            conteudo.Children.Add(linhaImovel);

            var cartao = new Frame
            {
                CornerRadius = 12,
                BackgroundColor = Color.White,
                Padding = new Thickness(0),
                Margin = new Thickness(3, 0, 3, 0),
                HasShadow = false,
                IsClippedToBounds = false,
                Content = conteudo
            };
            Grid.SetColumn(cartao, 0);
            Grid.SetRow(cartao, 1);

            var grade = new Grid
            {
                Margin = new Thickness(0),
                Padding = new Thickness(0),
                RowSpacing = 0
            };
            grade.ColumnDefinitions.Add(new ColumnDefinition { Width = GridLength.Star });
            grade.RowDefinitions.Add(new RowDefinition { Height = GridLength.Auto });
            grade.RowDefinitions.Add(new RowDefinition { Height = GridLength.Star });
            grade.Children.Add(cartao);

            return new Frame
            {
                CornerRadius = 0,
                Padding = new Thickness(0),
                Margin = new Thickness(0),
                BackgroundColor = Color.FromRgb(224, 224, 224),
                HasShadow = false,
                IsClippedToBounds = false,
                Content = grade
            };
        }

        /// <summary>
        /// All template labels are 10-point black text with no margin or padding. The format string
        /// wraps the bound value, for example "ID: {0}".
        /// </summary>
        private Label CriarLabelTemplate(string caminho, string formato, bool negrito)
        {
            var label = new Label
            {
                FontSize = 10,
                TextColor = Color.Black,
                Margin = new Thickness(0),
                Padding = new Thickness(0),
                CharacterSpacing = 0
            };
            if (negrito)
                label.FontAttributes = FontAttributes.Bold;
            label.SetBinding(Label.TextProperty, new Binding(caminho, stringFormat: formato));
            return label;
        }

        private Button CriarBotaoTemplate(string caminhoTexto, string imagem, string caminhoComando, string caminhoVisivel, EventHandler clique)
        {
            var botao = new Button
            {
                ImageSource = imagem,
                HeightRequest = 20,
                BorderWidth = 0,
                FontSize = 10,
                HorizontalOptions = LayoutOptions.Start,
                BackgroundColor = Color.Transparent,
                TextColor = Color.Blue,
                Margin = new Thickness(0),
                Padding = new Thickness(0),
                CharacterSpacing = 0
            };
            botao.SetBinding(Button.TextProperty, new Binding(caminhoTexto, stringFormat: "{0}"));
            // The visibility path lets a card hide the buttons for empty phones, e-mail or
            // property code.
            botao.SetBinding(VisualElement.IsVisibleProperty, caminhoVisivel);
            // Each button both runs the bound command and raises the Clicked handler passed in, so
            // one tap can trigger both.
            botao.SetBinding(Button.CommandProperty, caminhoComando);
            // "." binds the whole card item as the command parameter, not a single field.
            botao.SetBinding(Button.CommandParameterProperty, ".");
            botao.Clicked += clique;
            return botao;
        }

        #endregion



    }
}
