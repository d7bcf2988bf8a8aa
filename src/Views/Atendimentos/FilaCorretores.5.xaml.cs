using System;
using Xamarin.Essentials;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace ImoCorretor.Views.Atendimentos
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class FilaCorretores : ContentPage
    {
        public FilaCorretores()
        {
            InitializeComponent();

            Title = "FILA DE ESPERA";
            
            
        }

        /// <summary>
        /// Builds the header shown above each group of the queue list. It is a DataTemplate
        /// factory, so every group gets its own Label and StackLayout instead of one shared view.
        /// </summary>
        private static DataTemplate CriarTemplateCabecalhoGrupo()
        {
            return new DataTemplate(() =>
            {
                var label = new Label
                {
                    TextColor = Color.White,
                    FontAttributes = FontAttributes.Bold,
                    Margin = new Thickness(5, 0, 0, 0),
                    VerticalOptions = LayoutOptions.Center
                };
                // Binds to the group's Key, so each group object must expose a Key property.
                label.SetBinding(Label.TextProperty, "Key");

                var layout = new StackLayout
                {
                    Orientation = StackOrientation.Horizontal,
                    Padding = new Thickness(5),
                    BackgroundColor = Color.FromHex("#607D8B"),
                    VerticalOptions = LayoutOptions.FillAndExpand
                };
                layout.Children.Add(label);

                return new ViewCell { View = layout };
            });
        }

        private void ToolbarItem_Clicked(object sender, EventArgs e)
        {
            // The returned task is not awaited, so navigation failures are not observed here.
            Navigation.PushAsync(new CorretorView());
        }
    }
}
