using ImoCorretor.Extensions;
using ImoCorretor.Models.Atendimento;
using ImoCorretor.Services;
using ImoCorretor.Views.Acompanhamento;
using ImoCorretor.Views.CapitacaoIDA;
using System;
using System.Collections.Generic;
using System.Linq;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace ImoCorretor.Views.Atendimentos
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class TotaisPorAtendimento : ContentPage
    {
        TotaisAtendimento TotaisAtendimento;
        List<KeyValuePair<string, string>> listaQuantidades;
        public TotaisPorAtendimento(TotaisAtendimento atendimento)
        {
            TotaisAtendimento = atendimento;
            var controller = new AtendimentoController();
            listaQuantidades = new List<KeyValuePair<string, string>>();
            InitializeComponent();
            // BindData runs after InitializeComponent because it writes to LabelCorretor and
            // PickerConsultar, which only exist once the XAML is loaded.
            BindData();

            // The acquisitions button is hidden only when Settings.UserName equals 131; every
            // other user sees it.
            if(Settings.UserName == 131)
            {
                ConsultaCapitacaoIDA.IsVisible = false;
            }
        }

        async void BindData()
        {
            LabelCorretor.Text = TotaisAtendimento.NomeCorretor;

            foreach (var item in TotaisAtendimento.Fases)
            {
                // Throws IndexOutOfRangeException when a Chave has no '(' at all, so one such
                // entry stops the loop before the remaining phases are added.
                var chave = item.Chave.Split('(')[1].Replace(")",string.Empty);
                listaQuantidades.Add(new KeyValuePair<string, string>(item.Chave, item.Total));
            }
            if(listaQuantidades != null && listaQuantidades.Count > 0)
            {
                // Entries whose key starts with "Clientes" are left out of the picker, yet they
                // stay in listaQuantidades.
                PickerConsultar.ItemsSource = listaQuantidades.Where(c=> c.Key.StartsWith("Clientes") == false).ToList();
                PickerConsultar.ItemDisplayBinding = new Binding("Key");
                // Setting index 0 means the button always has an entry to open while the filtered
                // list is not empty. If the filter removes every entry, index 0 is out of range
                // for an empty list.
                PickerConsultar.SelectedIndex = 0;
            }
            
        }

        void ConsultaClientes_Clicked(object sender, EventArgs e)
        {
            RedirecionarProposta(Constants.TelaAtendimento, PickerConsultar);
        }

        async void RedirecionarProposta(int telaOrigem, Picker picker)
        {
            // The range runs from today to tomorrow. Both dates are formatted as yyyy-MM-dd and
            // then parsed back, which drops the time of day, so both bounds land at midnight. For
            // example, a click at 15:30 gives midnight today through midnight tomorrow.
            var de = DateTime.Now.ToString("yyyy-MM-dd");
            var ate = DateTime.Now.AddDays(1).ToString("yyyy-MM-dd");

            // Takes the text after the first '(' of the selected entry, so an entry without '('
            // throws IndexOutOfRangeException. A SelectedIndex of -1 also throws here, which can
            // happen when the list was empty and BindData never set the index.
            var tituloSplit = picker.Items[picker.SelectedIndex].Split('(')[1];
            // The text inside the parentheses, trimmed, is what TipoChave.ObterTipoChave maps to a
            // key. For example, "Visita (VIS)" gives "VIS".
            var nomeChave = TipoChave.ObterTipoChave(tituloSplit.Replace(")", string.Empty).Trim());
            await Navigation.PushAsync(new PropostasAcompanhamento(nomeChave, Convert.ToDateTime(de), Convert.ToDateTime(ate), string.Empty, telaOrigem));
        }

        protected override bool OnBackButtonPressed()
        {
            // The side menu flag is set before setMainPage so that the rebuilt main page shows the
            // menu.
            Settings.ExibirMenuLateral = true;
            App.setMainPage();
            return base.OnBackButtonPressed();
        }

        private void ConsultaCapitacaoIDA_Clicked(object sender, EventArgs e)
        {
            RedirecionarDevedores(Constants.TelaAtendimento);
        }

        async void RedirecionarDevedores(int telaOrigem)
        {
            await Navigation.PushAsync(new ConsultaCapitacaoIDA(telaOrigem));
        }

        /// <summary>
        /// This builds a stage card. The description and the bold total share the first row, and
        /// the note spans both columns in the second row, shown only when VarVisualizaObsFase is
        /// true.
        /// </summary>
        DataTemplate CriarTemplateFase()
        {
            return new DataTemplate(() =>
            {
                var labelDescricao = new Label
                {
                    CharacterSpacing = 0,
                    Margin = new Thickness(5, 0, 0, 0),
                    BackgroundColor = Color.Transparent,
                    VerticalOptions = LayoutOptions.EndAndExpand,
                    Padding = new Thickness(0),
                    TextColor = Color.Black,
                    FontSize = 12
                };
                labelDescricao.SetBinding(Label.TextProperty, "VarDescricaoFase");

                var labelTotal = new Label
                {
                    CharacterSpacing = 0,
                    Margin = new Thickness(0, 0, 5, 0),
                    BackgroundColor = Color.Transparent,
                    VerticalOptions = LayoutOptions.EndAndExpand,
                    Padding = new Thickness(0),
                    TextColor = Color.Black,
                    FontSize = 14,
                    FontAttributes = FontAttributes.Bold
                };
                labelTotal.SetBinding(Label.TextProperty, "VarTotal");

                var varCellObsFase = new Label
                {
                    StyleId = "varCellObsFase",
                    CharacterSpacing = 0,
                    Margin = new Thickness(5, 0, 5, 0),
                    BackgroundColor = Color.Transparent,
                    VerticalOptions = LayoutOptions.StartAndExpand,
                    Padding = new Thickness(0),
                    TextColor = Color.FromHex("#424242"),
                    FontSize = 10
                };
                varCellObsFase.SetBinding(VisualElement.IsVisibleProperty, "VarVisualizaObsFase");
                varCellObsFase.SetBinding(Label.TextProperty, "VarObsFase");
                Grid.SetColumnSpan(varCellObsFase, 2);

                var grid = new Grid();
                grid.ColumnDefinitions.Add(new ColumnDefinition { Width = GridLength.Star });
                grid.ColumnDefinitions.Add(new ColumnDefinition { Width = GridLength.Auto });
                grid.RowDefinitions.Add(new RowDefinition { Height = GridLength.Auto });
                grid.RowDefinitions.Add(new RowDefinition { Height = GridLength.Auto });
                grid.Children.Add(labelDescricao, 0, 0);
                grid.Children.Add(labelTotal, 1, 0);
                grid.Children.Add(varCellObsFase, 0, 1);

                return new Frame
                {
                    Margin = new Thickness(0),
                    Padding = new Thickness(0),
                    CornerRadius = 10,
                    HasShadow = false,
                    IsClippedToBounds = false,
                    VerticalOptions = LayoutOptions.FillAndExpand,
                    BackgroundColor = Color.White,
                    Content = grid
                };
            });
        }

        /// <summary>
        /// This builds a single-label row bound to Key, which matches the KeyValuePair entries in
        /// listaQuantidades.
        /// </summary>
        DataTemplate CriarTemplateQuantidade()
        {
            return new DataTemplate(() =>
            {
                var labelChave = new Label
                {
                    BackgroundColor = Color.Transparent,
                    TextColor = Color.FromHex("#00BCD4"),
                    FontSize = 12,
                    Margin = new Thickness(3),
                    HorizontalOptions = LayoutOptions.FillAndExpand,
                    Padding = new Thickness(0),
                    CharacterSpacing = 0,
                    FontAttributes = FontAttributes.Bold
                };
                labelChave.SetBinding(Label.TextProperty, "Key");

                var stack = new StackLayout
                {
                    Orientation = StackOrientation.Horizontal
                };
                stack.Children.Add(labelChave);
                return stack;
            });
        }
    }
}
