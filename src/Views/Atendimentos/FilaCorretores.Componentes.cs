/*
 * Builds the broker-queue page in code: a colored legend, then sale and rental sections, each with
 * three count labels and a grouped list; the fields keep those controls once InitializeComponent
 * runs.
 */
using System.Linq;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace ImoCorretor.Views.Atendimentos
{
    public partial class FilaCorretores : ContentPage
    {
        private StackLayout stkHeader;
        private Button btn1TotalGeral;
        private Button btn2TotalGeral;
        private Button btn3TotalGeral;
        private StackLayout stkVenda;
        private Label btn1TotalVenda;
        private Label btn2TotalVenda;
        private Label btn3TotalVenda;
        /// <summary>
        /// Grouped by Key; sale rows come from CriarCelulaFila, rental rows from
        /// CriarTemplateCorretor.
        /// </summary>
        private ListView lstViewFilaVenda;
        private StackLayout stkLocacao;
        private Label btn1TotalLocacao;
        private Label btn2TotalLocacao;
        private Label btn3TotalLocacao;
        private ListView lstViewFilaLocacao;

        private void InitializeComponent()
        {
            Title = "Posição Corretor na Escala";

            StackLayout stkRaiz = new StackLayout();

            // Legenda
            stkHeader = new StackLayout();
            Frame frmHeader = new Frame
            {
                Padding = new Thickness(5),
                HorizontalOptions = LayoutOptions.FillAndExpand,
                Margin = new Thickness(20, 3, 20, 0),
                BackgroundColor = Color.FromHex("#CFD8DC"),
                CornerRadius = 10,
                HasShadow = false,
                IsClippedToBounds = false
            };
            StackLayout stkLegenda = new StackLayout
            {
                Orientation = StackOrientation.Horizontal,
                Padding = new Thickness(0),
                Margin = new Thickness(0)
            };
            btn1TotalGeral = new Button
            {
                Padding = new Thickness(0),
                Margin = new Thickness(0),
                FontSize = 12,
                BackgroundColor = Color.Transparent,
                Image = "BolaVerde.png",
                HeightRequest = 22,
                WidthRequest = 20,
                HorizontalOptions = LayoutOptions.Start,
                TextColor = Color.White
            };
            stkLegenda.Children.Add(btn1TotalGeral);
            stkLegenda.Children.Add(new Label
            {
                Margin = new Thickness(0, 0, 0, 0),
                FontSize = 10,
                FontAttributes = FontAttributes.Bold,
                TextColor = Color.Black,
                Text = "NORMAL",
                HorizontalOptions = LayoutOptions.Start,
                VerticalTextAlignment = TextAlignment.Center
            });
            btn2TotalGeral = new Button
            {
                Padding = new Thickness(0),
                Margin = new Thickness(0),
                FontSize = 12,
                ContentLayout = new Button.ButtonContentLayout(Button.ButtonContentLayout.ImagePosition.Top, -50),
                BackgroundColor = Color.Transparent,
                Image = "BolaAmarela.png",
                HeightRequest = 22,
                WidthRequest = 20,
                HorizontalOptions = LayoutOptions.EndAndExpand,
                TextColor = Color.Black
            };
            stkLegenda.Children.Add(btn2TotalGeral);
            stkLegenda.Children.Add(new Label
            {
                Margin = new Thickness(0, 0, 0, 0),
                FontSize = 10,
                FontAttributes = FontAttributes.Bold,
                TextColor = Color.Black,
                Text = "REGRA 3",
                HorizontalOptions = LayoutOptions.Center,
                VerticalTextAlignment = TextAlignment.Center
            });
            btn3TotalGeral = new Button
            {
                Padding = new Thickness(0),
                Margin = new Thickness(0),
                FontSize = 12,
                ContentLayout = new Button.ButtonContentLayout(Button.ButtonContentLayout.ImagePosition.Top, -50),
                BackgroundColor = Color.Transparent,
                Image = "BolaVermelha.png",
                HeightRequest = 22,
                WidthRequest = 20,
                HorizontalOptions = LayoutOptions.EndAndExpand,
                TextColor = Color.White
            };
            stkLegenda.Children.Add(btn3TotalGeral);
            stkLegenda.Children.Add(new Label
            {
                Margin = new Thickness(0, 0, 0, 0),
                FontSize = 10,
                FontAttributes = FontAttributes.Bold,
                TextColor = Color.Black,
                Text = "BOLA",
                HorizontalOptions = LayoutOptions.End,
                VerticalTextAlignment = TextAlignment.Center
            });
            frmHeader.Content = stkLegenda;
            stkHeader.Children.Add(frmHeader);
            stkRaiz.Children.Add(stkHeader);

            // Venda
            stkVenda = new StackLayout();
            Frame frmVenda = new Frame
            {
                Padding = new Thickness(5),
                HorizontalOptions = LayoutOptions.FillAndExpand,
                Margin = new Thickness(20, 5, 20, 5),
                BackgroundColor = Color.FromHex("#E0E0E0"),
                CornerRadius = 15,
                HasShadow = false,
                IsClippedToBounds = false
            };
            StackLayout stkVendaConteudo = new StackLayout();
            Grid grdVenda = new Grid();
            grdVenda.ColumnDefinitions.Add(new ColumnDefinition { Width = new GridLength(5, GridUnitType.Star) });
            grdVenda.ColumnDefinitions.Add(new ColumnDefinition { Width = GridLength.Star });
            grdVenda.ColumnDefinitions.Add(new ColumnDefinition { Width = GridLength.Star });
            grdVenda.ColumnDefinitions.Add(new ColumnDefinition { Width = GridLength.Star });
            grdVenda.RowDefinitions.Add(new RowDefinition { Height = new GridLength(30) });
            Label lblVenda = new Label
            {
                Margin = new Thickness(10, 0, 0, 0),
                FontSize = 16,
                FontAttributes = FontAttributes.Bold,
                TextColor = Color.Black,
                Text = "VENDA",
                HorizontalOptions = LayoutOptions.StartAndExpand,
                VerticalTextAlignment = TextAlignment.Center
            };
            Grid.SetColumn(lblVenda, 0);
            grdVenda.Children.Add(lblVenda);
            btn1TotalVenda = new Label
            {
                WidthRequest = 30,
                HorizontalTextAlignment = TextAlignment.Center,
                Padding = new Thickness(0),
                Margin = new Thickness(3),
                FontSize = 12,
                BackgroundColor = Color.Green,
                VerticalOptions = LayoutOptions.Center,
                HorizontalOptions = LayoutOptions.EndAndExpand,
                TextColor = Color.White
            };
            Grid.SetColumn(btn1TotalVenda, 1);
            grdVenda.Children.Add(btn1TotalVenda);
            btn2TotalVenda = new Label
            {
                WidthRequest = 30,
                HorizontalTextAlignment = TextAlignment.Center,
                Padding = new Thickness(0),
                Margin = new Thickness(3),
                FontSize = 12,
                BackgroundColor = Color.Yellow,
                VerticalOptions = LayoutOptions.Center,
                HorizontalOptions = LayoutOptions.End,
                TextColor = Color.Black
            };
            Grid.SetColumn(btn2TotalVenda, 2);
            grdVenda.Children.Add(btn2TotalVenda);
            btn3TotalVenda = new Label
            {
                WidthRequest = 30,
                HorizontalTextAlignment = TextAlignment.Center,
                Padding = new Thickness(0),
                Margin = new Thickness(3),
                FontSize = 12,
                BackgroundColor = Color.Red,
                VerticalOptions = LayoutOptions.Center,
                HorizontalOptions = LayoutOptions.End,
                TextColor = Color.White
            };
            Grid.SetColumn(btn3TotalVenda, 3);
            grdVenda.Children.Add(btn3TotalVenda);
            stkVendaConteudo.Children.Add(grdVenda);
            lstViewFilaVenda = new ListView
            {
                HasUnevenRows = true,
                RowHeight = -1,
                BackgroundColor = Color.FromHex("#E0E0E0"),
                SeparatorVisibility = SeparatorVisibility.Default,
                IsGroupingEnabled = true,
                SelectionMode = ListViewSelectionMode.None,
                GroupDisplayBinding = new Binding("Key"),
                GroupHeaderTemplate = CriarTemplateCabecalhoGrupo(),
                ItemTemplate = new DataTemplate(CriarCelulaFila)
            };
            stkVendaConteudo.Children.Add(lstViewFilaVenda);
            frmVenda.Content = stkVendaConteudo;
            stkVenda.Children.Add(frmVenda);
            stkRaiz.Children.Add(stkVenda);

            // Locação
            stkLocacao = new StackLayout();
            Frame frmLocacao = new Frame
            {
                Padding = new Thickness(5),
                HorizontalOptions = LayoutOptions.FillAndExpand,
                Margin = new Thickness(20, 5, 20, 5),
                BackgroundColor = Color.FromHex("#E0E0E0"),
                CornerRadius = 15,
                HasShadow = false,
                IsClippedToBounds = false
            };
            StackLayout stkLocacaoConteudo = new StackLayout();
            Grid grdLocacao = new Grid
            {
                Padding = new Thickness(0),
                Margin = new Thickness(0),
                RowSpacing = 0,
                BackgroundColor = Color.FromHex("#E0E0E0")
            };
            grdLocacao.ColumnDefinitions.Add(new ColumnDefinition { Width = new GridLength(5, GridUnitType.Star) });
            grdLocacao.ColumnDefinitions.Add(new ColumnDefinition { Width = GridLength.Star });
            grdLocacao.ColumnDefinitions.Add(new ColumnDefinition { Width = GridLength.Star });
            grdLocacao.ColumnDefinitions.Add(new ColumnDefinition { Width = GridLength.Star });
            grdLocacao.RowDefinitions.Add(new RowDefinition { Height = new GridLength(30) });
            Label lblLocacao = new Label
            {
                Margin = new Thickness(10, 0, 0, 0),
                FontSize = 16,
                FontAttributes = FontAttributes.Bold,
                TextColor = Color.Black,
                Text = "LOCAÇÃO",
                HorizontalOptions = LayoutOptions.Start,
                VerticalTextAlignment = TextAlignment.Center
            };
            Grid.SetColumn(lblLocacao, 0);
            grdLocacao.Children.Add(lblLocacao);
            btn1TotalLocacao = new Label
            {
                WidthRequest = 30,
                BackgroundColor = Color.Green,
                Padding = new Thickness(0),
                Margin = new Thickness(3),
                FontSize = 12,
                VerticalOptions = LayoutOptions.Center,
                HorizontalOptions = LayoutOptions.Center,
                HorizontalTextAlignment = TextAlignment.Center,
                TextColor = Color.White
            };
            Grid.SetColumn(btn1TotalLocacao, 1);
            grdLocacao.Children.Add(btn1TotalLocacao);
            btn2TotalLocacao = new Label
            {
                WidthRequest = 30,
                BackgroundColor = Color.Yellow,
                Padding = new Thickness(0),
                Margin = new Thickness(3),
                FontSize = 12,
                VerticalOptions = LayoutOptions.Center,
                HorizontalOptions = LayoutOptions.Center,
                HorizontalTextAlignment = TextAlignment.Center,
                TextColor = Color.Black
            };
            Grid.SetColumn(btn2TotalLocacao, 2);
            grdLocacao.Children.Add(btn2TotalLocacao);
            btn3TotalLocacao = new Label
            {
                WidthRequest = 30,
                BackgroundColor = Color.Red,
                Padding = new Thickness(0),
                Margin = new Thickness(3),
                FontSize = 12,
                VerticalOptions = LayoutOptions.Center,
                HorizontalOptions = LayoutOptions.Center,
                HorizontalTextAlignment = TextAlignment.Center,
                TextColor = Color.White
            };
            Grid.SetColumn(btn3TotalLocacao, 3);
            grdLocacao.Children.Add(btn3TotalLocacao);
            stkLocacaoConteudo.Children.Add(grdLocacao);
            lstViewFilaLocacao = new ListView
            {
                HasUnevenRows = true,
                RowHeight = -1,
                BackgroundColor = Color.FromHex("#E0E0E0"),
                SeparatorVisibility = SeparatorVisibility.Default,
                IsGroupingEnabled = true,
                SelectionMode = ListViewSelectionMode.None,
                GroupDisplayBinding = new Binding("Key"),
                GroupHeaderTemplate = CriarTemplateCabecalhoGrupo(),
                ItemTemplate = CriarTemplateCorretor()
            };
            stkLocacaoConteudo.Children.Add(lstViewFilaLocacao);
            frmLocacao.Content = stkLocacaoConteudo;
            stkLocacao.Children.Add(frmLocacao);
            stkRaiz.Children.Add(stkLocacao);

            Content = stkRaiz;
        }
    }
}
