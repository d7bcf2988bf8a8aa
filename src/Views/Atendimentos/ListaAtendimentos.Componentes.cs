/*
 * Builds the attendance list page in code: a loading overlay, a filter panel with name and
 * telephone entries, and a single-selection list whose header shows a status and a total. All
 * three sit in one vertical StackLayout; the loading and filter panels start hidden and are shown
 * by toggling IsVisible.
 */
using System;

using Xamarin.Forms;



// Class : CLASSE UTILIZADA PARA MONTAR A LISTA DOS ATENDIMENTOS COM SEUS STATUS E CARREGAMENTO DOS ATENDIMENTOS

// 	Consulta de atendimentos 
// 		-> Campos: Nome cliente e telefone.
namespace ImoCorretor.Views.Atendimentos
{
    public partial class ListaAtendimentos : PaginaAtendimentos
    {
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
        /// The implicit ContentView style added to Resources gives every ContentView on this page a
        /// WhiteSmoke background in the Selected state.
        /// </summary>
        private void InitializeComponent()
        {
            Title = "Atendimentos";

            // Estilo dos itens: fundo WhiteSmoke quando selecionado
            var estadoSelecionado = new VisualState { Name = "Selected" };
            estadoSelecionado.Setters.Add(new Setter { Property = VisualElement.BackgroundColorProperty, Value = Color.WhiteSmoke });
            var grupoEstados = new VisualStateGroup { Name = "CommonStates" };
            grupoEstados.States.Add(new VisualState { Name = "Normal" });
            grupoEstados.States.Add(estadoSelecionado);
            var estiloItem = new Style(typeof(ContentView));
            estiloItem.Setters.Add(new Setter { Property = VisualStateManager.VisualStateGroupsProperty, Value = new VisualStateGroupList { grupoEstados } });
            Resources.Add(estiloItem);

            var itemFiltro = new ToolbarItem { IconImageSource = "lupa24.png", Order = ToolbarItemOrder.Primary };
            itemFiltro.Clicked += OnClickFiltro;
            ToolbarItems.Add(itemFiltro);

            // Popup de carregamento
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
            var pilhaCarregamento = new StackLayout
            {
                BackgroundColor = Color.White,
                Spacing = 0,
                Padding = new Thickness(0),
                VerticalOptions = LayoutOptions.FillAndExpand
            };
            pilhaCarregamento.Children.Add(activityIndicator);
            pilhaCarregamento.Children.Add(lblLoadingText);
            popupLoadingView = new ContentView
            {
                BackgroundColor = Color.FromRgba(128, 128, 128, 192),
                Padding = new Thickness(0, 0),
                IsVisible = false,
                VerticalOptions = LayoutOptions.FillAndExpand,
                Content = pilhaCarregamento
            };
            AbsoluteLayout.SetLayoutBounds(popupLoadingView, new Rectangle(0, 0, 1, 1));
            AbsoluteLayout.SetLayoutFlags(popupLoadingView, AbsoluteLayoutFlags.All);

            // Popup de filtro
            var gradeCampos = new Grid();
            gradeCampos.ColumnDefinitions.Add(new ColumnDefinition { Width = GridLength.Auto });
            gradeCampos.ColumnDefinitions.Add(new ColumnDefinition { Width = GridLength.Star });
            gradeCampos.RowDefinitions.Add(new RowDefinition { Height = GridLength.Star });
            gradeCampos.RowDefinitions.Add(new RowDefinition { Height = GridLength.Star });
            gradeCampos.RowDefinitions.Add(new RowDefinition { Height = GridLength.Star });

            var lblNomeCliente = new Label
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
            gradeCampos.Children.Add(lblNomeCliente, 0, 1);

            TxtFiltroNomeCliente = new Entry
            {
                CharacterSpacing = 0,
                Margin = new Thickness(2, 0, 0, 0),
                BackgroundColor = Color.Transparent,
                TextColor = Color.Black,
                VerticalOptions = LayoutOptions.Center,
                FontSize = 12
            };
            gradeCampos.Children.Add(TxtFiltroNomeCliente, 1, 1);

            var lblTelefone = new Label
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
            gradeCampos.Children.Add(lblTelefone, 0, 2);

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
            gradeCampos.Children.Add(TxtFiltroTelefone, 1, 2);

            var frameCampos = new Frame
            {
                Margin = new Thickness(0),
                Padding = new Thickness(0),
                CornerRadius = 5,
                HasShadow = false,
                IsClippedToBounds = false,
                VerticalOptions = LayoutOptions.Start,
                BackgroundColor = Color.Transparent,
                Content = gradeCampos
            };
            var conteudoCampos = new ContentView { BackgroundColor = Color.Transparent, Content = frameCampos };
            var frameExternoCampos = new Frame
            {
                Padding = new Thickness(0),
                HorizontalOptions = LayoutOptions.FillAndExpand,
                Margin = new Thickness(3),
                BackgroundColor = Color.WhiteSmoke,
                CornerRadius = 7,
                HasShadow = false,
                IsClippedToBounds = false,
                Content = conteudoCampos
            };
            var pilhaCampos = new StackLayout
            {
                BackgroundColor = Color.Transparent,
                Margin = new Thickness(3),
                Spacing = 0
            };
            pilhaCampos.Children.Add(frameExternoCampos);

            var gradeBotoes = new Grid();
            gradeBotoes.ColumnDefinitions.Add(new ColumnDefinition { Width = GridLength.Auto });
            gradeBotoes.ColumnDefinitions.Add(new ColumnDefinition { Width = GridLength.Star });
            gradeBotoes.RowDefinitions.Add(new RowDefinition { Height = GridLength.Star });
            gradeBotoes.RowDefinitions.Add(new RowDefinition { Height = GridLength.Star });
            gradeBotoes.RowDefinitions.Add(new RowDefinition { Height = GridLength.Star });

            btnOkFiltro = new Button
            {
                HorizontalOptions = LayoutOptions.Center,
                Padding = new Thickness(5),
                Margin = new Thickness(10),
                BackgroundColor = Color.Transparent,
                ImageSource = "ok3.png",
                HeightRequest = 40,
                WidthRequest = 40
            };
            btnOkFiltro.Clicked += OnClickOkFiltro;
            gradeBotoes.Children.Add(btnOkFiltro, 0, 0);

            btnCloseFiltro = new Button
            {
                HorizontalOptions = LayoutOptions.Center,
                Padding = new Thickness(5),
                Margin = new Thickness(10),
                BackgroundColor = Color.Transparent,
                ImageSource = "close3.png",
                HeightRequest = 40,
                WidthRequest = 40
            };
            btnCloseFiltro.Clicked += OnClickCloseFiltro;
            gradeBotoes.Children.Add(btnCloseFiltro, 1, 0);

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
            gradeBotoes.Children.Add(btnLimparFiltro, 0, 1);
            Grid.SetColumnSpan(btnLimparFiltro, 2);

            var pilhaBotoes = new StackLayout
            {
                Margin = new Thickness(0, 5, 0, 0),
                Orientation = StackOrientation.Horizontal,
                VerticalOptions = LayoutOptions.Start,
                HorizontalOptions = LayoutOptions.Center
            };
            pilhaBotoes.Children.Add(gradeBotoes);

            var pilhaFiltro = new StackLayout { Orientation = StackOrientation.Vertical };
            pilhaFiltro.Children.Add(pilhaCampos);
            pilhaFiltro.Children.Add(pilhaBotoes);

            var frameFiltro = new Frame
            {
                Padding = new Thickness(0),
                HorizontalOptions = LayoutOptions.FillAndExpand,
                BorderColor = Color.Black,
                Margin = new Thickness(3),
                BackgroundColor = Color.White,
                CornerRadius = 5,
                HasShadow = false,
                IsClippedToBounds = false,
                Content = pilhaFiltro
            };
            var pilhaExternaFiltro = new StackLayout
            {
                Padding = new Thickness(0),
                VerticalOptions = LayoutOptions.Center,
                HorizontalOptions = LayoutOptions.FillAndExpand
            };
            pilhaExternaFiltro.Children.Add(frameFiltro);

            popupFiltroView = new ContentView
            {
                BackgroundColor = Color.FromRgb(224, 224, 224),
                Padding = new Thickness(3),
                IsVisible = false,
                IsEnabled = true,
                Content = new ScrollView { Orientation = ScrollOrientation.Vertical, Content = pilhaExternaFiltro }
            };

            // Lista de atendimentos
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
            var pilhaCabecalho = new StackLayout { HorizontalOptions = LayoutOptions.Center };
            pilhaCabecalho.Children.Add(LblStatus);
            pilhaCabecalho.Children.Add(LblTotalAtendimentos);
            var frameCabecalho = new Frame
            {
                BorderColor = Color.FromRgb(0, 188, 212),
                HasShadow = true,
                CornerRadius = 20,
                Margin = new Thickness(3, 3),
                Padding = new Thickness(0),
                HorizontalOptions = LayoutOptions.Center,
                Content = pilhaCabecalho
            };
            var gradeCabecalho = new Grid { RowSpacing = 0 };
            gradeCabecalho.Children.Add(frameCabecalho);

            LayoutGradeConsultaSimples = new GridItemsLayout(ItemsLayoutOrientation.Vertical)
            {
                VerticalItemSpacing = 5,
                HorizontalItemSpacing = 4
            };

            lstConsultaSimples = new CollectionView
            {
                Margin = new Thickness(3),
                SelectionMode = SelectionMode.Single,
                BackgroundColor = Color.FromRgb(224, 224, 224),
                VerticalOptions = LayoutOptions.FillAndExpand,
                ItemsLayout = LayoutGradeConsultaSimples,
                Header = gradeCabecalho,
                ItemTemplate = new DataTemplate(CarregarTemplateAtendimento)
            };
            lstConsultaSimples.SelectionChanged += SelecaoAtendimentoNaConsultaSimples;

            fraConsultaAtendimentos = new Frame
            {
                IsVisible = true,
                CornerRadius = 3,
                Padding = new Thickness(0),
                VerticalOptions = LayoutOptions.FillAndExpand,
                HorizontalOptions = LayoutOptions.FillAndExpand,
                Margin = new Thickness(5),
                BackgroundColor = Color.FromRgb(224, 224, 224),
                Content = lstConsultaSimples
            };
            var pilhaConsulta = new StackLayout { VerticalOptions = LayoutOptions.FillAndExpand };
            pilhaConsulta.Children.Add(fraConsultaAtendimentos);

            popupMenu1 = new ContentView
            {
                Padding = new Thickness(3),
                IsVisible = true,
                IsEnabled = true,
                VerticalOptions = LayoutOptions.FillAndExpand,
                Content = pilhaConsulta
            };

            var pilhaPrincipal = new StackLayout { VerticalOptions = LayoutOptions.FillAndExpand };
            pilhaPrincipal.Children.Add(popupLoadingView);
            pilhaPrincipal.Children.Add(popupFiltroView);
            pilhaPrincipal.Children.Add(popupMenu1);

            Content = pilhaPrincipal;
        }
    }
}
