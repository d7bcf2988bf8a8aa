/*
 * Shows a broker's customer-service records for one status as a single-column list, with a search
 * popup to filter by client name or phone. The constructor turns the page status into a broker
 * status and stores it in a query object. ApresentarTela then sets the header and the shared
 * colour and month values in Globals, and starts the first load. ConsultaSimples and
 * OnClickOkFiltro both request the same grouped-by-status endpoint for the month in
 * Globals.PonteiroMesAno; the filter handler narrows the returned list on the device. Tapping a
 * row opens its details page.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using ImoCorretor.Classes;
using Xamarin.Essentials;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace ImoCorretor.Views.Atendimentos
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class ListaAtendimentosPorSatus : PaginaAtendimentos
    {
        /// <summary>
        /// Query settings built once in the constructor. Every later reload (first load, filter OK,
        /// clear filter) reads this same InfoConsulta, so the status never changes while the page
        /// is open.
        /// </summary>
        private InfoApresentacao ApresentandoTela = new InfoApresentacao();

        private InfoApresentacao TelaAtualizada = new InfoApresentacao();

        public ListaAtendimentosPorSatus(Globals.StatusAtendimento statusAtendimento)
        {
            InitializeComponent();
            // Maps the page status to the broker status used by the query. Any value not tested
            // below, EmDisponiveis included, falls through to emPreAtendimento.
            Globals.StatusAtendimentoCorretor StatusAtendimento;
            if (statusAtendimento == Globals.StatusAtendimento.AguardandoCorretor)
                StatusAtendimento = Globals.StatusAtendimentoCorretor.aguardandoCorretor;
            else if (statusAtendimento == Globals.StatusAtendimento.EmAtendimento)
                StatusAtendimento = Globals.StatusAtendimentoCorretor.emAtendimento;

            else if (statusAtendimento == Globals.StatusAtendimento.Concluido)
                StatusAtendimento = Globals.StatusAtendimentoCorretor.Concluido;

            else
                StatusAtendimento = Globals.StatusAtendimentoCorretor.emPreAtendimento;
            // Only the status is set. The two nulls leave the other query fields empty.
            ApresentandoTela.InfoConsulta = new ObjInfoConsulta(null, StatusAtendimento, null);
            
            // Runs after InitializeComponent, because ApresentarTela writes to LblStatus and
            // starts a load that fills lstConsultaSimples.
            ApresentarTela(statusAtendimento);
        }

        private void ApresentarTela(Globals.StatusAtendimento StatusAtendimento)
        {
            switch (StatusAtendimento)
            {
                case Globals.StatusAtendimento.AguardandoCorretor:
                    LblStatus.Text = "EM BUSCA DE ATENDIMENTO";
                    // Globals.corDeFundo is shared state, so the last status page opened decides
                    // its value.
                    Globals.corDeFundo = "#2f5bd3";
                    // Only this case and EmAtendimento reset the month pointer to the current
                    // month. Concluido and EmDisponiveis keep whatever month
                    // Globals.PonteiroMesAno already holds, so their query uses that earlier
                    // month.
                    Globals.PonteiroMesAno = Globals.MesAnoAtualCorretaString();
                    break;
                case Globals.StatusAtendimento.EmAtendimento:
                    LblStatus.Text = "ATENDIMENTOS ATIVOS";
                    Globals.corDeFundo = "#117864";
                    Globals.PonteiroMesAno = Globals.MesAnoAtualCorretaString();
                    break;
                case Globals.StatusAtendimento.Concluido:
                    LblStatus.Text = "ATENDIMENTOS FINALIZADOS";
                    Globals.corDeFundo = "#6C3483";
                    break;

                case Globals.StatusAtendimento.EmDisponiveis:
                    LblStatus.Text = "EM ATENDIMENTOS DISPONIVEIS";
                    Globals.corDeFundo = "#d1332f";
                    break;
            }            

            // The true flag and the missing address do not change the request; ConsultaSimples
            // builds it from the query status and Globals.PonteiroMesAno only.
            ConsultaSimples(ApresentandoTela.InfoConsulta, true);
        }


        #region [VARIÁVEIS GLOBAIS]

        /// <summary>
        /// Keeps the last unfiltered list from the server. It is written by ConsultaSimples and by
        /// OnClickOkFiltro when both filter fields are empty.
        /// </summary>
        private InfoApresentacao InformacoesYTelaAnterior = new InfoApresentacao();

        private List<interesseAtendimento> ListaInteresseSelecionada;

        #endregion [VARIÁVEIS GLOBAIS]

        /// <summary>
        /// Hides the list frame while the request runs and shows it again at the end on every path.
        /// The frame comes back only after any failure alert has been dismissed, because
        /// DisplayAlert is awaited first.
        /// </summary>
        private async void ConsultaSimples(InfoConsulta ConsultaRetornar, bool DesejaConsultarPorMesAno, Endereco endereco = null)
        {
            fraConsultaAtendimentos.IsVisible = false;

            // The third argument is the status segment followed by the month query string. For
            // example, status S and month M give "S?dataVenda=M".
            var response = await ASApi.Utils.Conexao.RecuperaDadosInternet("atendimento", "agrupadoStatus", ConsultaRetornar.StatusAtendimentoAGRUPADO + "?dataVenda=" + Globals.PonteiroMesAno);

            // Item1 is the success flag and Item2 the response body, which is parsed as JSON
            // below.
            if (response.Item1)
            {
                try
                {
                    ListaAtendimentos atendimentosRetornados = Newtonsoft.Json.JsonConvert.DeserializeObject<ListaAtendimentos>(response.Item2);

                    InformacoesYTelaAnterior.ListaAtendimentos = atendimentosRetornados;
                    LblTotalAtendimentos.Text = "TOTAL DE " + atendimentosRetornados.Total + " CLIENTE(s)";

                    lstConsultaSimples.ItemTemplate = ASApi.Utils.Adicionais.DataTemplateSelectors.ListViewCelulasDosAtendimentos();
                    lstConsultaSimples.ItemsSource = atendimentosRetornados.Atendimentos;
                    // A span of 1 keeps the grid layout to one item per row. Every branch sets it
                    // again.
                    LayoutGradeConsultaSimples.Span = 1;
                }
                catch (Exception)
                {
                    // A body that fails to parse, or any error while filling the list, lands here:
                    // the count shows 0, the list empties and an alert is shown.
                    LayoutGradeConsultaSimples.Span = 1;
                    LblTotalAtendimentos.Text = "TOTAL DE " + 0 + " CLIENTE(s)";
                    lstConsultaSimples.ItemTemplate = ASApi.Utils.Adicionais.DataTemplateSelectors.ListViewCelulasDosAtendimentos();
                    // An empty string is an empty sequence of characters, so the list shows no
                    // items.
                    lstConsultaSimples.ItemsSource = "";
                    await Application.Current.MainPage.DisplayAlert("Falha!", "Ops! Não foi possível consultar os Atendimentos, tente novamente.", "OK");
                }
            }
            else
            {
                // When the request fails, the total label keeps the text it had before.
                LayoutGradeConsultaSimples.Span = 1;
                lstConsultaSimples.ItemTemplate = ASApi.Utils.Adicionais.DataTemplateSelectors.ListViewCelulasDosAtendimentos();
                lstConsultaSimples.ItemsSource = "";
                await Application.Current.MainPage.DisplayAlert("Falha!", "Ops! Não foi possível consultar os Atendimentos, tente novamente.", "OK");
            }

            fraConsultaAtendimentos.IsVisible = true;
        }

        #region [AÇÕES DA TELA - CLICK, MUDANÇAS, ENTRE OUTROS]

        /// <summary>
        /// Opens the details page for the tapped record. Setting SelectedItem to null afterwards
        /// lets the same row be tapped again. That reset raises this event again with an empty
        /// selection, which the Count check ignores.
        /// </summary>
        private async void SelecaoAtendimentoNaConsultaSimples(object sender, SelectionChangedEventArgs e)
        {
            if (e != null && e.CurrentSelection != null && e.CurrentSelection.Count > 0)
            {
                Atendimento AtendimentoSelecionado = ((Atendimento)e.CurrentSelection.FirstOrDefault());
                if (AtendimentoSelecionado != null)
                    await Navigation.PushAsync(new AtendimentosDetalhes(AtendimentoSelecionado));

                lstConsultaSimples.SelectedItem = null;
            }
        }

        /// <summary>
        /// Clearing both fields each time the popup opens means OK with no typing reloads the full
        /// list.
        /// </summary>
        private void OnClickFiltro(object sender, EventArgs e)
        {
            this.popupFiltroView.IsVisible = true;
            TxtFiltroNomeCliente.Text = "";
            TxtFiltroTelefone.Text = "";
        }

        private void OnClickCloseFiltro(object sender, EventArgs e)
        {
            this.popupFiltroView.IsVisible = false;
        }

        /// <summary>
        /// Fetches the list for the page status and month again, then filters it in memory. The
        /// server is never sent the name or phone.
        /// </summary>
        private async void OnClickOkFiltro(object sender, EventArgs e)
        {
            this.popupFiltroView.IsVisible = false;

            fraConsultaAtendimentos.IsVisible = false;

            string NomeCliente = TxtFiltroNomeCliente.Text;
            string Telefone = TxtFiltroTelefone.Text;

            var response = await ASApi.Utils.Conexao.RecuperaDadosInternet("atendimento", "agrupadoStatus", ApresentandoTela.InfoConsulta.StatusAtendimentoAGRUPADO + "?dataVenda=" + Globals.PonteiroMesAno);

            if (response.Item1)
            {
                try
                {
                    ListaAtendimentos atendimentosRetornados = Newtonsoft.Json.JsonConvert.DeserializeObject<ListaAtendimentos>(response.Item2);
                    //Verificando se vem apenas de uma consulta que não há nenhum filtro
                    if (NomeCliente == "" && Telefone == "")
                    {
                        InformacoesYTelaAnterior.ListaAtendimentos = atendimentosRetornados;
                        LblTotalAtendimentos.Text = "TOTAL DE " + atendimentosRetornados.Total + " CLIENTE(s)";

                        lstConsultaSimples.ItemTemplate = ASApi.Utils.Adicionais.DataTemplateSelectors.ListViewCelulasDosAtendimentos();
                        lstConsultaSimples.ItemsSource = atendimentosRetornados.Atendimentos;
                    }
                    else
                    {
                        // With only a name, the filter is a case-insensitive substring match on
                        // NomeCompleto: "ana" matches "Mariana". With a phone, the filter matches
                        // Telefone1 only, and any name typed is ignored.
                        List<Atendimento> ListaRetornarAtendimentos = new List<Atendimento>();

                        if (NomeCliente != "" && Telefone == "")
                        {
                            foreach (Atendimento item in atendimentosRetornados.Atendimentos)
                            {
                                if (item.Cliente.NomeCompleto.Contains(NomeCliente, StringComparison.OrdinalIgnoreCase))
                                {
                                    ListaRetornarAtendimentos.Add(item);
                                    LblTotalAtendimentos.Text = "TOTAL DE " + (ListaRetornarAtendimentos.Count) + " CLIENTE(s)";
                                }
                            }
                        }
                        else
                        {
                            foreach (Atendimento item in atendimentosRetornados.Atendimentos)
                            {
                                if (item.Cliente.Telefone1.Contains(Telefone, StringComparison.OrdinalIgnoreCase))
                                {
                                    ListaRetornarAtendimentos.Add(item);
                                    LblTotalAtendimentos.Text = "TOTAL DE " + (ListaRetornarAtendimentos.Count) + " CLIENTE(s)";
                                }
                            }
                        }
                        // Set again after the loop so that zero matches shows "TOTAL DE 0
                        // CLIENTE(s)" instead of the previous count.
                        LblTotalAtendimentos.Text = "TOTAL DE " + (ListaRetornarAtendimentos.Count) + " CLIENTE(s)";

                        lstConsultaSimples.ItemTemplate = ASApi.Utils.Adicionais.DataTemplateSelectors.ListViewCelulasDosAtendimentos();
                        lstConsultaSimples.ItemsSource = ListaRetornarAtendimentos;
                    }

                    LayoutGradeConsultaSimples.Span = 1;
                }
                catch (Exception)
                {
                    LayoutGradeConsultaSimples.Span = 1;
                    LblTotalAtendimentos.Text = "TOTAL DE " + 0 + " CLIENTE(s)";
                    lstConsultaSimples.ItemTemplate = ASApi.Utils.Adicionais.DataTemplateSelectors.ListViewCelulasDosAtendimentos();
                    lstConsultaSimples.ItemsSource = "";
                    await Application.Current.MainPage.DisplayAlert("Falha!", "Ops! Não foi possível consultar os Atendimentos, tente novamente.", "OK");
                }
            }
            else
            {
                LayoutGradeConsultaSimples.Span = 1;
                lstConsultaSimples.ItemTemplate = ASApi.Utils.Adicionais.DataTemplateSelectors.ListViewCelulasDosAtendimentos();
                lstConsultaSimples.ItemsSource = "";
                await Application.Current.MainPage.DisplayAlert("Falha!", "Ops! Não foi possível consultar os Atendimentos, tente novamente.", "OK");
            }

            fraConsultaAtendimentos.IsVisible = true;
        }

        /// <summary>
        /// Reloads the unfiltered list for the current month through ConsultaSimples. The filter
        /// popup and its fields are left as they are.
        /// </summary>
        private void ClickLimparFiltro(object sender, EventArgs e)
        {
            ConsultaSimples(ApresentandoTela.InfoConsulta, true);
        }

        #endregion [AÇÕES DA TELA - CLICK, MUDANÇAS, ENTRE OUTROS]

        #region [LAYOUT DA TELA]

        /// <summary>
        /// Controls created in InitializeComponent and kept in fields so the handlers can change
        /// their text, visibility and items.
        /// </summary>
        private ContentView popupLoadingView;
        private ActivityIndicator activityIndicator;
        private Label lblLoadingText;
        private ContentView popupFiltroView;
        private Entry TxtFiltroNomeCliente;
        private Entry TxtFiltroTelefone;
        private Button btnOkFiltro;
        private Button btnCloseFiltro;
        private Button btnLimparFiltro;
        private ContentView popupMenu1;
        private Frame fraConsultaAtendimentos;
        private CollectionView lstConsultaSimples;
        private GridItemsLayout LayoutGradeConsultaSimples;
        private Label LblStatus;
        private Label LblTotalAtendimentos;

        /// <summary>
        /// Builds the whole page in code. A ContentView style highlights selected items in
        /// WhiteSmoke, and a toolbar search icon opens the filter popup. The filter popup holds the
        /// name and phone entries with the OK, close and clear buttons. The list header shows the
        /// status and total labels. The clear button, added with left 0, right 2, top 1, bottom 2,
        /// spans both columns of row 1. The page stack holds the loading popup, the filter popup
        /// and the list, in that order.
        /// </summary>
        private void InitializeComponent()
        {
            var estadoNormal = new VisualState { Name = "Normal" };
            var estadoSelecionado = new VisualState { Name = "Selected" };
            estadoSelecionado.Setters.Add(new Setter { Property = VisualElement.BackgroundColorProperty, Value = Color.WhiteSmoke });
            var grupoEstados = new VisualStateGroup { Name = "CommonStates" };
            grupoEstados.States.Add(estadoNormal);
            grupoEstados.States.Add(estadoSelecionado);
            var gruposEstados = new VisualStateGroupList();
            gruposEstados.Add(grupoEstados);
            var estiloContentView = new Style(typeof(ContentView));
            estiloContentView.Setters.Add(new Setter { Property = VisualStateManager.VisualStateGroupsProperty, Value = gruposEstados });
            Resources.Add(estiloContentView);

            var toolbarFiltro = new ToolbarItem { IconImageSource = "lupa24.png", Order = ToolbarItemOrder.Primary };
            toolbarFiltro.Clicked += OnClickFiltro;
            ToolbarItems.Add(toolbarFiltro);

            activityIndicator = new ActivityIndicator
            {
                Margin = new Thickness(0, 200, 0, 0),
                VerticalOptions = LayoutOptions.Center,
                HorizontalOptions = LayoutOptions.Center,
                Color = Color.Black,
                WidthRequest = 30,
                HeightRequest = 30
            };
            lblLoadingText = new Label
            {
                TextColor = Color.Black,
                VerticalOptions = LayoutOptions.Center,
                HorizontalOptions = LayoutOptions.Center,
                Text = "Buscando dados no servidor..."
            };
            popupLoadingView = new ContentView
            {
                BackgroundColor = Color.FromHex("#C0808080"),
                Padding = new Thickness(0, 0),
                IsVisible = false,
                Content = new StackLayout
                {
                    BackgroundColor = Color.White,
                    Spacing = 0,
                    Padding = new Thickness(0),
                    VerticalOptions = LayoutOptions.Fill,
                    Children = { activityIndicator, lblLoadingText }
                }
            };
            AbsoluteLayout.SetLayoutBounds(popupLoadingView, new Rectangle(0, 0, 1, 1));
            AbsoluteLayout.SetLayoutFlags(popupLoadingView, AbsoluteLayoutFlags.All);

            var lblFiltroNome = new Label
            {
                CharacterSpacing = 0,
                Margin = new Thickness(2, 0, 0, 0),
                BackgroundColor = Color.Transparent,
                Padding = new Thickness(0),
                TextColor = Color.Black,
                Text = "NOME CLIENTE: ",
                VerticalOptions = LayoutOptions.Center,
                FontSize = 12
            };
            TxtFiltroNomeCliente = new Entry
            {
                CharacterSpacing = 0,
                Margin = new Thickness(2, 0, 0, 0),
                BackgroundColor = Color.Transparent,
                TextColor = Color.Black,
                VerticalOptions = LayoutOptions.Center,
                FontSize = 12
            };
            var lblFiltroTelefone = new Label
            {
                CharacterSpacing = 0,
                Margin = new Thickness(2, 0, 0, 0),
                BackgroundColor = Color.Transparent,
                Padding = new Thickness(0),
                TextColor = Color.Black,
                Text = "TELEFONE :",
                VerticalOptions = LayoutOptions.Center,
                FontSize = 12
            };
            TxtFiltroTelefone = new Entry
            {
                CharacterSpacing = 0,
                Margin = new Thickness(2, 0, 0, 0),
                BackgroundColor = Color.Transparent,
                TextColor = Color.Black,
                VerticalOptions = LayoutOptions.Center,
                Keyboard = Keyboard.Telephone,
                FontSize = 12
            };
            var gradeFiltro = new Grid
            {
                ColumnDefinitions =
                {
                    new ColumnDefinition { Width = GridLength.Auto },
                    new ColumnDefinition { Width = GridLength.Star }
                },
                RowDefinitions =
                {
                    new RowDefinition { Height = GridLength.Star },
                    new RowDefinition { Height = GridLength.Star },
                    new RowDefinition { Height = GridLength.Star }
                }
            };
            gradeFiltro.Children.Add(lblFiltroNome, 0, 1);
            gradeFiltro.Children.Add(TxtFiltroNomeCliente, 1, 1);
            gradeFiltro.Children.Add(lblFiltroTelefone, 0, 2);
            gradeFiltro.Children.Add(TxtFiltroTelefone, 1, 2);

            btnOkFiltro = new Button
            {
                HorizontalOptions = LayoutOptions.Center,
                Padding = new Thickness(5),
                Margin = new Thickness(10),
                BackgroundColor = Color.Transparent,
                Image = "ok3.png",
                HeightRequest = 40,
                WidthRequest = 40
            };
            btnOkFiltro.Clicked += OnClickOkFiltro;
            btnCloseFiltro = new Button
            {
                HorizontalOptions = LayoutOptions.Center,
                Padding = new Thickness(5),
                Margin = new Thickness(10),
                BackgroundColor = Color.Transparent,
                Image = "close3.png",
                HeightRequest = 40,
                WidthRequest = 40
            };
            btnCloseFiltro.Clicked += OnClickCloseFiltro;
            btnLimparFiltro = new Button
            {
                TextColor = Color.Black,
                Text = "LIMPAR FILTRO",
                FontAttributes = FontAttributes.Bold,
                FontSize = 12,
                HorizontalOptions = LayoutOptions.FillAndExpand,
                Padding = new Thickness(0),
                Margin = new Thickness(3),
                BackgroundColor = Color.Orange
            };
            btnLimparFiltro.Clicked += ClickLimparFiltro;
            var gradeBotoesFiltro = new Grid
            {
                ColumnDefinitions =
                {
                    new ColumnDefinition { Width = GridLength.Auto },
                    new ColumnDefinition { Width = GridLength.Star }
                },
                RowDefinitions =
                {
                    new RowDefinition { Height = GridLength.Star },
                    new RowDefinition { Height = GridLength.Star },
                    new RowDefinition { Height = GridLength.Star }
                }
            };
            gradeBotoesFiltro.Children.Add(btnOkFiltro, 0, 0);
            gradeBotoesFiltro.Children.Add(btnCloseFiltro, 1, 0);
            gradeBotoesFiltro.Children.Add(btnLimparFiltro, 0, 2, 1, 2);

            popupFiltroView = new ContentView
            {
                BackgroundColor = Color.FromHex("#E0E0E0"),
                Padding = new Thickness(3),
                IsVisible = false,
                IsEnabled = true,
                Content = new ScrollView
                {
                    Orientation = ScrollOrientation.Vertical,
                    Content = new StackLayout
                    {
                        Padding = new Thickness(0),
                        VerticalOptions = LayoutOptions.Center,
                        HorizontalOptions = LayoutOptions.FillAndExpand,
                        Children =
                        {
                            new Frame
                            {
                                Padding = new Thickness(0),
                                HorizontalOptions = LayoutOptions.FillAndExpand,
                                BorderColor = Color.Black,
                                Margin = new Thickness(3),
                                BackgroundColor = Color.White,
                                CornerRadius = 5,
                                HasShadow = false,
                                IsClippedToBounds = false,
                                Content = new StackLayout
                                {
                                    Orientation = StackOrientation.Vertical,
                                    Children =
                                    {
                                        new StackLayout
                                        {
                                            BackgroundColor = Color.Transparent,
                                            Margin = new Thickness(3),
                                            Spacing = 0,
                                            Children =
                                            {
                                                new Frame
                                                {
                                                    Padding = new Thickness(0),
                                                    HorizontalOptions = LayoutOptions.FillAndExpand,
                                                    Margin = new Thickness(3),
                                                    BackgroundColor = Color.WhiteSmoke,
                                                    CornerRadius = 7,
                                                    HasShadow = false,
                                                    IsClippedToBounds = false,
                                                    Content = new ContentView
                                                    {
                                                        BackgroundColor = Color.Transparent,
                                                        Content = new Frame
                                                        {
                                                            Margin = new Thickness(0),
                                                            Padding = new Thickness(0),
                                                            CornerRadius = 5,
                                                            HasShadow = false,
                                                            IsClippedToBounds = false,
                                                            VerticalOptions = LayoutOptions.Start,
                                                            BackgroundColor = Color.Transparent,
                                                            Content = gradeFiltro
                                                        }
                                                    }
                                                }
                                            }
                                        },
                                        new StackLayout
                                        {
                                            Margin = new Thickness(0, 5, 0, 0),
                                            Orientation = StackOrientation.Horizontal,
                                            VerticalOptions = LayoutOptions.Start,
                                            HorizontalOptions = LayoutOptions.Center,
                                            Children = { gradeBotoesFiltro }
                                        }
                                    }
                                }
                            }
                        }
                    }
                }
            };

            LblStatus = new Label
            {
                Margin = new Thickness(10, 3, 10, 3),
                HorizontalOptions = LayoutOptions.Center,
                Text = "",
                FontAttributes = FontAttributes.Bold,
                FontSize = 12
            };
            LblTotalAtendimentos = new Label
            {
                HorizontalOptions = LayoutOptions.Center,
                Margin = new Thickness(10, 3, 10, 3),
                Text = "TOTAL DE 0 CLIENTE(s)",
                FontSize = 10
            };
            var cabecalhoConsulta = new Grid
            {
                RowSpacing = 0,
                Children =
                {
                    new Frame
                    {
                        OutlineColor = Color.FromHex("#00BCD4"),
                        HasShadow = true,
                        CornerRadius = 20,
                        Margin = new Thickness(3, 3),
                        Padding = new Thickness(0),
                        HorizontalOptions = LayoutOptions.Center,
                        Content = new StackLayout
                        {
                            HorizontalOptions = LayoutOptions.Center,
                            Children = { LblStatus, LblTotalAtendimentos }
                        }
                    }
                }
            };

            LayoutGradeConsultaSimples = new GridItemsLayout(ItemsLayoutOrientation.Vertical)
            {
                VerticalItemSpacing = 5,
                HorizontalItemSpacing = 4
            };
            lstConsultaSimples = new CollectionView
            {
                Margin = new Thickness(3),
                SelectionMode = SelectionMode.Single,
                BackgroundColor = Color.FromHex("#E0E0E0"),
                ItemsLayout = LayoutGradeConsultaSimples,
                Header = cabecalhoConsulta
            };
            lstConsultaSimples.SelectionChanged += SelecaoAtendimentoNaConsultaSimples;

            fraConsultaAtendimentos = new Frame
            {
                IsVisible = true,
                CornerRadius = 3,
                BorderColor = Color.Transparent,
                Padding = new Thickness(0),
                VerticalOptions = LayoutOptions.FillAndExpand,
                HorizontalOptions = LayoutOptions.FillAndExpand,
                Margin = new Thickness(5),
                BackgroundColor = Color.FromHex("#E0E0E0"),
                Content = lstConsultaSimples
            };
            popupMenu1 = new ContentView
            {
                BackgroundColor = Color.FromHex("#E0E0E0"),
                Padding = new Thickness(3),
                IsVisible = true,
                IsEnabled = true,
                Content = new StackLayout
                {
                    Children = { fraConsultaAtendimentos }
                }
            };

            Content = new StackLayout
            {
                Children = { popupLoadingView, popupFiltroView, popupMenu1 }
            };
        }

        #endregion [LAYOUT DA TELA]
    }
}
