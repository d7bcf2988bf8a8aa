using System;
using ImoCorretor.Classes;
using Xamarin.Forms;

namespace ImoCorretor.Views.Atendimentos
{
    public partial class TotaisPorAtendimento : PaginaAtendimentos
    {
        /// <summary>
        /// Starts hidden and sits at the top of the page, above the filter and the tabs.
        /// </summary>
        private ContentView popupLoadingView;
        private ActivityIndicator activityIndicator;
        /// <summary>
        /// Starts hidden; OnClickFiltro and the OK and FECHAR buttons are wired to it.
        /// </summary>
        private ContentView popupFiltroView;
        private StackLayout VisualizaOperacao;
        private CollectionView GradeOpcaoVendaLocacao;
        private StackLayout VisualizaEquipe;
        private CollectionView GradeOpcaoEquipe;
        /// <summary>
        /// Its IsVisible decides whether a broker selection is copied into
        /// CorretorSelecionadoNoFiltro.
        /// </summary>
        private StackLayout VisualizaCorretores;
        private CollectionView GradeCorretores;
        private DatePicker txtDataIncial;
        private DatePicker txtDataFinal;
        private Entry TxtFiltroId;
        private Entry TxtFiltroNomeCliente;
        private Entry TxtFiltroTelefone;
        /// <summary>
        /// Scrolls sideways: six tab buttons followed by btnAvisoCliente.
        /// </summary>
        private ContentView popupMenu1;
        private Button optConsultaSimples;
        private Button optTotaisPorStatus;
        private Button optTotaisFormasAtendimento;
        private Button optTotaisCorretor;
        private Button optTotaisRecepcionista;
        private Button optTotaisLancamento;
        /// <summary>
        /// Red, hidden at start, and last in the tab bar.
        /// </summary>
        private Button btnAvisoCliente;
        private ContentView popUpLista;
        /// <summary>
        /// The only frame built visible, so the period list is the first one shown.
        /// </summary>
        private Frame fraConsultaSimples;
        private Image ImagemTituloConsultaSimples;
        private Label LblTotalAtendimentos;
        private CollectionView lstConsultaSimples;
        private Frame fraAtendimentoStatus;
        private CollectionView lstAtendimentoPorStatus;
        private Frame fraAtendimentoMeioContato;
        private Image ImagemTituloMeioContato;
        private Label LblTotalAtendimentosMeioContato;
        /// <summary>
        /// Grouped list: each row uses CreateTotalTipoAcessoTemplate and each group header uses
        /// CreateGrupoTemplate.
        /// </summary>
        private CollectionView lstAtendimentoMeioContato;
        private Frame fraAtendimentoPorCorretor;
        private Image ImagemTituloPorCorretor;
        private Label LblTotalAtendimentosPorCorretor;
        private CollectionView lstAtendimentoPorCorretor;
        private Frame fraAtendimentoPorRecepcionista;
        private Image ImagemTituloPorRecepcionista;
        private Label LblTotalAtendimentosPorRecepcionista;
        private CollectionView lstAtendimentoPorRecepcionista;

        /// <summary>
        /// Builds the page in code: the loading view, the filter (operation, team, broker, dates,
        /// id, client and phone), the tab buttons and one frame per tab, each with its list.
        /// </summary>
        private void InitializeComponent()
        {
            Title = "Atendimentos Clientes";

            var itemFiltro = new ToolbarItem { IconImageSource = "lupa24.png", Order = ToolbarItemOrder.Primary };
            itemFiltro.Clicked += OnClickFiltro;
            ToolbarItems.Add(itemFiltro);

            activityIndicator = new ActivityIndicator { Color = Color.Black };
            popupLoadingView = new ContentView
            {
                IsVisible = false,
                Content = new StackLayout { Children = { activityIndicator, new Label { Text = "Carregando...", HorizontalOptions = LayoutOptions.Center } } }
            };

            GradeOpcaoVendaLocacao = CriarGrade(CriarTemplateSelecao());
            GradeOpcaoVendaLocacao.SelectionChanged += (s, e) => { VarSetor = ((OpcaoVendaLocacao)GradeOpcaoVendaLocacao.SelectedItem).ValorSelecao; FiltraListaExistenteCorretores(); };
            VisualizaOperacao = new StackLayout { Children = { Titulo("OPERAÇÃO"), GradeOpcaoVendaLocacao } };
            GradeOpcaoEquipe = CriarGrade(CriarTemplateSelecao());
            GradeOpcaoEquipe.SelectionChanged += (s, e) => { VarEquipe = ((OpcaoEquipe)GradeOpcaoEquipe.SelectedItem).ValorSelecao; FiltraListaExistenteCorretores(); };
            VisualizaEquipe = new StackLayout { Children = { Titulo("EQUIPE"), GradeOpcaoEquipe } };
            GradeCorretores = CriarGrade(CriarTemplateLogin());
            GradeCorretores.SelectionChanged += (s, e) => { if (VisualizaCorretores.IsVisible) CorretorSelecionadoNoFiltro = (GradeCorretores.SelectedItem as Corretores)?.Login ?? "<TODOS>"; };
            VisualizaCorretores = new StackLayout { Children = { Titulo("CORRETOR"), GradeCorretores } };

            txtDataIncial = new DatePicker { Format = "dd/MM/yyyy" };
            txtDataIncial.DateSelected += OnDateSelected;
            txtDataFinal = new DatePicker { Format = "dd/MM/yyyy" };
            TxtFiltroId = new Entry { Placeholder = "ID do atendimento", Keyboard = Keyboard.Numeric };
            TxtFiltroNomeCliente = new Entry { Placeholder = "Nome do cliente" };
            TxtFiltroTelefone = new Entry { Placeholder = "Telefone", Keyboard = Keyboard.Telephone };
            var btnOkFiltro = new Button { Text = "OK", StyleId = "btnOkFiltro" };
            btnOkFiltro.Clicked += OnClickOkFiltro;
            var btnCloseFiltro = new Button { Text = "FECHAR", StyleId = "btnCloseFiltro" };
            btnCloseFiltro.Clicked += OnClickCloseFiltro;
            popupFiltroView = new ContentView
            {
                IsVisible = false,
                Content = new StackLayout
                {
                    Padding = new Thickness(10),
                    Children =
                    {
                        VisualizaOperacao, VisualizaEquipe, VisualizaCorretores,
                        Titulo("DATA INICIAL"), txtDataIncial, Titulo("DATA FINAL"), txtDataFinal,
                        TxtFiltroId, TxtFiltroNomeCliente, TxtFiltroTelefone,
                        new StackLayout { Orientation = StackOrientation.Horizontal, Children = { btnOkFiltro, btnCloseFiltro } }
                    }
                }
            };

            optConsultaSimples = CriarOpcao("PERÍODO", ClickOptConsultaSimples);
            optTotaisPorStatus = CriarOpcao("ETAPAS", ClickOptTotaisPorStatus);
            optTotaisFormasAtendimento = CriarOpcao("CANAIS", ClickOptTotaisFormasAtendimento);
            optTotaisCorretor = CriarOpcao("CORRETORES", ClickOptTotaisCorretor);
            optTotaisRecepcionista = CriarOpcao("RECEPÇÃO", ClickOptTotaisRecepcionista);
            optTotaisLancamento = CriarOpcao("LANÇAMENTO", ClickOptTotaisLancamento);
            btnAvisoCliente = new Button { IsVisible = false, BackgroundColor = Color.Red, TextColor = Color.White };
            popupMenu1 = new ContentView
            {
                Content = new ScrollView
                {
                    Orientation = ScrollOrientation.Horizontal,
                    Content = new StackLayout
                    {
                        Orientation = StackOrientation.Horizontal,
                        Children = { optConsultaSimples, optTotaisPorStatus, optTotaisFormasAtendimento, optTotaisCorretor, optTotaisRecepcionista, optTotaisLancamento, btnAvisoCliente }
                    }
                }
            };

            ImagemTituloConsultaSimples = new Image();
            LblTotalAtendimentos = new Label();
            lstConsultaSimples = new CollectionView { ItemTemplate = LoadDataTemplate(null) };
            fraConsultaSimples = CriarAba(true, ImagemTituloConsultaSimples, LblTotalAtendimentos, lstConsultaSimples);

            lstAtendimentoPorStatus = new CollectionView { ItemTemplate = CriarTemplateFase() };
            var btnListaComTag = new Button { Text = "lista com TAG", StyleId = "btnListaComTag" };
            btnListaComTag.Clicked += OnClickListaComTAG;
            fraAtendimentoStatus = CriarAba(false, btnListaComTag, lstAtendimentoPorStatus);

            ImagemTituloMeioContato = new Image();
            LblTotalAtendimentosMeioContato = new Label();
            lstAtendimentoMeioContato = CriarGrupos(CreateTotalTipoAcessoTemplate(), CreateGrupoTemplate(), ClickListaMeioContato);
            fraAtendimentoMeioContato = CriarAba(false, ImagemTituloMeioContato, LblTotalAtendimentosMeioContato, lstAtendimentoMeioContato);

            ImagemTituloPorCorretor = new Image();
            LblTotalAtendimentosPorCorretor = new Label();
            lstAtendimentoPorCorretor = CriarGrupos(CriarTemplateMeioContato(), CriarTemplateGrupo(), ClickListaPorCorretor);
            fraAtendimentoPorCorretor = CriarAba(false, ImagemTituloPorCorretor, LblTotalAtendimentosPorCorretor, lstAtendimentoPorCorretor);

            ImagemTituloPorRecepcionista = new Image();
            LblTotalAtendimentosPorRecepcionista = new Label();
            lstAtendimentoPorRecepcionista = CriarGrupos(CriarTemplateMeioContato(), CriarTemplateQuantidade(), ClickListaPorRecepcionista);
            fraAtendimentoPorRecepcionista = CriarAba(false, ImagemTituloPorRecepcionista, LblTotalAtendimentosPorRecepcionista, lstAtendimentoPorRecepcionista);

            popUpLista = new ContentView
            {
                Content = new StackLayout { Children = { fraConsultaSimples, fraAtendimentoStatus, fraAtendimentoMeioContato, fraAtendimentoPorCorretor, fraAtendimentoPorRecepcionista } }
            };

            Content = new StackLayout { Children = { popupLoadingView, popupFiltroView, popupMenu1, popUpLista } };
        }

        /// <summary>Empties the client filter fields (id, name, phone).</summary>
        public void LimpaFiltro()
        {
            // Sets empty strings rather than null. The dates and the operation, team and broker
            // choices are left as they are.
            TxtFiltroId.Text = "";
            TxtFiltroNomeCliente.Text = "";
            TxtFiltroTelefone.Text = "";
        }

        /// <summary>
        /// Small blue heading placed above each filter section.
        /// </summary>
        private static Label Titulo(string texto) => new Label { Text = texto, TextColor = Color.Blue, FontSize = 12 };

        /// <summary>
        /// Fixed 120-unit height and single selection, so each filter list scrolls within its own
        /// box.
        /// </summary>
        private static CollectionView CriarGrade(DataTemplate modelo) =>
            new CollectionView { SelectionMode = SelectionMode.Single, HeightRequest = 120, ItemTemplate = modelo };

        /// <summary>
        /// Gray tab button; the handler is attached before it is returned.
        /// </summary>
        private static Button CriarOpcao(string texto, EventHandler clique)
        {
            var opcao = new Button { Text = texto, TextColor = Color.Black, BackgroundColor = Color.FromHex("#bdbdbd") };
            opcao.Clicked += clique;
            return opcao;
        }

        /// <summary>
        /// Adds the views in argument order. For example, CriarAba(false, btnListaComTag,
        /// lstAtendimentoPorStatus) gives a hidden frame with the button above the list.
        /// </summary>
        private static Frame CriarAba(bool visivel, params View[] conteudo)
        {
            var pilha = new StackLayout();
            foreach (var vista in conteudo)
                pilha.Children.Add(vista);
            return new Frame { IsVisible = visivel, Padding = new Thickness(3), BackgroundColor = Color.FromHex("#E0E0E0"), Content = pilha };
        }

        /// <summary>
        /// Grouped single-selection list: item formats each row and cabecalho formats each group
        /// header.
        /// </summary>
        private static CollectionView CriarGrupos(DataTemplate item, DataTemplate cabecalho, EventHandler<SelectionChangedEventArgs> escolha)
        {
            var lista = new CollectionView { IsGrouped = true, SelectionMode = SelectionMode.Single, ItemTemplate = item, GroupHeaderTemplate = cabecalho };
            lista.SelectionChanged += escolha;
            return lista;
        }
    }
}
